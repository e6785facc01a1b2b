/*
 * A fixed-text item that saves its string into a TextBox model as a FixedItem, creating the model
 * on first save. On load it reads the text, prefix and suffix back from that model.
 */
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 文字列ラベルViewModel
    /// </summary>
    public class StringTextBoxViewModel : StringInputItemBaseViewModel, IStaticText, IData
    {
        public override void Save()
        {
            // モデルを新規作成してから既存クラスのSaveを呼び出す
            if (Model == null)
            {
                // Created before calling the base Save, which returns at once when Model is null
                // and so would otherwise skip the format fields.
                _model = new TextBox();
            }

            base.Save();
            var model = Model as TextBox;
            if (model == null)
            {
                return;
            }

            // The literal text is stored with the FixedItem data type, which Load reads back into
            // Data.Value.
            model.Data.Data = Data.Value;
            model.Data.DataType = BoxDataType.FixedItem;
        }

        protected override void Load()
        {
            base.Load();

            var model = Model as TextBox;
            if (model == null)
            {
                return;
            }

            // Set before the value, prefix and suffix are assigned, so the display refreshes they
            // trigger use the StringTextBox case, which is never hidden.
            LayoutControlType = LayoutControlType.StringTextBox;
            DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
            Data.Value = model.Data.Data;
            StringPrefix = model.Data.StringPrefix;
            StringSuffix = model.Data.StringSuffix;
        }
    }
}
