/*
 * DBEngineException is an Exception subclass whose three constructors pass an optional message and
 * inner exception straight to the base class.
 */
using System;

namespace Selbelor.ISOTool.Data
{
    public class DBEngineException : Exception
    {
        #region Constructors
        public DBEngineException(){}
        public DBEngineException(string message) : base(message){}
        public DBEngineException(string message, Exception innerException) : base(message, innerException){}
        #endregion
    }
}
