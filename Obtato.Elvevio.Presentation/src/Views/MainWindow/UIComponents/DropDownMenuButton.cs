/*
 * A toggle button that opens its assigned context menu beneath itself when clicked. Its checked
 * state is bound to the menu's IsOpen, so it shows pressed while the menu is open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents
{
    public class DropDownMenuButton : ToggleButton
    {
        public DropDownMenuButton()
        {
            // The path starts at this button itself, so IsChecked follows whichever menu
            // DropDownContextMenu holds at the time.
            var binding = new Binding("DropDownContextMenu.IsOpen") { Source = this };
            this.SetBinding(IsCheckedProperty, binding);
        }

        /// <summary>ポップアップするメニュー</summary>
        public ContextMenu DropDownContextMenu
        {
            get { return GetValue(DropDownContextMenuProperty) as ContextMenu; }
            set { SetValue(DropDownContextMenuProperty, value); }
        }

        /// <summary>DropDownContextMenuのDependencyProperty</summary>
        public static readonly DependencyProperty DropDownContextMenuProperty =
            DependencyProperty.Register("DropDownContextMenu", typeof(ContextMenu), typeof(DropDownMenuButton),
            new UIPropertyMetadata(null));

        protected override void OnClick()
        {
            if (DropDownContextMenu == null)
            {
                return;
            }

            // Base OnClick is not called, so IsChecked changes only through the binding when
            // IsOpen flips; with no menu assigned, a click does nothing.
            DropDownContextMenu.PlacementTarget = this;
            DropDownContextMenu.Placement = PlacementMode.Bottom;
            DropDownContextMenu.IsOpen = !DropDownContextMenu.IsOpen;
        }
    }
}
