/*
 * Service-level DataException that always needs a message, since it has no parameterless
 * constructor.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    [Serializable]
    public class DataServiceException : DataException
    {
        public DataServiceException(string message) : base(message)
        {
        }

        public DataServiceException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
