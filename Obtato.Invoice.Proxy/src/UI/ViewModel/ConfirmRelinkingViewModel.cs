using System;
using System.Linq.Expressions;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.Proxy.UI.Command;
using Obtato.MessageCenter.Client;
using System.Windows.Input;
using System.Windows;
using Obtato.Invoice.Proxy.DataDef.Enums;
using System.Windows.Interop;
using Obtato.Invoice.Proxy.DataDef.Classes;

namespace Obtato.Invoice.Proxy.UI.ViewModel
{
    /// <summary>
    /// View model for the dialog that asks whether to keep uploading when the office in use differs
    /// from the registered one. Result starts as the enum default until a command runs.
    /// </summary>
    public class ConfirmRelinkingViewModel : ViewModelBase
    {
        private static readonly string DEFAULT_TITLE = "スマート証憑管理との連携";

        public string Title { get; private set; }

        public string OfficeNameUse { get; private set; }

        public string OfficeNameRegist { get; private set; }

        public string TooltipOfficeNameUse { get; private set; }

        public string TooltipOfficeNameRegist { get; private set; }

        public string MessageBottom1 { get; private set; }

        public string MessageBottom2 { get; private set; }

        public LinkNavigateCommand LinkNavigateCommand { get; private set; }

        public bool EnableLinkMessageBottom2 { get; private set; }

        public Uri LinkUri { get; private set; }

        public string MessageConfirm { get; private set; }

        public bool IsSameOfficeName { get; private set; }

        public ConfirmRelinkingResultEnum Result { get; private set; }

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

        public ICommand ContinueCommand { get; private set; }

        public ICommand AbortCommand { get; private set; }

        public ConfirmRelinkingViewModel(string officenameUse, string officenameRegist)
        {
            // Plain string equality decides which layout is shown. Matching names get the continue
            // message; differing names get both names and the help link.
            if (officenameUse == officenameRegist)
            {
                MessageBottom1 = "異なる事業所データで証憑をアップロードしたデータ領域に現在使用中の事業所データの証憑をアップロードします。";
                MessageBottom2 = "アップロード済みの証憑は自動で削除されません。";
                MessageConfirm = "証憑アップロードを続行しますか？";
                IsSameOfficeName = true;
                EnableLinkMessageBottom2 = false;
            }
            else
            {
                MessageBottom1 = "マイポータルにログインしているサンプルID、または選択されている事業所データが正しいか確認してください。";
                // Set to empty rather than left null, so bindings on the differing-names path get
                // a string.
                MessageBottom2 = "";
                MessageConfirm = "設定を見直すには「アップロード中止」を選択します。";
                OfficeNameUse = officenameUse;
                OfficeNameRegist = officenameRegist;
                TooltipOfficeNameUse = officenameUse;
                TooltipOfficeNameRegist = officenameRegist;
                LinkNavigateCommand = new LinkNavigateCommand();
                // The link target comes from message MSG009. LinkUri is only set on the
                // differing-names path and stays null otherwise.
                var messageInfo = MessageManager.GetMessageWithLink("MSG009", new MessageParam());
                LinkUri = messageInfo.LinkUri;
                IsSameOfficeName = false;
                EnableLinkMessageBottom2 = true;
            }
            this.Title = DEFAULT_TITLE;

            //作成する
            this.ContinueCommand = new DelegateCommand(() =>
            {
                Result = ConfirmRelinkingResultEnum.Continue;
                CloseWindow = true;
            });

            this.AbortCommand = new DelegateCommand(() =>
            {
                Result = ConfirmRelinkingResultEnum.Abort;
                CloseWindow = true;
            });
        }
    }
}
