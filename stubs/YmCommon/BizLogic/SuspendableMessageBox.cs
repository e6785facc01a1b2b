// Stand-in for YmCommon's SuspendableMessageBox (outside code): a message box that can be switched off.
using System.Windows;

namespace Obtato.YmCommon.BizLogic
{
    public static class SuspendableMessageBox
    {
        /// <summary>
        /// While true, no box is shown and Show returns None.
        /// </summary>
        public static bool IsSuspending { get; set; }

        public static MessageBoxResult Show(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            if (IsSuspending)
            {
                return MessageBoxResult.None;
            }
            return MessageBox.Show(message, caption, button, image);
        }
    }
}
