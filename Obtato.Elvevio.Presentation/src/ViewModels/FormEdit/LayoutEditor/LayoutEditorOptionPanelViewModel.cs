/*
 * Prepares the options panel for layout editing by taking the layout tab view model from the
 * shared Unity container, setting it up as a child and showing the panel's first tab.
 */
using System.ComponentModel;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// レイアウト編集のオプションパネルのViewModelです。
    /// </summary>
    public class LayoutEditorOptionPanelViewModel : OptionPanelViewModel
    {
        /// <summary>
        /// タブを初期化します。
        /// </summary>
        public override void InitializeTab()
        {
            // レイアウトタブのコンテンツを初期化します。
            var layoutEditor = UnitySingleton.Container.Resolve<LayoutEditorLayoutTabViewModel>();
            InitializeChild(layoutEditor);
            LayoutOptionTabs.Add(layoutEditor);
            // Shows index 0, which is the layout tab only if the tab list was empty before this
            // call.
            CurrentContent = LayoutOptionTabs[0];
        }
    }
}
