namespace Obtato.Elvevio.Domain
{
    /// <summary>
    /// Supplies environment-specific values to the domain without tying it to a concrete
    /// implementation.
    /// </summary>
    public interface IEnvironmentImpl
    {
        string Image { get; }

        string Product { get; }

        /// <summary>
        /// A version string kept separately from the product name.
        /// </summary>
        string VersionForReg { get; }
    }
}
