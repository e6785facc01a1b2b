/*
 * Vertical text alignment: top, center, bottom or justify, valued 0 to 3.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Justify,
    }
}
