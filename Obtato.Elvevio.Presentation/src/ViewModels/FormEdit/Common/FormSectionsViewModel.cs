/*
 * Tracks a section layout's section count and loads the controls for the page this instance
 * represents. Later pages use the rest-page definition when it is enabled; otherwise the first
 * page's definition is used. UpdateTables goes through the current Controls, picks out
 * TableViewModel entries, copies this page's index into each one, and asks it to refresh its
 * items.
 */
using System.ComponentModel;
using System.Linq;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Domain.Model.ILayout;
using IForm = Obtato.Elvevio.Domain.Model.IForm;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    public class FormSectionsViewModel : PageViewModel, IFormSection
    {
        /// <summary>
        /// Built once per type, so every change notification reuses the same args instead of
        /// rebuilding them from the expression.
        /// </summary>
        private static PropertyChangedEventArgs _sectionCountChangeArgs = ObservableHelper.CreateArgs<FormSectionsViewModel>(x => x.SectionCount);
        
        public FormSectionsViewModel()
        {
            LayoutType = LayoutType.Section;
        }

        private int _sectionCount;
        public int SectionCount
        {
            get { return _sectionCount; }
            set
            {
                // Notifying only on a real change keeps bindings quiet when a reload assigns the
                // same count again.
                if (_sectionCount != value)
                {
                    _sectionCount = value;
                    NotifyPropertyChanged(_sectionCountChangeArgs);
                }
            }
        }

        public override void LoadLayout(ILayout layout)
        {
            base.LoadLayout(layout);
            // Any other layout type still goes through the base load, but SectionCount and the
            // controls stay untouched.
            var sectionLayout = layout as SectionLayout;
            if (sectionLayout == null)
            {
                return;
            }
            // セクション数
            SectionCount = sectionLayout.SectionCount;
            
            // 最初のページ以降に「以降表示」の設定がある場合は以降表示にする
            if (PageIndex > 0 && sectionLayout.RestPage.IsEnable)
            {
                // Example: PageIndex 2 with RestPage enabled loads RestPage controls, while
                // PageIndex 0, or any index with RestPage disabled, loads FirstPage controls.
                LoadControls(sectionLayout.RestPage.Controls);
            }
            else
            {
                LoadControls(sectionLayout.FirstPage.Controls);
            }
        }

        public void UpdateTables()
        {
            // The as cast cannot yield null here, because the Where filter has already checked the
            // type.
            foreach (var item in Controls.Where(t => t is TableViewModel).Select(t => t as TableViewModel))
            {
                // The index is set before UpdateFormItems, so each table refreshes against the
                // page it sits on.
                item.PageIndex = PageIndex;
                item.UpdateFormItems();
            }
        }
    }
}
