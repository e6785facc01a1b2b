/*
 * Optional number prefix: none, or the yen sign with value 1.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum NumberPrefix
    {
        None,

        /// <summary>
        /// ￥
        /// </summary>
        YenSign,
    }
}
