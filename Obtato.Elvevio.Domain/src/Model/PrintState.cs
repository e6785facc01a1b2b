/*
 * Print status: Printed is 0 and UnPrinted is 1.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum PrintState
    {
        Printed,
        UnPrinted,
    }
}
