/*
 * Adds zoom gestures to a UIElement through two attached ICommand properties, one for zoom in and
 * one for zoom out. Ctrl with the wheel turned forward, or Ctrl with plus, runs the zoom-in
 * command. Ctrl with the wheel turned back, or Ctrl with minus, runs the zoom-out command. Setting
 * a command subscribes PreviewMouseWheel and KeyDown handlers. These handlers read the current
 * command from the element each time they fire. An event is marked handled only when a command
 * exists and CanExecute returns true; otherwise it passes on unchanged.
 */
using System.Windows;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    public class ZoomActionBehavior
    {
        public static readonly DependencyProperty CommandForZoomInProperty =
            DependencyProperty.RegisterAttached("CommandForZoomIn",
                typeof(ICommand), typeof(ZoomActionBehavior),
                new UIPropertyMetadata(null, OnCommandForZoomInChanged));

        public static readonly DependencyProperty CommandForZoomOutProperty =
            DependencyProperty.RegisterAttached("CommandForZoomOut",
                typeof(ICommand), typeof(ZoomActionBehavior),
                new UIPropertyMetadata(null, OnCommandForZoomOutChanged));

        public static ICommand GetCommandForZoomIn(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandForZoomInProperty);
        }

        public static void SetCommandForZoomIn(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandForZoomInProperty, value);
        }

        private static void OnCommandForZoomInChanged(
                DependencyObject depObj,
                DependencyPropertyChangedEventArgs e)
        {
            var uiElementObj = depObj as UIElement;
            if (uiElementObj == null)
            {
                return;
            }

            // Each change of the value adds another pair of handlers, including a change to null.
            // This method only adds handlers and never removes them.
            uiElementObj.PreviewMouseWheel += element_MouseWheel_ZoomIn;
            uiElementObj.KeyDown += element_KeyDown_ZoomIn;
        }

        private static void element_KeyDown_ZoomIn(object sender, KeyEventArgs e)
        {
            // OemPlus is the plus key on the main keyboard and Add is the numeric keypad plus, so
            // either key works.
            if (e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                // The masked test also accepts extra modifiers: with Ctrl+Shift, Modifiers is
                // Control|Shift, and masking with Control still yields Control.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (ExecuteZoomIn(sender as DependencyObject))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private static void element_MouseWheel_ZoomIn(object sender, MouseWheelEventArgs e)
        {
            // A positive Delta means the wheel turned forward. A Delta of 0 triggers neither zoom
            // direction.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && e.Delta > 0)
            {
                if (ExecuteZoomIn(sender as DependencyObject))
                {
                    e.Handled = true;
                }
            }
        }

        public static ICommand GetCommandForZoomOut(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandForZoomOutProperty);
        }

        public static void SetCommandForZoomOut(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandForZoomOutProperty, value);
        }

        private static void OnCommandForZoomOutChanged(DependencyObject depObj,
            DependencyPropertyChangedEventArgs e)
        {
            var uiElementObj = depObj as UIElement;
            if (uiElementObj == null)
            {
                return;
            }

            uiElementObj.PreviewMouseWheel += element_MouseWheel_ZoomOut;
            uiElementObj.KeyDown += element_KeyDown_ZoomOut;
        }

        private static void element_KeyDown_ZoomOut(object sender, KeyEventArgs e)
        {
            // OemMinus is the main-keyboard minus and Subtract is the keypad minus.
            if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (ExecuteZoomOut(sender as DependencyObject))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private static void element_MouseWheel_ZoomOut(object sender, MouseWheelEventArgs e)
        {
            // A negative Delta means the wheel turned toward the user. Without Ctrl the wheel
            // event is left for normal scrolling.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && e.Delta < 0)
            {
                if (ExecuteZoomOut(sender as DependencyObject))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when the command actually ran. A missing command or a false CanExecute
        /// returns false, so the caller leaves the event unhandled.
        /// </summary>
        private static bool ExecuteZoomIn(DependencyObject sender)
        {
            var command = GetCommandForZoomIn(sender);
            if (command == null)
            {
                return false;
            }

            // Both calls pass null as the parameter, so a bound command receives no argument from
            // the gesture.
            if (command.CanExecute(null))
            {
                command.Execute(null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors ExecuteZoomIn, but reads the CommandForZoomOut value.
        /// </summary>
        private static bool ExecuteZoomOut(DependencyObject sender)
        {
            var command = GetCommandForZoomOut(sender);
            if (command == null)
            {
                return false;
            }

            if (command.CanExecute(null))
            {
                command.Execute(null);
                return true;
            }

            return false;
        }
    }
}
