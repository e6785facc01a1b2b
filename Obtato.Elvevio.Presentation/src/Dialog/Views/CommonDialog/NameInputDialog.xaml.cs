/*
 * Window whose view model is resolved from the shared Unity container before InitializeComponent,
 * so the XAML bindings find their DataContext already set.
 */
using System.Windows;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.Utility;
using Obtato.Elvevio.Presentation.ViewModels;

namespace Obtato.Elvevio.Presentation.Dialog.Views.CommonDialog
{
    /// <summary>
    /// NameInputDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class NameInputDialog : Window
    {
        public NameInputDialog()
        {
            DataContext = UnitySingleton.Container.Resolve<NameInputViewModel>();
            InitializeComponent();
        }

        /// <summary>
        /// Handler wired from the XAML; it hands this window and the event data to the shared
        /// release helper.
        /// </summary>
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            WindowResouceHelper.ReleaseChiledItemsCommon(this, sender, e);
        }
    }
}
