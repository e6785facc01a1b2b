/*
 * Backs a Yes/No/Cancel question dialog. The constructor wires three button commands, loads the
 * system question icon and fills the title and both message texts from resources. Each command
 * records its choice in DialogResult and then asks the view to close. The caller therefore reads
 * DialogResult after the dialog has closed, not any close argument.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.Properties;
using System.Windows.Input;

namespace Obtato.Elvevio.Presentation.ViewModels.CommonDialog
{
    /// <summary>
    /// 専用用紙種別選択ダイアログビューモデル
    /// </summary>
    public class SelectExclusivePaperDialogViewModel : Obtato.Elvevio.Presentation.ViewModels.ViewModelBaseEX
    {
        #region プロパティ

        /// <summary>
        /// 表示アイコン
        /// </summary>
        public BitmapSource IconImage { get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 表示メッセージ
        /// </summary>
        public string DisplayMessage { get; set; }

        /// <summary>
        /// 影響メッセージ
        /// </summary>
        public string DisplayImpactMessage { get; set; }

        /// <summary>
        /// ダイアログの結果
        /// </summary>
        public SelectExclusivePaperResult DialogResult { get; set; }

        /// <summary>
        /// Yesボタンコマンド
        /// </summary>
        public ICommand PushYesButtonCommand { get; set; }

        /// <summary>
        /// Noボタンコマンド
        /// </summary>
        public ICommand PushNoButtonCommand { get; set; }

        /// <summary>
        /// Cancelボタンコマンド
        /// </summary>
        public ICommand PushCancelButtonCommand { get; set; }
        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// Commands are built before the icon and texts are set, but none of these steps depends on
        /// another. The display properties are plain auto-properties with no change notification,
        /// so later assignments would not reach a view that is already bound to them.
        /// </summary>
        public SelectExclusivePaperDialogViewModel()
        {
            this.PushCancelButtonCommand = new SimpleCommand<object, object>(x =>
            {
                // Every button passes false to RaiseCloseRequest, so the close request alone
                // cannot tell the buttons apart. DialogResult, set first, is what separates
                // Cancel, No and Yes.
                DialogResult = SelectExclusivePaperResult.Cancel;
                RaiseCloseRequest(false);
            });
            this.PushNoButtonCommand = new SimpleCommand<object, object>(x =>
            {
                DialogResult = SelectExclusivePaperResult.No;
                RaiseCloseRequest(false);
            });
            this.PushYesButtonCommand = new SimpleCommand<object, object>(x =>
            {
                DialogResult = SelectExclusivePaperResult.Yes;
                RaiseCloseRequest(false);
            });
            SetIconImage();
            SetDisplayText();
        }
        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// 表示アイコンを設定
        /// </summary>
        private void SetIconImage()
        {
            // Int32Rect.Empty converts the whole icon, and null passes no sizing options, so the
            // bitmap keeps the icon's own size.
            BitmapSource resultSource = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Question.Handle, Int32Rect.Empty, null);
            IconImage = resultSource;
        }

        /// <summary>
        /// 表示メッセージ、表示メッセージ影響を設定
        /// </summary>
        private void SetDisplayText()
        {
            // These texts are fixed resource strings and do not vary with the caller.
            Title = Resources.ApplicationName;
            DisplayMessage = Resources.MessageM019_1;
            DisplayImpactMessage = Resources.MessageM019_2;
        }
        #endregion メソッド

    }
}
