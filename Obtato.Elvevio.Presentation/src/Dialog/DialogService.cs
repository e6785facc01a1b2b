/*
 * Opens the application's dialogs: message boxes captioned with the application name, numbered
 * message templates taken from resources, dialogs backed by view models resolved from the Unity
 * container, and WinForms file dialogs. Most modal paths wrap the dialog between
 * SetModalStateMessage true and false sent through Mediator, so other parts can track whether a
 * dialog is up. Each G-numbered method except ShowG909 only formats a resource string and passes
 * it to the ownerless Show. CreateWindow is a static factory that builds a window for a view model
 * and ties the view model's close and activate requests to that window until it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Unity;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Obtato.Elvevio.Presentation;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Seikyu.BizLogic.DI;

namespace Obtato.Elvevio.Presentation.Dialog
{
    #region グローバルダイアログ設定機能

    /// <summary>
    /// DialogServiceのコンストラクタとプロパティ
    /// </summary>
    /// <remarks>
    /// カスタムメッセージボックスなど。
    /// </remarks>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// メッセージボックスの表示サービス
        /// </summary>
        public MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            // The modal flag goes on before the box opens and off after it returns. The caption is
            // always Resources.ApplicationName, so callers pass only the text, buttons and icon.
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);
            MessageBoxResult result = MessageBox.Show(messageBoxText, Resources.ApplicationName, button, icon);
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);
            return result;
        }

        /// <summary>
        /// メッセージボックスの表示サービス
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="messageBoxText"></param>
        /// <param name="button"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            // With no owner, the box falls back to the ownerless overload and no other window is
            // disabled.
            if (owner == null)
            {
                return this.Show(messageBoxText, button, icon);
            }

            // Cancels every close attempt on the other windows while the box is open, so none of
            // them can disappear from under it.
            CancelEventHandler DisableClosing = (object s, CancelEventArgs e) =>
            {
                e.Cancel = true;
            };

            // Keeps each window's IsEnabled value from before the box, so restoring returns it to
            // that state. For example, a window that was already disabled stays disabled
            // afterwards.
            var OtherWindows = new Dictionary<System.Windows.Window, bool>();
            try
            {
                // Every window except the owner is disabled and made unclosable, so the user can
                // only act on the message box.
                foreach (System.Windows.Window win in Application.Current.Windows.Cast<System.Windows.Window>())
                {
                    if (win != owner)
                    {
                        OtherWindows.Add(win, win.IsEnabled);
                        win.IsEnabled = false;
                        win.Closing += DisableClosing;
                    }
                }
                Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);
                MessageBoxResult r = MessageBox.Show(owner, messageBoxText, Resources.ApplicationName, button, icon);
                Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);
                return r;
            }
            finally
            {
                // This runs in finally, so windows are re-enabled even if showing the box throws.
                // Only windows recorded in OtherWindows are touched; a window opened while the box
                // was up is not in the dictionary and is left as it is. Removing DisableClosing
                // lets the windows close normally again.
                foreach (System.Windows.Window win in Application.Current.Windows.Cast<System.Windows.Window>())
                {
                    bool orgState;
                    if (win != owner && OtherWindows.TryGetValue(win, out orgState))
                    {
                        win.IsEnabled = orgState;
                        win.Closing -= DisableClosing;
                    }
                }
            }
        }

        /// <summary>
        /// 削除確認メッセージの表示
        /// </summary>
        /// <param name="deleteItem"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG901(string deleteItem)
        {
            // The item name fills the template's first placeholder, and the Yes/No buttons with a
            // question icon make this a confirmation.
            string displayMessage = string.Format(Resources.Message001_M901, deleteItem);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.YesNo, MessageBoxImage.Question);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG902(string errorItem)
        {
            // Passes string.Empty as the second argument, so the template's detail slot stays
            // blank. The two- and three-argument overloads use the same template.
            string displayMessage = string.Format(Resources.Message001_M902, errorItem, string.Empty);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <param name="errorDetail"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG902(string errorItem, string errorDetail)
        {
            string displayMessage = string.Format(Resources.Message001_M902, errorItem, errorDetail);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <param name="errorDetail"></param>
        /// <param name="workaround"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG902(string errorItem, string errorDetail, string workaround)
        {
            // "{2}" is joined into the format string after a newline, so the workaround text
            // appears on its own line below the formatted template.
            string displayMessage = string.Format(Resources.Message001_M902 + Environment.NewLine + "{2}", errorItem, errorDetail, workaround);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// 保存の確認メッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <param name="errorDetail"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG903(string errorItem, string errorDetail)
        {
            // Shown with an OK button and an error icon, the same as the error messages.
            string displayMessage = string.Format(Resources.Message001_M903, errorItem, errorDetail);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorDetail"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG904(string errorDetail)
        {
            // Only one argument is supplied, so M904 is formatted with the detail alone.
            string displayMessage = string.Format(Resources.Message001_M904, errorDetail);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG905(string errorItem)
        {
            // AdditionalMessage_CreateNew is joined before string.Format runs, so it becomes part
            // of the format string and any placeholders in it are filled from the same arguments.
            string displayMessage = string.Format(Resources.Message001_M902 + Environment.NewLine + Resources.AdditionalMessage_CreateNew, errorItem, string.Empty);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <param name="errorDetail"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG905(string errorItem, string errorDetail)
        {
            string displayMessage = string.Format(Resources.Message001_M902 + Environment.NewLine + Resources.AdditionalMessage_CreateNew, errorItem, errorDetail);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="errorItem"></param>
        /// <param name="errorDetail"></param>
        /// <param name="workaround"></param>
        /// <returns></returns>
        public MessageBoxResult ShowG905(string errorItem, string errorDetail, string workaround)
        {
            // The result has three lines: the M902 template, then the workaround, then the
            // create-new text, each separated by Environment.NewLine.
            string displayMessage = string.Format(Resources.Message001_M902 + Environment.NewLine + "{2}" + Environment.NewLine + Resources.AdditionalMessage_CreateNew, errorItem, errorDetail, workaround);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// 正常終了メッセージの表示
        /// </summary>
        /// <returns></returns>
        public MessageBoxResult ShowG907(string item)
        {
            string displayMessage = string.Format(Resources.Message001_M907, item);
            // YesNoCancel lets the caller tell three outcomes apart.
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            return result;
        }

        /// <summary>
        /// 元に戻すの確認メッセージの表示
        /// </summary>
        /// <returns></returns>
        public MessageBoxResult ShowG908(string errorItem, string errorDetail)
        {
            string displayMessage = string.Format(Resources.Message001_M908, errorItem, errorDetail);
            MessageBoxResult result = this.Show(displayMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            return result;
        }

        /// <summary>
        /// 名前入力ダイアログ表示指示
        /// </summary>
        /// <returns></returns>
        public ElvevioMessageBoxResult ShowG909(string item, out string name, out string comment, string inputName, string inputComment, bool canUpdate)
        {
            // Both out values are cleared first, so a cancelled dialog gives the caller empty
            // strings rather than the values it passed in.
            name = "";
            comment = "";
            // Each call resolves a view model from the container. It is seeded with the item text
            // formatted through Message001_M906, the initial name, the comment and whether
            // updating is allowed.
            var vm = UnitySingleton.Container.Resolve<NameInputViewModel>();
            vm.Item = string.Format(Resources.Message001_M906, item);
            vm.InputText = inputName;
            vm.Comment = inputComment;
            vm.CanUpdate = canUpdate;
            var service = UnitySingleton.Container.Resolve<IUIVisualizerService>();

            // モーダル状態ON
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);
            // ShowDialog returns a nullable bool. Only true counts as accepted; false and null
            // both end in Cancel with empty out values.
            bool? result = service.ShowDialog("NameInputDialog", vm);
            // モーダル状態OFF
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);
            if (result == true)
            {
                name = vm.InputText;
                comment = vm.Comment;
                // On acceptance the result comes from the view model's own
                // ElvevioMessageBoxResult, not from the dialog's bool.
                return vm.ElvevioMessageBoxResult;
            }
            return ElvevioMessageBoxResult.Cancel;
        }

        /// <summary>
        /// 対象外レイアウトプロパティ設定ダイアログ表示指示
        /// </summary>
        public void ShowLayoutPropertyPopup(Presentation.ViewModels.FormEdit.LayoutEditor.LayoutPropertyPopupViewModel viewModel)
        {
            // Unlike the other dialogs here, this goes through Show rather than ShowDialog and
            // sends no modal-state notification.
            IUIVisualizerService service = UnitySingleton.Container.Resolve<IUIVisualizerService>();

            // ダイアログ表示
            service.Show("LayoutPropertyPopupView", viewModel, true, null);
        }

        /// <summary>
        /// イメージ拡大表示ダイアログ表示指示
        /// </summary>
        /// <param name="ImageId"></param>
        /// <param name="UseType"></param>
        public ImageInfo ShowImageDisplay(Guid? ImageId, ImageUseType UseType)
        {
            ImageDisplayViewModel vm = UnitySingleton.Container.Resolve<ImageDisplayViewModel>();
            vm.ImageID = ImageId;
            vm.UseType = UseType;
            var service = UnitySingleton.Container.Resolve<IUIVisualizerService>();
            // モーダル状態ON
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);
            // The dialog's return value is ignored; whatever the view model holds in
            // ReturnImageInfo is returned whichever way the dialog was closed.
            service.ShowDialog("ImageDisplayView", vm);
            // モーダル状態OFF
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);
            return vm.ReturnImageInfo;
        }

        /// <summary>
        /// イメージ参照ダイアログ表示指示
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowImageReferDialog(string fileName, string title, string defaultExt, string filter, out string filePath)
        {
            // None is only the starting value; the dialog's result replaces it.
            DialogResult result = DialogResult.None;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.DefaultExt = defaultExt;
                dialog.Filter = filter;
                // An empty InitialDirectory leaves the starting folder to the dialog.
                dialog.InitialDirectory = string.Empty;
                dialog.FileName = fileName;

                result = dialog.ShowDialog();

                // filePath is read whatever the result, so it reflects a user's choice only when
                // the returned DialogResult is OK.
                filePath = dialog.FileName;
            }
            return result;
        }

        /// <summary>
        /// Windowを生成するサービス
        /// DataContextをViewModelにする前提
        /// </summary>
        /// <param name="winType">生成するWindowの型。Window型から派生している必要がある</param>
        /// <param name="dataContext">生成したWindowのDataContextプロパティに設定する値</param>
        /// <param name="setOwner">生成したWindowのOwnerを設定するならTrue。nullの時にアプリケーション本体を取得できなかった場合は何もしない</param>
        /// <param name="ownerDataContext">生成したWindowのOwnerを設定する場合は親WindowのDataContext属性の値。これに一致するWindowをOwnerに設定する</param>
        /// <returns>生成したWindow</returns>
        internal static System.Windows.Window CreateWindow(Type winType, object dataContext, bool setOwner, object ownerDataContext, bool isModal)
        {
            // A missing type throws ArgumentNullException, and a type that is not a Window throws
            // ArgumentException, before any window exists.
            if (winType == null)
            {
                throw new ArgumentNullException("winType");
            }

            // Activator.CreateInstance needs a public parameterless constructor. The "as" cast
            // turns a non-Window type into null, which the next check rejects.
            System.Windows.Window win = Activator.CreateInstance(winType) as System.Windows.Window;
            if (win == null)
            {
                throw new ArgumentException(null, "winType");
            }

            win.DataContext = dataContext;

            // The owner is searched for only when setOwner is true, ownerDataContext is given and
            // an application exists. Windows are matched by reference equality of DataContext and
            // the first match wins. With no match, Owner stays unset.
            if (setOwner && ownerDataContext != null && Application.Current != null)
            {
                foreach (System.Windows.Window visitedWin in Application.Current.Windows)
                {
                    if (visitedWin.DataContext == ownerDataContext)
                    {
                        win.Owner = visitedWin;
                        break;
                    }
                }
            }

            // Close and activate wiring happens only when the DataContext is a ViewModelBase; any
            // other DataContext gets a plain window.
            ViewModelBase bvm = dataContext as ViewModelBase;
            if (bvm != null)
            {
                EventHandler<CloseRequestEventArgs> CloseRequestHandler = null;
                // WindowクローズイベントハンドラのSender及びCloseRequestEventArgs引数を使うため
                // ハンドラを処理内へ記述
                if (isModal)
                {
                    // Setting DialogResult closes a window opened with ShowDialog and makes
                    // ShowDialog return e.Result. WPF throws InvalidOperationException when the
                    // window was not shown modally, and the catch then closes it directly.
                    CloseRequestHandler = (EventHandler<CloseRequestEventArgs>)delegate(object s, CloseRequestEventArgs e)
                    {
                        try
                        {
                            win.DialogResult = e.Result;
                        }
                        catch (System.InvalidOperationException)
                        {
                            win.Close();
                        }
                    };
                }
                else
                {
                    // A modeless window ignores e.Result and simply closes.
                    CloseRequestHandler = (EventHandler<CloseRequestEventArgs>)delegate(object s, CloseRequestEventArgs e)
                    {
                        win.Close();
                    };
                }

                bvm.CloseRequest += CloseRequestHandler;

                // Lets the view model bring its window to the front.
                EventHandler<EventArgs> ActivateRequestHandler = (EventHandler<EventArgs>)delegate(object s, EventArgs e)
                {
                    win.Activate();
                };

                bvm.ActivateRequest += ActivateRequestHandler;

                // Windowクローズイベントハンドラ
                win.Closed += ((object s, EventArgs e) =>
                {
                    // Both handlers capture win. Unsubscribing on Closed stops the view model from
                    // keeping the closed window referenced and stops later requests from reaching
                    // it.
                    bvm.CloseRequest -= CloseRequestHandler;
                    bvm.ActivateRequest -= ActivateRequestHandler;
                });
            }

            return win;
        }

        /// <summary>
        /// レイアウトインポートダイアログ表示指示
        /// </summary>
        public void ShowLayoutImportDialog()
        {
            // モーダル状態ON
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);

            // The modal flag is already on while the view model is resolved. The dialog's result
            // is not read.
            var vm = UnitySingleton.Container.Resolve<Presentation.ViewModels.Menu.Import.LayoutImportViewModel>();
            var service = UnitySingleton.Container.Resolve<IUIVisualizerService>();
            service.ShowDialog("LayoutImportView", vm);
            // モーダル状態OFF
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);

        }

        /// <summary>
        /// ファイル参照ダイアログ表示指示
        /// </summary>
        /// <returns>OpenFileDialog</returns>
        public OpenFileDialog ShowFileSelectDialog(string filter, string title, string initialDirectory)
        {
            OpenFileDialog dlg;
            using (dlg = new OpenFileDialog())
            {
                dlg.Filter = filter;
                dlg.Title = title;
                dlg.InitialDirectory = initialDirectory;
                // Returns null unless the user confirmed with OK. Otherwise it returns the same
                // dialog object, whose properties hold the selection.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
            }
            return dlg;
        }

        /// <summary>
        /// 帳票定義エクスポートダイアログ表示指示
        /// </summary>
        /// <returns>SaveFileDialog</returns>
        public SaveFileDialog ShowLayoutExportDialog(string filter, string title, string initialDirectory, string fileName)
        {
            SaveFileDialog dlg;
            using (dlg = new SaveFileDialog())
            {
                dlg.Filter = filter;
                dlg.Title = title;
                dlg.InitialDirectory = initialDirectory;
                // The suggested file name is preset. As with the open dialog, null means the user
                // did not confirm with OK.
                dlg.FileName = fileName;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
            }
            return dlg;
        }

        /// <summary>
        /// 専用紙選択ダイアログ表示指示
        /// </summary>
        /// <returns>SelectExclusivePaperResult</returns>
        public SelectExclusivePaperResult ShowSelectExclusivePaperDialog()
        {
            // モーダル状態ON
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", true);

            var vm = UnitySingleton.Container.Resolve<Presentation.ViewModels.CommonDialog.SelectExclusivePaperDialogViewModel>();
            var service = UnitySingleton.Container.Resolve<IUIVisualizerService>();
            service.ShowDialog("SelectExclusivePaperDialog", vm);

            // モーダル状態OFF
            Mediator.Instance.NotifyColleagues("SetModalStateMessage", false);

            // The result comes from the view model's DialogResult property, not from ShowDialog's
            // return value.
            return vm.DialogResult;
        }
    }
    #endregion 
}
