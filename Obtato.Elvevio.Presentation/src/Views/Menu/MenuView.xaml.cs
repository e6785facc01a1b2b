using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.Views.Menu
{
    /// <summary>
    /// Menu tab; DataContext is MenuViewModel.
    /// </summary>
    public partial class MenuView : UserControl
    {
        public MenuView()
        {
            InitializeComponent();
        }
    }
}
