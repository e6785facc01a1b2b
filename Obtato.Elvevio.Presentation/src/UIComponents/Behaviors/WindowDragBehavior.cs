/*
 * Lets the user drag the hosting window by pressing the left mouse button on any element that has
 * the attached IsEnabled property set to true. When the property changes, the code looks up the
 * element's window and adds or removes a PreviewMouseLeftButtonDown handler. That handler finds
 * the window again at click time and calls DragMove.
 */
using System.Windows;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    public class WindowDragBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached(
                    "IsEnabled",
                    typeof(bool),
                    typeof(WindowDragBehavior),
                    new UIPropertyMetadata(false, OnIsEnabledChanged));

        private static void OnIsEnabledChanged(
                DependencyObject depObj,
                DependencyPropertyChangedEventArgs e)
        {
            var element = depObj as UIElement;
            var window = Window.GetWindow(depObj);

            // The hosting window must already be found when the value changes; otherwise the value
            // is stored but no handler is added or removed.
            if (element == null || window == null || !(e.NewValue is bool))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // The Preview (tunnelling) event reaches this element before its child elements,
                // so clicks on children also start a drag.
                element.PreviewMouseLeftButtonDown += UIElement_PreviewMouseLeftButtonDown;
            }
            else
            {
                element.PreviewMouseLeftButtonDown -= UIElement_PreviewMouseLeftButtonDown;
            }
        }

        public static bool GetIsEnabled(UIElement element)
        {
            return (bool)element.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(UIElement element,
                                            bool value)
        {
            element.SetValue(IsEnabledProperty,
                        value);
        }

        private static void UIElement_PreviewMouseLeftButtonDown(
                object sender,
                MouseButtonEventArgs e)
        {
            var element = sender as UIElement;
            if (element == null)
            {
                return;
            }

            // The window is looked up again on each press rather than being kept from when the
            // handler was attached.
            var window = Window.GetWindow(element);
            window?.DragMove();
        }
    }
}
