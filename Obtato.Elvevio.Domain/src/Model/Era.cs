/*
 * Explicit values keep Japanease at 1 and Western at 2, whatever the member order.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum Era
    {
        Western = 2,
        Japanease = 1,
    }
}
