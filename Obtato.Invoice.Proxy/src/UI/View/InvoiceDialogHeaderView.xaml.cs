using System.Windows;
using System.Windows.Controls;

namespace Obtato.Invoice.Proxy.UI.View
{
    /// <summary>
    /// ダイアログヘッダー
    /// </summary>
    public partial class InvoiceDialogHeaderView : UserControl
    {
        public InvoiceDialogHeaderView()
        {
            InitializeComponent();
            InitializeControls();
        }

        /// <summary>
        /// 画面の初期化
        /// </summary>
        private void InitializeControls()
        {
            // ドラッグで移動可能
            this.PreviewMouseLeftButtonDown += (sender, e) =>
            {
                // DragMove only works while the left button is down. That holds during this
                // preview event.
                Window.GetWindow(this).DragMove();
            };
            
        }
    }
}
