/*
 * An attached boolean property that closes the hosting window when set to true on a window or on
 * any element inside it. This lets a binding close a view.
 */
using System.Windows;

namespace Obtato.Invoice.Proxy.UI.Controls.Behavior
{
    internal class CloseWindowBehavior
    {        
        public static bool GetClose(DependencyObject obj)
        {
            return (bool)obj.GetValue(CloseProperty);
        }

        public static void SetClose(DependencyObject obj, bool value)
        {
            obj.SetValue(CloseProperty, value);
        }

        public static readonly DependencyProperty CloseProperty =
            DependencyProperty.RegisterAttached("Close", typeof(bool), typeof(CloseWindowBehavior), new PropertyMetadata(false, OnCloseChanged));

        private static void OnCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The element itself is used when it is a Window, otherwise its containing window;
            // setting the value back to false does nothing.
            var window = d as Window ?? Window.GetWindow(d);
            if (GetClose(d))
            {
                window.Close();
            }
        }
    }
}
