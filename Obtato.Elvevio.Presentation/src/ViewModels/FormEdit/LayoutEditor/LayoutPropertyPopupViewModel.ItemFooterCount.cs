/*
 * Checks whether a requested footer row count fits every table among the parent content's child
 * controls, refusing any count that reaches a table's row count.
 */
using System.Linq;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {
        public bool CanChangeItemFooterCount(int count)
        {
            foreach (var table in this.ParentContent.GetChildControls().OfType<TableViewModel>())
            {
                // A table with 3 rows allows counts 0 to 2, so 3 returns false.
                if(count >= table.TableLayout.RowCount)
                {
                    return false;
                }
            }
            
            // Also reached when there are no tables, so any count passes.
            return true;
        }
    }
}
