using System;
using System.Windows;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.UI.Command;
using Obtato.MessageCenter.Client;

namespace Obtato.Invoice.Proxy.UI.ViewModel
{
    /// <summary>
    /// View model for a message dialog with a help link and an optional system icon.
    /// </summary>
    public class HyperLinkMessageViewModel : ViewModelBase
    {
        private static readonly string DEFAULT_TITLE = "スマート証憑管理との連携";

        public string Title { get; private set; }

        public string Message { get; private set; }

        public string LinkMessage { get; private set; }

        public Uri LinkUri { get; private set; }

        public LinkNavigateCommand LinkNavigateCommand { get; private set; }

        public DelegateCommand CloseCommand { get; private set; }

        public ImageSource MessageBoxViewIconImage { get; private set; }

        private bool closeWindow;

        public bool CloseWindow
        {
            get { return closeWindow; }
            set
            {
                if (closeWindow != value)
                {
                    closeWindow = value;
                    NotifyPropertyChanged(() => CloseWindow);
                }
            }
        }

        /// <summary>
        /// messageBoxImage picks the icon. Values with no mapping leave the icon image null.
        /// </summary>
        public HyperLinkMessageViewModel(string message, string linkMessage, Uri linkUri, MessageBoxImage messageBoxImage)
        {
            this.Message = message;
            this.Title = DEFAULT_TITLE;
            this.LinkMessage = linkMessage;
            this.LinkUri = linkUri;
            SetMessageIcon(messageBoxImage);
            LinkNavigateCommand = new LinkNavigateCommand();

            this.CloseCommand = new DelegateCommand(() =>
            {
                CloseWindow = true;
            });
        }

        /// <summary>
        /// メッセージボックスのアイコンを表示する
        /// </summary>
        private void SetMessageIcon(
            MessageBoxImage image
        )
        {
            var icon = GetMessageBoxIcon(image);

            //アイコンを画面に適用
            SetMessageBoxViewIconImage(icon);

        }

        /// <summary>
        /// メッセージボックスのアイコンを取得
        /// </summary>
        /// <returns></returns>
        private static Icon GetMessageBoxIcon(MessageBoxImage image)
        {
            //アイコンをChangeする
            switch (image)
            {
                //なし
                case MessageBoxImage.None:
                //どちらも同じIconになるためCaseを合わせる。
                //MSDNを参照し、X Iconはなしとしている。
                case MessageBoxImage.Hand:
                    return SystemIcons.Error;

                //疑問
                case MessageBoxImage.Question:
                    return SystemIcons.Question;

                //惑い
                case MessageBoxImage.Exclamation:
                    return SystemIcons.Exclamation;

                //アスタリスク
                case MessageBoxImage.Asterisk:
                    return SystemIcons.Information;

                // Any other value gives no icon. Values that share Hand, Exclamation or Asterisk
                // hit those cases instead.
                default:
                    return null;
            }
        }

        /// <summary>
        /// メッセージボックスのアイコン設定
        /// </summary>
        private void SetMessageBoxViewIconImage(Icon icon)
        {
            if (icon == null)
            {
                MessageBoxViewIconImage = null;
                return;
            }

            // Converts the GDI icon handle to a WPF image at its full size, because
            // Int32Rect.Empty means no cropping.
            MessageBoxViewIconImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                    icon.Handle,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
