/*
 * Calendar step sizes: day, month or year, valued 0 to 2.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum CalendarUnit
    {
        Day,
        Month,
        Year,
    }
}
