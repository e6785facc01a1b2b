/*
 * Plain control whose only behaviour is to point its default style key at its own type, so its
 * look comes entirely from a theme style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// Custom resize component
    /// </summary>
    public class ResizeChrome : Control
    {

        static ResizeChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeChrome), new FrameworkPropertyMetadata(typeof(ResizeChrome)));
        }
    }
}
