namespace Obtato.Elvevio.Domain.Model {
    /// <summary>
    /// Interface of Reuseable
    /// </summary>
    public interface IRestoreable {
        /// <summary>
        /// ReuseObject
        /// </summary>
        void RestoreDefault();
    }
}
