/*
 * Pairs a TaxCounting with its display text, as built by TaxCountingConverter.
 */
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class TaxCountingWithName
    {
        public string Display { get; set; }
        public TaxCounting TaxCounting { get; set; }
    }
}
