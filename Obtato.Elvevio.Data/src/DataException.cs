/*
 * Defines the serializable base exception for the data layer, deriving from ApplicationException
 * and passing each constructor's arguments unchanged to the base.
 */
using System;

namespace Obtato.Elvevio.Data
{
    [Serializable]
    public class DataException : ApplicationException
    {
        public DataException()
            : base() { }

        public DataException(string message)
            : base(message) { }

        public DataException(string message, Exception inner)
            : base(message, inner) { }
    }
}
