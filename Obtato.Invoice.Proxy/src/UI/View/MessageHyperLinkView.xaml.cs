using System.Windows;
using Obtato.Invoice.Proxy.UI.ViewModel;

namespace Obtato.Invoice.Proxy.UI.View
{
    /// <summary>
    /// メッセージ画面
    /// </summary>
    public partial class HyperLinkMessageView : Window
    {
        public HyperLinkMessageView()
        {
            InitializeComponent();
        }
    }
}
