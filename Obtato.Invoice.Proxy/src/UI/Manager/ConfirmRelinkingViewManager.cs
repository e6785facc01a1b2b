using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.UI.View;
using Obtato.Invoice.Proxy.UI.ViewModel;
using System;
using System.Windows;
using System.Windows.Interop;

namespace Obtato.Invoice.Proxy.UI.Manager
{
    /// <summary>
    /// Opens the confirmation dialog modally over a native owner window and returns the user's
    /// choice.
    /// </summary>
    internal class ConfirmRelinkingViewManager
    {
        public ConfirmRelinkingViewManager() { }

        public static ConfirmRelinkingResultEnum Show(IntPtr handle, string officenameUse, string officenameRegist)
        {
            var window = new ConfirmRelinkingView();
            var viewModel = new ConfirmRelinkingViewModel(officenameUse, officenameRegist);

            //DataContextをセットする
            window.DataContext = viewModel;

            //親ウィンドウを作成する
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(window);
            // Setting the native owner keeps the dialog above the host window and modal to it.
            wih.Owner = handle;

            //ウィンドウ表示して、終了を待つ
            window.ShowDialog();

            // If the window is closed without either command, this returns the enum default.
            return viewModel.Result;
        }
    }
}
