using System;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// Failure of a service agent (registry, process launch); same class as the sibling data
    /// layer's DataServiceException.
    /// </summary>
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
