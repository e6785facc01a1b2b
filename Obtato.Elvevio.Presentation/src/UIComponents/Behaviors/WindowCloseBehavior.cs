/*
 * Closes a Window when Escape is pressed, switched on by an attached bool property set on the
 * Window itself. Changing the property to true subscribes one shared static KeyDown handler, and
 * changing it back to false unsubscribes it. The change is ignored on anything that is not a
 * Window.
 */
using System.Windows;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>Window 自体にビヘイビア指定する必要がある。</summary>
    public class WindowCloseBehavior
    {
        /// <summary>
        /// The default is false, so no handler is subscribed until the property is set to true.
        /// </summary>
        public static readonly DependencyProperty IsCloseOnEscapeKeyProperty =
            DependencyProperty.RegisterAttached("IsCloseOnEscapeKey",
                typeof(bool), typeof(WindowCloseBehavior), new UIPropertyMetadata(false, (d, e) =>
                {
                    IsCloseOnEscapeKeyChanged(d, e);
                }));

        public static bool GetIsCloseOnEscapeKey(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsCloseOnEscapeKeyProperty);
        }

        public static void SetIsCloseOnEscapeKey(DependencyObject obj, bool value)
        {
            obj.SetValue(IsCloseOnEscapeKeyProperty, value);
        }

        private static void IsCloseOnEscapeKeyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (window == null)
            {
                return;
            }

            // The old handler is removed only if it was on, so a true-to-false change unsubscribes
            // and a false-to-true change only subscribes.
            if (e.OldValue != null && e.OldValue is bool && (bool)e.OldValue)
            {
                window.KeyDown -= Window_KeyDown;
            }

            if (e.NewValue != null && e.NewValue is bool && (bool)e.NewValue)
            {
                window.KeyDown += Window_KeyDown;
            }
        }

        private static void Window_KeyDown(object sender, KeyEventArgs e)
        {
            var window = sender as Window;
            if (window == null)
            {
                return;
            }

            // Other keys are left alone and the event is never marked handled, so Escape still
            // reaches other listeners.
            if (e.Key == Key.Escape)
            {
                window.Close();
            }
        }
    }
}
