/*
 * Code-behind for the main window. It resolves its view model from the shared Unity container as
 * the DataContext before loading the XAML. When the window closes, it writes the window's bounds
 * back into that view model.
 */
using System.ComponentModel;
using System.Windows;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.ViewModels;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            DataContext = UnitySingleton.Container.Resolve<MainWindowViewModel>();

            this.InitializeComponent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var viewModel = this.DataContext as MainWindowViewModel;

            if (viewModel != null)
            {
                // RestoreBounds holds the normal-state size and position, so the saved values are
                // valid even if the window is closed while maximized or minimized.
                viewModel.WindowWidth = this.RestoreBounds.Width;
                viewModel.WindowHeight = this.RestoreBounds.Height;
                viewModel.WindowTopPosition = this.RestoreBounds.Top;
                viewModel.WindowLeftPosition = this.RestoreBounds.Left;
            }
        }
    }
}
