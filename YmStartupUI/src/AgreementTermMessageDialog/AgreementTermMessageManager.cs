/*
 * Shows a contract-term notice as a WPF MessageBox with an OK button under the activation caption.
 * The longer overload forwards its first three arguments to the shorter one.
 */
using System;
using System.Windows;
using Obtato.YmCommon.Def;

namespace Obtato.YmActivate.AgreementTermMessageDialog
{
    /// <summary>
    /// Shows the notices about the contract term.
    /// </summary>
    public static class AgreementTermMessageManager
    {
        public static void Show(string message, IntPtr mainWindowHandle, bool isThreeYears)
        {
            // isThreeYears selects the Information icon; otherwise the box shows Warning.
            MessageBox.Show(message, YmCommon.Properties.Resources.ActivateCaption, MessageBoxButton.OK,
                isThreeYears ? MessageBoxImage.Information : MessageBoxImage.Warning);
        }

        public static void Show(string message, IntPtr mainWindowHandle, bool isThreeYears, Products product, DateTime expireDateTime)
        {
            Show(message, mainWindowHandle, isThreeYears);
        }
    }
}
