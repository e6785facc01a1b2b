using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit
{
    /// <summary>
    ///     ImageDisplayView.xaml の相互作用ロジック
    /// </summary>
    public partial class ImageDisplayView : Window
    {
        #region constructors

        /// <summary>
        /// Builds the window from XAML, which also wires Unloaded to ReleaseChiledItemsCommon.
        /// </summary>
        public ImageDisplayView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
