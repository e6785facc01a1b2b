/*
 * Horizontal text alignment: left, center, right or justify, valued 0 to 3.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Justify,
    }
}
