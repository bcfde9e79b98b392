using System;
using System.Collections.Generic;

namespace Selbelor.ISOTool.Model
{
    /// <summary>
    /// Entries under keys of any type. Add stores or replaces the entry for its key, so a second
    /// load of the same rows does not throw, and raises AddEvent.
    /// </summary>
    public class ISOToolDictionary<T> : Dictionary<object, T>
    {
        public event EventHandler<ISOToolDictionaryEventArgs> AddEvent;

        public new void Add(object key, T value)
        {
            this[key] = value;
            if (AddEvent != null)
            {
                AddEvent(this, new ISOToolDictionaryEventArgs());
            }
        }
    }
}
