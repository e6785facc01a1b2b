/*
 * Pairs an ItemType with its display text, as built by the item type converters.
 */
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class ItemTypeWithName
    {
        public string Display { get; set; }
        public ItemType ItemType { get; set; }
    }
}
