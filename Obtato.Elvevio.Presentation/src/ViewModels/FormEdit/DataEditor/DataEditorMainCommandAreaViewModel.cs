using Obtato.Elvevio.Presentation.ViewModels.FormEdit;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// ClassName: DataEditorMainCommandAreaViewModel
    /// <summary xml:lang="ja">
    /// まとめ: データエディタのメインコマンド領域のViewModelです。
    /// </summary>
    /// <Header xml:lang="ja">
    /// クラス名: DataEditorMainCommandAreaViewModel
    /// </Header>
    /// <Summary xml:lang="ja">
    /// まとめ: データエディタのメインコマンド領域のViewModelです。
    /// </Summary>
    public class DataEditorMainCommandAreaViewModel : FormEditChildViewModel
    {
        /// <summary xml:lang="ja">
        /// コンストラクタ
        /// </summary>
        public DataEditorMainCommandAreaViewModel()
            : base()
        {
            // Only the base FormEditChildViewModel constructor runs. The main command area adds no
            // state or commands of its own, so any setup it needs goes after base().
            return;
        }
    }
}
