using Obtato.Invoice.Proxy.UI.View;
using Obtato.Invoice.Proxy.UI.ViewModel;
using System;
using System.Windows;
using System.Windows.Interop;

namespace Obtato.Invoice.Proxy.UI.Manager
{
    /// <summary>
    /// Shows the message dialog modally over a native owner window.
    /// </summary>
    internal class HyperLinkMessageManager
    {
        public HyperLinkMessageManager() { }

        public static MessageBoxResult Show(IntPtr handle, string message, string linkMessage, Uri linkUri, MessageBoxImage image)
        {
            var window = new HyperLinkMessageView();
            var viewModel = new HyperLinkMessageViewModel(message, linkMessage, linkUri, image);

            //DataContextをセットする
            window.DataContext = viewModel;

            //親ウィンドウを作成する
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(window);
            wih.Owner = handle;

            //ウィンドウ表示して、終了を待つ
            window.ShowDialog();

            // Always OK. The dialog has only a close action.
            return MessageBoxResult.OK;
        }
    }
}
