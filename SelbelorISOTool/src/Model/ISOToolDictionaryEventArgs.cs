/*
 * Carries no data; ISOToolDictionary raises it on each Add call.
 */
using System;

namespace Selbelor.ISOTool.Model
{
    public class ISOToolDictionaryEventArgs : EventArgs
    {
    }
}
