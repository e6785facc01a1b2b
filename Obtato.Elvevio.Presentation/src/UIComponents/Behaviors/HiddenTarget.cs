/*
 * Values combine bitwise: Both equals Icon | Title, which is 3, and None is 0.
 */
using System.Windows;
using System.Drawing;
using System.Windows.Interop;
using System.Diagnostics.CodeAnalysis;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    public enum HiddenTarget
    {
        None = 0,
        Icon = 1,
        Title = 2,
        Both = 1 | 2
    }
}
