/*
 * Text direction: horizontal at 0 or vertical at 1.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum StringOrientation
    {
        Horizontal,
        Vertical,
    }
}
