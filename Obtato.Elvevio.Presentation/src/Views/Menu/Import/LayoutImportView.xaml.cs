using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.Menu.Import
{
    /// <summary>
    /// Layout import dialog; DataContext is LayoutImportViewModel.
    /// </summary>
    public partial class LayoutImportView : Window
    {
        public LayoutImportView()
        {
            InitializeComponent();
        }
    }
}
