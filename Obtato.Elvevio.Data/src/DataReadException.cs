/*
 * Defines a serializable DataException subtype for read failures, forwarding message and inner
 * exception to DataException unchanged.
 */
using System;

namespace Obtato.Elvevio.Data
{
    [Serializable]
    public class DataReadException : DataException
    {
        public DataReadException()
            : base() { }

        public DataReadException(string message, Exception inner)
            : base(message, inner) { }

        public DataReadException(string message)
            : base(message) { }


    }
}
