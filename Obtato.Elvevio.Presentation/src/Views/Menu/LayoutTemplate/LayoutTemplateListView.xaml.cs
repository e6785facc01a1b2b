using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.Views.Menu.LayoutTemplate
{
    /// <summary>
    /// Layout list; DataContext is LayoutTemplateListViewModel.
    /// </summary>
    public partial class LayoutTemplateListView : UserControl
    {
        public LayoutTemplateListView()
        {
            InitializeComponent();
        }
    }
}
