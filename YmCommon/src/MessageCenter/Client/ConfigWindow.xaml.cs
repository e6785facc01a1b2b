using System.Windows;

namespace Obtato.MessageCenter.Client
{
    /// <summary>
    /// ConfigWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigWindow : Window
    {
        /// <summary>
        /// クラス初期化
        /// </summary>
        public ConfigWindow()
        {
            // This loads the XAML markup and must run before anything in the window is used.
            InitializeComponent();
        }
    }
}
