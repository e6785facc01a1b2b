using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.Views.MainWindow.UIComponents
{
    /// <summary>
    /// Header of a workspace tab; its DataContext is the workspace, and it is the drag source
    /// for reordering tabs.
    /// </summary>
    public class TabHeader : ContentControl
    {
    }
}
