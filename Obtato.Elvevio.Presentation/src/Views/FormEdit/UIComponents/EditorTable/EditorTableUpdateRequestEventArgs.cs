/*
 * Routed event arguments with no extra data; EditorTableControl raises them with
 * EditorTableRow.UpdateRequestEvent to request a table update. Each constructor simply passes its
 * values to RoutedEventArgs.
 */
using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    public class EditorTableUpdateRequestEventArgs : RoutedEventArgs
    {
        public EditorTableUpdateRequestEventArgs()
    : base()
        {
        }

        public EditorTableUpdateRequestEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public EditorTableUpdateRequestEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
