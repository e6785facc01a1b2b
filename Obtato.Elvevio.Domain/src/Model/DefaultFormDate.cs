/*
 * Chooses where the default form date comes from: PrevDate or SysDate.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum DefaultFormDate
    {
        PrevDate,
        SysDate,
    }
}
