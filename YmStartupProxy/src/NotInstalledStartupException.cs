using System;

namespace Obtato.YmActivateProxy
{
    /// <summary>
    /// The activation manager is not installed or its entry point could not be created.
    /// </summary>
    public class NotInstalledStartupException : Exception
    {
        public NotInstalledStartupException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NotInstalledStartupException(string message, Exception innerException, bool isInstanceCreationFailed)
            : base(message, innerException)
        {
            IsInstanceCreationFailed = isInstanceCreationFailed;
        }

        /// <summary>
        /// True when the assembly loaded but its entry point could not be constructed.
        /// </summary>
        public bool IsInstanceCreationFailed { get; private set; }
    }
}
