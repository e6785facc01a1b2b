using System.Windows;
using Obtato.Invoice.Proxy.UI.ViewModel;

namespace Obtato.Invoice.Proxy.UI.View
{
    /// <summary>
    /// 待機画面
    /// </summary>
    public partial class WatingView : Window
    {
        public WatingView()
        {
            InitializeComponent();
        }
    }
}
