/*
 * Form query provider with a settable loader of FormProxy lists.
 */
namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    internal interface IFormQueryProvider : IQueryProviderEx
    {
        IFormFileLoader Loader { get; set; }
    }
}
