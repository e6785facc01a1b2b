namespace Obtato.YmActivateProxy.Managed
{
    /// <summary>
    /// Activation state of the product as the manager reports it.
    /// </summary>
    public class ActivateInfo
    {
        internal ActivateInfo(int status)
        {
            Status = status;
        }

        /// <summary>
        /// -1 error, 0 activated, 1 trial, 2 neither activated nor trial.
        /// </summary>
        public int Status { get; private set; }
    }
}
