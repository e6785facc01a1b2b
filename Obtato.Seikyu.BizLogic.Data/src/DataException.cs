/*
 * Base exception for this data layer; inside this namespace the unqualified name means this class,
 * not System.Data.DataException.
 */
using System;
using System.Data;

namespace Obtato.Seikyu.BizLogic.Data
{
    [Serializable]
    public class DataException : ApplicationException
    {
        public DataException() { }

        public DataException(string message)
            : base(message) { }

        public DataException(string message, Exception inner)
            : base(message, inner) { }
    }
}
