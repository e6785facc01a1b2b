using Obtato.Elvevio.Presentation.ViewModels.FormEdit;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// ClassName: DataEditorChangePageAreaViewModel
    /// <summary xml:lang="ja">
    /// まとめ: データエディタのページ切り替え部分のViewModelです。
    /// </summary>
    /// <Header xml:lang="ja">
    /// クラス名: DataEditorChangePageAreaViewModel
    /// </Header>
    /// <Summary xml:lang="ja">
    /// まとめ: データエディタのページ切り替え部分のViewModelです。
    /// </Summary>
    public class DataEditorChangePageAreaViewModel : FormEditChildViewModel
    {
        /// <summary xml:lang="ja">
        /// コンストラクタ
        /// </summary>
        public DataEditorChangePageAreaViewModel()
            : base()
        {
            // Only the base FormEditChildViewModel constructor runs. This page-switching area adds
            // no state or commands of its own, so any setup it needs goes after base().
            return;
        }
    }
}
