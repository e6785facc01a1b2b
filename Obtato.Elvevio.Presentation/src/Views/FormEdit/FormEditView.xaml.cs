/*
 * Code-behind that only loads the XAML content; it adds no logic of its own.
 */
using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.Views.FormEdit
{
    /// <summary>
    /// 帳票編集タブ(FormEditViewModel)のビュー
    /// </summary>
    public partial class FormEditView : UserControl
    {
        public FormEditView()
        {
            InitializeComponent();
        }
    }
}
