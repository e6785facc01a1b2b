/*
 * Routed event data carrying a table row and column index; the constructors only pass through to
 * RoutedEventArgs, and both indexes stay 0 until set.
 */
using System;
using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class RowPointEventArgs : RoutedEventArgs
    {
        public RowPointEventArgs()
        {
        }

        public RowPointEventArgs(RoutedEvent routedEvent) 
            : base(routedEvent)
        {
        }

        public RowPointEventArgs(RoutedEvent routedEvent, object source) 
            : base(routedEvent, source)
        {
        }

        public Int32 RowIndex { get; set; }
        public Int32 ColumnIndex { get; set; }
    }
}
