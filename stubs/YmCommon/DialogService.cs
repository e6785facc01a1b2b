// Stand-in for YmCommon's DialogService (outside code): error and warning message boxes; no box while
// SuspendableMessageBox.IsSuspending. The last message stays readable.
using System.Windows;
using Obtato.YmCommon.BizLogic;
using Obtato.YmCommon.Properties;

namespace Obtato.YmCommon
{
    public static class DialogService
    {
        /// <summary>
        /// The message most recently passed to the service.
        /// </summary>
        public static string LastMessage { get; private set; }

        public static void ShowErrorMessageBox(string message)
        {
            Show(message, (int)MessageBoxImage.Hand);
        }

        public static void ShowWarningMessageBox(string message)
        {
            Show(message, (int)MessageBoxImage.Exclamation);
        }

        private static void Show(string message, int image)
        {
            LastMessage = message;
            if (!SuspendableMessageBox.IsSuspending)
            {
                ShowBox(message, image);
            }
        }

        // Kept apart so that the methods above load where WPF is missing.
        private static void ShowBox(string message, int image)
        {
            MessageBox.Show(message, Resources.ActivateCaption, MessageBoxButton.OK, (MessageBoxImage)image);
        }
    }
}
