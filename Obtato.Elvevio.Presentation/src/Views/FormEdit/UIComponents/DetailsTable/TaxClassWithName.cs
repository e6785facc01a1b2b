/*
 * Pairs a TaxClass with its display text, as built by TaxClassConverter.
 */
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class TaxClassWithName
    {
        public string Display { get; set; }
        public TaxClass TaxClass { get; set; }
    }
}
