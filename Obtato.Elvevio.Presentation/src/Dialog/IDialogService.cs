/*
 * Declares the dialogs the presentation layer asks for: plain message boxes, numbered message
 * dialogs that take item, detail and workaround texts, and pickers for images, files, layouts and
 * exclusive paper layouts. The message dialogs answer with the WPF MessageBoxResult, while the
 * file pickers use Windows Forms types, so callers handle both kinds of result. ShowG909 is the
 * one member here that answers with the three-way ElvevioMessageBoxResult instead.
 */
using System.Windows;
using System.Windows.Forms;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor;

namespace Obtato.Elvevio.Presentation.Dialog
{

    /// <summary>
    /// 決められたテキストのメッセージを表示し、
    /// その結果を返します。
    /// </summary>
    public enum ElvevioMessageBoxResult
    {

        /// <summary>
        /// [修正] が押されたことを表します。
        /// </summary>
        Update,

        /// <summary>
        /// [登録] が押されたことを表します。
        /// </summary>
        Insert,

        /// <summary>
        /// [取消] が押されたことを表します。
        /// </summary>
        Cancel,
    }

    /// <summary>
    /// ダイアログを表示するための機能を公開します。
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows a message box with no owner window; the next overload takes an owner so the box is
        /// tied to that window.
        /// </summary>
        MessageBoxResult Show(
            string messageBoxText,
            MessageBoxButton button,
            MessageBoxImage icon);

        MessageBoxResult Show(Window owner, string messageBoxText,
            MessageBoxButton button, MessageBoxImage icon);
        #region エラーダイアログ

        MessageBoxResult ShowG901(string deleteItem);

        /// <summary>
        /// The ShowG902 and ShowG905 overloads each add one more text: first the item, then the
        /// detail, then the workaround.
        /// </summary>
        MessageBoxResult ShowG902(string errorItem);

        MessageBoxResult ShowG902(string errorItem, string errorDetail);

        MessageBoxResult ShowG902(string errorItem, string errorDetail, string workaround);

        MessageBoxResult ShowG903(string errorItem, string errorDetail);

        MessageBoxResult ShowG904(string errorDetail);

        MessageBoxResult ShowG905(string errorItem);
        MessageBoxResult ShowG905(string errorItem, string errorDetail);
        MessageBoxResult ShowG905(string errorItem, string errorDetail, string workaround);

        MessageBoxResult ShowG907(string item);

        MessageBoxResult ShowG908(string errorItem, string errorDetail);

        /// <summary>
        /// Besides the button chosen, it passes the name and comment back through out parameters.
        /// Because they are out parameters, an implementation that returns normally must assign
        /// both, whichever button was pressed.
        /// </summary>
        ElvevioMessageBoxResult ShowG909(
            string item,
            out string name,
            out string comment,
            string inputName,
            string inputComment,
            bool canUpdate);

        #endregion

        #region コントロールダイアログ

        void ShowLayoutPropertyPopup(LayoutPropertyPopupViewModel viewModel);

        /// <summary>
        /// Takes an image id that may be null, together with a use type, and returns an ImageInfo.
        /// </summary>
        ImageInfo ShowImageDisplay(
            System.Nullable<System.Guid> ImageId, ImageUseType UseType);

        /// <summary>
        /// 画像ファイル選択ダイアログを表示します
        /// </summary>
        /// <param name="fileName">デフォルト初期ファイル名</param>
        /// <param name="defaultExt">ダイアログのデフォルト拡張子。</param>
        /// <param name="filter">ダイアログの上の対象ファイルの型を選択するコンボボックスに表示される選択肢を決定するファイル フィルターを表す文字列(フォーマットは「XXX ファイル (*.ext) |*.ext」になる)</param>
        /// <param name="title">ダイアグの題名を指定する文字列</param>
        /// <returns>確定したボタン</returns>
        DialogResult ShowImageReferDialog(
            string fileName, string title, string defaultExt, string filter, out string filePath);

        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome has to reach callers by some
        /// other route.
        /// </summary>
        void ShowLayoutImportDialog();

        /// <summary>
        /// 閲覧用ファイルを選択するダイアログを表示します。
        /// </summary>
        /// <param name="filter">ダイアログの上の対象ファイルの型を選択するコンボボックスに表示される選択肢を決定するファイル フィルターを表す文字列(フォーマットは「XXX ファイル (*.ext) |*.ext」になる)</param>
        /// <param name="title">ダイアログのタイトルバーに表示する題名を指定する文字列</param>
        /// <param name="initialDirectory">ダイアログボックスの初期ディレクトリを表す文字列</param>
        OpenFileDialog ShowFileSelectDialog(
            string filter, string title,
            string initialDirectory);

        /// <summary>
        /// 共通レイアウトのエクスポートファイル選択ダイアログを表示します。
        /// </summary>
        /// <param name="filter">ダイアログの上の対象ファイルの型を選択するコンボボックスに表示される選択肢を決定するファイル フィルターを表す文字列(フォーマットは「XXX ファイル (*.ext) |*.ext」になる)</param>
        /// <param name="title">ダイアログのタイトルバーに表示する題名を指定する文字列</param>
        /// <param name="initialDirectory">ダイアログボックスの初期ディレクトリを表す文字列</param>
        /// <param name="fileName">初期の保存ファイル名を表す文字列</param>
        SaveFileDialog ShowLayoutExportDialog(
            string filter, string title,
            string initialDirectory, string fileName);

        /// <summary>
        /// 専用用紙レイアウト選択ダイアログを表示します。
        /// </summary>
        SelectExclusivePaperResult ShowSelectExclusivePaperDialog();
        #endregion
    }
}
