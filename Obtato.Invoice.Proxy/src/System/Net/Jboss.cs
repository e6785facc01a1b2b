/*
 * Gives TLS protocol values constant names inside the framework namespaces, under the static
 * classes defined here.
 */
namespace System.Net
{
    static class SecurityProtocolTypeExtensions
    {
        /// <summary>
        /// Each constant equals the framework enum member of the same name.
        /// </summary>
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
namespace System.Security.Authentication
{
    static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = SslProtocols.Tls12;
        public const SslProtocols Tls11 = SslProtocols.Tls11;
    }
}
