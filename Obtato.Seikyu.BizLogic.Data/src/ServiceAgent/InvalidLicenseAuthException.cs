/*
 * License authentication failure derived from DataServiceException, with
 * LicenseDeactivatedException as a narrower case below it.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    [Serializable]
    public class InvalidLicenseAuthException : DataServiceException
    {
        public InvalidLicenseAuthException(string message) : base(message)
        {
        }

        public InvalidLicenseAuthException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    [Serializable]
    public class LicenseDeactivatedException : InvalidLicenseAuthException
    {
        /// <summary>
        /// Carries an empty message, so handlers should branch on the type rather than the text,
        /// catching it before InvalidLicenseAuthException.
        /// </summary>
        public LicenseDeactivatedException() : base(string.Empty)
        {
        }
    }
}
