/*
 * Holds the title, the two messages, the link and the warning icon shown by the end-of-support
 * dialog, and exposes the hide-next-time checkbox state for binding. All display values are set
 * once in the constructor. Only IsCheckedHideMessage changes afterwards, and it raises a change
 * notification so that the bound checkbox and the caller reading it after the dialog closes agree.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obtato.MessageCenter.Client;

using YCom = Obtato.YmCommon.Properties;

namespace Obtato.YmActivate.EndSupportMessageDialog.ViewModel
{
    public class EndSupportWindowsMessageDialogViewModel : ViewModelBase
    {
        private bool _isCheckedHideMessage;

        private bool _isVisibleCheckBox;

        public string Title
        {
            get;
            private set;
        }

        public string Message_1
        {
            get;
            private set;
        }

        public string Message_2
        {
            get;
            private set;
        }

        public string LinkText
        {
            get;
            private set;
        }

        public ImageSource IconImage
        {
            get;
            private set;
        }

        public bool IsCheckedHideMessage
        {
            get
            {
                return _isCheckedHideMessage;
            }
            set
            {
                _isCheckedHideMessage = value;
                // This notifies bindings, so a change made in code also reaches the checkbox in
                // the view.
                OnPropertyChanged(() => this.IsCheckedHideMessage);
            }
        }

        public string EndSupportHelpUrl
        {
            get;
            private set;
        }

        /// <summary>
        /// Read-only; it comes from the constructor argument and never changes afterwards.
        /// </summary>
        public bool IsVisibleCheckBox
        {
            get
            {
                return _isVisibleCheckBox;
            }
        }

        public EndSupportWindowsMessageDialogViewModel(string message1, string message2, string linkText, string linkUrl, bool isVisibleCheckBox)
        {
            this.Title = YCom.Resources.ActivateCaption;
            this.Message_1 = message1;
            this.Message_2 = message2;
            this.LinkText = linkText;
            this.EndSupportHelpUrl = linkUrl;
            // Set on the field rather than the property, so no change notification fires during
            // construction.
            _isCheckedHideMessage = false;
            _isVisibleCheckBox = isVisibleCheckBox;
            SetMessageIcon();
        }

        private void SetMessageIcon()
        {
            // Converts the system warning icon handle into a WPF ImageSource. Int32Rect.Empty
            // takes the whole icon, and the empty size options keep its own size.
            this.IconImage = Imaging.CreateBitmapSourceFromHIcon(
                SystemIcons.Warning.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
