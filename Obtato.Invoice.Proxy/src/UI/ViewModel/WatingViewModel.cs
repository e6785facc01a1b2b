using System.Windows;

namespace Obtato.Invoice.Proxy.UI.ViewModel
{
    /// <summary>
    /// View model for the waiting screen. Callers update Message while work runs.
    /// </summary>
    public class WatingViewModel : ViewModelBase
    {
        private static readonly string DEFAULT_TITLE = "スマート証憑管理との連携";

        private string _title;

        public string Title
        {
            get { return _title; }
        }

        private string _message;

        public string Message
        {
            get { return _message; }
            set
            {
                // Raises a change even when the value is the same, unlike CloseWindow.
                _message = value;
                NotifyPropertyChanged(() => Message);
            }
        }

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

        public WatingViewModel()
        {
            this._title = DEFAULT_TITLE;
        }
    }
}
