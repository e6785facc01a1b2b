/*
 * Saves and loads a date text box that is bound to a data item, storing the name of its layout
 * control type as the box content instead of a date. Save creates a TextBox model when none
 * exists, because the base Save returns early on a null model and would otherwise write nothing;
 * the base then stores the date format, and this class adds the content and data type. Load turns
 * the stored name back into LayoutControlType, its display label and the format string.
 */
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// バインドデータのテキストボックスのViewModelクラス
    /// </summary>
    public class DateBindTextBoxViewModel : DateInputItemBaseViewModel, IBindingData
    {
        #region "公開メソッド"
        /// <summary>
        /// 保存する。
        /// </summary>
        public override void Save()
        {
            if (Model == null)
            {
                _model = new TextBox();
            }

            base.Save();

            var textBox = Model as TextBox;
            if (textBox == null)
            {
                return;
            }

            // The enum name is stored, for example IssueDate is saved as "IssueDate", which Load
            // passes back to EnumHelper.Parse.
            textBox.Data.Data = this.LayoutControlType.ToString();
            textBox.Data.DataType = BoxDataType.DataItem;
        }
        #endregion

        #region "非公開メソッド"
        /// <summary>
        /// 読み込む。
        /// </summary>
        protected override void Load()
        {
            base.Load();

            var textBox = Model as TextBox;
            if (textBox == null)
            {
                return;
            }

            LayoutControlType = EnumHelper.Parse<LayoutControlType>(textBox.Data.Data);
            DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
            FormatString = textBox.Data.FormatString;
        }
        #endregion

        #region "生成・破棄"
        /// <summary>
        /// バインドデータのテキストボックスのViewModelクラスを生成する。
        /// </summary>
        public DateBindTextBoxViewModel() { }
        #endregion
    }
}
