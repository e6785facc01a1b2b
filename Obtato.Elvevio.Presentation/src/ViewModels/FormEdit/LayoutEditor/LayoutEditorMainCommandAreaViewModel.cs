using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// レイアウト編集のメインコマンド欄のViewモデルです。
    /// </summary>
    public class LayoutEditorMainCommandAreaViewModel
        : FormEditChildViewModel
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public LayoutEditorMainCommandAreaViewModel()
        {
        }
    }
}
