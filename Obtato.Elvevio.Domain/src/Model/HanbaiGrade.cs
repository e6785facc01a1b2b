/*
 * Four grades with implicit values 0 to 3, from Standard to Connect00.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum HanbaiGrade
    {
        Standard,
        Professional,
        Network,
        Connect00
    }
}
