/*
 * Write-failure DataException; the message-only constructor passes a null inner exception to the
 * two-argument form.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    public class DataWriteException : DataException
    {
        public DataWriteException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public DataWriteException(string message) : this(message, null)
        {
        }
    }
}
