using System.Windows;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.UI.ViewModel;

namespace Obtato.Invoice.Proxy.UI.View
{
    /// <summary>
    /// 連携解除確認画面
    /// </summary>
    public partial class ConfirmRelinkingView : Window
    {
        public ConfirmRelinkingView()
        {
            InitializeComponent();
        }
    }
}
