/*
 * Read-failure variant of DataException; a catch for DataException also catches it, so place this
 * catch first when both are handled.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    [Serializable]
    public class DataReadException : DataException
    {
        public DataReadException()
        {
        }

        public DataReadException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public DataReadException(string message)
            : base(message)
        {
        }
    }
}
