/*
 * Code-behind for a WPF window: InitializeComponent loads its XAML, and its unload handler passes
 * the window to a shared helper in WindowResouceHelper.
 */
using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit
{
    /// <summary>
    ///     ImageDisplayView.xaml の相互作用ロジック
    /// </summary>
    public partial class ImageDisplayView : Window
    {
        // Unloaded handler named in the XAML.
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
        }

        #region constructors

        public ImageDisplayView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
