using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.CommonDialog
{
    /// <summary>
    /// Special-paper question; DataContext is SelectExclusivePaperDialogViewModel.
    /// </summary>
    public partial class SelectExclusivePaperDialog : Window
    {
        public SelectExclusivePaperDialog()
        {
            InitializeComponent();
        }
    }
}
