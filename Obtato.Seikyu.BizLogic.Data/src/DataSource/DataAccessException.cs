/*
 * Exception for data access failures; it derives from DataException, is marked Serializable and
 * offers the usual message and inner-exception constructors.
 */
using System;
using System.Data;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    [Serializable]
    public class DataAccessException : DataException
    {
        public DataAccessException()
            : base()
        {
        }

        public DataAccessException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public DataAccessException(string message)
            : base(message)
        {
        }
    }
}
