/*
 * Decides whether to show the end-of-support warning dialog and records whether the user chose to
 * hide it. Show creates a manager fixed to today's date and asks IsShowMessage whether a stored
 * entry still postpones the message. If nothing postpones it, ShowDialogInternal shows the modal
 * dialog, and the checkbox result goes to UpdateMessageSettings, which rewrites and saves the same
 * settings object that IsShowMessage opened. Each step swallows its exceptions, so no failure
 * reaches the caller; at worst the message is shown again.
 */
using System;
using System.Linq;
using System.Windows.Interop;
using System.Windows;

using YBiz = Obtato.YmCommon.BizLogic;
using YCom = Obtato.YmCommon;
using Obtato.YmActivate.EndSupportMessageDialog.View;
using Obtato.YmActivate.EndSupportMessageDialog.ViewModel;

namespace Obtato.YmActivate.EndSupportMessageDialog
{
    public class EndSupportMessageManager
    {
        /// <summary>
        /// Date with the time part cut off, captured once so that the check and the new
        /// postponement date use the same day.
        /// </summary>
        private DateTime _systemDate;

        //表示しない日数
        private const int HideDays = 30;

        private EndSupportMessageManager(DateTime systemDate)
        {
            _systemDate = systemDate;
        }

        public static void Show(string message1, string message2,string linkText, string linkUrl, IntPtr mainWindowHandle)
        {
            try
            {
                EndSupportMessageManager manager = new EndSupportMessageManager(GetSystemDate());

                YBiz.Activation.EndSupportMessageSettings settings;
                if (manager.IsShowMessage(out settings))
                {
                    // The checkbox is always offered here, so the user can postpone the next
                    // display.
                    bool isCheckedHideMessage = ShowDialogInternal(message1, message2, linkText, linkUrl, mainWindowHandle, isVisibleCheckBox: true);
                    manager.UpdateMessageSettings(settings, isCheckedHideMessage);
                }
            }
            catch {}
        }

        private bool IsShowMessage(out YBiz.Activation.EndSupportMessageSettings settings)
        {
            try
            {
                settings = YBiz.Activation.EndSupportMessageSettings.Open();

                // Any entry whose NextShowDate is strictly later than today suppresses the dialog.
                // Example: hiding on day D stores D+30, so the message stays hidden from D to D+29
                // and reappears on D+30, when the comparison is no longer greater.
                var data = settings.OSMessageSettings.FirstOrDefault(d => d.NextShowDate > _systemDate);
                if(null == data)
                {
                    return true;
                }
                else
                {
                    //非表示
                    return false;
                }
            }
            catch
            {
                // If the stored settings cannot be read, the code starts from empty data and tries
                // to delete what is stored, and the message is then shown.
                settings = YBiz.Activation.EndSupportMessageSettings.GetEmptyData();
                try
                {
                    YBiz.Activation.EndSupportMessageSettings.Delete();
                }
                catch {}
                return true;
            }
        }

        private static bool ShowDialogInternal(string message1, string message2, string linkText, string linkUrl, IntPtr mainWindowHandle, bool isVisibleCheckBox)
        {
            try
            {
                var view = new EndSupportWindowsMessageDialogView();
                var viewModel = new EndSupportWindowsMessageDialogViewModel(message1, message2, linkText, linkUrl, isVisibleCheckBox);
                view.DataContext = viewModel;

                ProxyEntryPoint.SetParentWindow(view, mainWindowHandle);
                view.ShowDialog();

                // This is read after the modal dialog closes, so it reflects the checkbox state
                // the user left. Any failure to build or show the dialog counts as unchecked.
                return viewModel.IsCheckedHideMessage;
            }
            catch
            {
                return false;
            }
        }

        private void UpdateMessageSettings(YBiz.Activation.EndSupportMessageSettings settings, bool isCheckedHideMessage)
        {
            try
            {
                // Existing entries are always dropped. If the box was left unchecked, the saved
                // settings hold no entry and the next call shows the message again.
                settings.OSMessageSettings?.Clear();

                if (isCheckedHideMessage)
                {
                    // AddNewMessageData creates the list if it is null and returns the same
                    // settings object with one entry dated today plus HideDays.
                    settings = AddNewMessageData(settings, _systemDate.AddDays(HideDays));
                }

                settings.Save();
            }
            catch { }
        }

        private YBiz.Activation.EndSupportMessageSettings AddNewMessageData(YBiz.Activation.EndSupportMessageSettings settings, DateTime nextShowDate)
        {
            YBiz.Activation.OSMessageSetting newOSMessageData = new YBiz.Activation.OSMessageSetting
            {
                NextShowDate = nextShowDate
            };

            if (settings.OSMessageSettings == null)
            {
                settings.OSMessageSettings = new System.Collections.Generic.List<YBiz.Activation.OSMessageSetting>();
            }

            settings.OSMessageSettings.Add(newOSMessageData);
            return settings;
        }

        private static DateTime GetSystemDate()
        {
            //時／分／秒以下を切り捨てた日付
            return DateTime.Today;
        }
    }

}
