using Infragistics.Windows.DataPresenter;

namespace Obtato.Elvevio.Presentation.UIComponents.DataGrid
{
    /// <summary>
    /// Follows the sender-and-args event pattern for field visibility changes.
    /// </summary>
    public delegate void FieldVisibilityChangedEventHandler(object sender, FieldVisibilityChangedEventArgs e);
}
