/*
 * Layout item subtype that only points its default style key at its own type, so its look comes
 * from its own theme style.
 */
using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{

    public class LayoutContainerItem : LayoutItem
    {
        static LayoutContainerItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutContainerItem), new FrameworkPropertyMetadata(typeof(LayoutContainerItem)));
        }
    }
}
