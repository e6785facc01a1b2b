using Obtato.Elvevio.Presentation.ViewModels.FormEdit;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// ClassName: DataEditorSubCommandPanelViewModel
    /// <summary xml:lang="ja">
    /// まとめ: データエディタのサブコマンド領域のViewModelです。
    /// </summary>
    /// <Header xml:lang="ja">
    /// クラス名: DataEditorSubCommandPanelViewModel
    /// </Header>
    /// <Summary xml:lang="ja">
    /// まとめ: データエディタのサブコマンド領域のViewModelです。
    /// </Summary>
    public class DataEditorSubCommandPanelViewModel : FormEditChildViewModel
    {
        /// <summary xml:lang="ja">
        /// コンストラクタ
        /// </summary>
        public DataEditorSubCommandPanelViewModel()
            : base()
        {
            // Only the base FormEditChildViewModel constructor runs. The sub command panel adds no
            // state or commands of its own, so any setup it needs goes after base().
            return;
        }
    }
}
