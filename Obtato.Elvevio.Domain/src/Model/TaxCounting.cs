/*
 * Tax counting modes; TaxCountingHelper maps each one to a display label.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum TaxCounting
    {
        Included,
        Excluded,
        ExcludedDetailed,
    }
}
