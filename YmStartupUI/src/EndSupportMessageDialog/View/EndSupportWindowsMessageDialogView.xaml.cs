/*
 * Code-behind for the end-of-support window. It focuses OK once the content is rendered, closes on
 * OK, and opens the hyperlink target through the shell.
 */
using System;
using System.Windows;
using System.Windows.Navigation;

namespace Obtato.YmActivate.EndSupportMessageDialog.View
{
    /// <summary>
    /// EndSupportWindowsMessageDialogView.xaml の相互作用ロジック
    /// </summary>
    public partial class EndSupportWindowsMessageDialogView : Window
    {
        private static readonly YmUtil.Logger logger = new YmUtil.Logger();

        public EndSupportWindowsMessageDialogView()
        {
            InitializeComponent();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            BtnOK.Focus();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //サポートページを開く
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Starting a URI through the shell passes it to the system's registered handler,
                // such as the default browser. A URI is not an executable, so UseShellExecute must
                // be true.
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(e.Uri.ToString());
                psi.UseShellExecute = true;
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception ex)
            {
                // A failure to open the link is logged with code 30000 and is not rethrown, so the
                // dialog stays open.
                logger.Fatal(new YmCommon.Log.MaintenanceCode(30000), "システムエラーが発生しました。", ex);
            }
        }
    }
}
