/*
 * Page sizes: A4, rotated A4, two B5 variants or custom.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum PageSize
    {
        A4,
        A4Rotated,
        B5Transverse,
        B5JisRotected,
        Custom,
    }
}
