using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
    /// <summary>
    /// ClassName: DataEditorOptionPanelViewModel
    /// <summary xml:lang="ja">
    /// まとめ: データエディタのオプション領域ViewModelです。
    /// </summary>
    /// <Header xml:lang="ja">
    /// クラス名: DataEditorOptionPanelViewModel
    /// </Header>
    /// <Summary xml:lang="ja">
    /// まとめ: データエディタのオプション領域ViewModelです。
    /// </Summary>
    public class DataEditorOptionPanelViewModel : Common.OptionPanelViewModel
    {
        /// <summary>
        /// InitializeTab
        /// <summary xml:lang="ja">
        /// 概要: タブを初期化（生成）します。
        /// </summary>
        /// <Header xml:lang="ja">
        /// InitializeTab
        /// </Header>
        /// <Summary xml:lang="ja">
        /// 概要: タブを初期化（生成）します。
        /// </Summary>
        public override void InitializeTab()
        {
            // ■フォーマットタブ
            FormatTabViewModel formatTab = new();
            // The tab is initialised as a child before it is added, so the collection never holds
            // a tab that has not been set up.
            this.InitializeChild(formatTab);
            this.LayoutOptionTabs.Add(formatTab);

            // Index 0 is the format tab only if LayoutOptionTabs was empty on entry. A second call
            // appends another format tab but keeps the first one selected.
            this.CurrentContent = this.LayoutOptionTabs[0];
            return;
        }
    }
}
