/*
 * Three orderings for autocomplete lists: frecency, code or name.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum AutoCompleteOrder
    {
        Frecency,
        Code,
        Name,
    }
}
