/*
 * Saves and loads a numeric text box. Save makes sure a TextBox model exists, lets the base class
 * write, then stores the number as text with a fixed-item data type. Load lets the base read
 * first, then parses that text back into Data and copies the five number-format settings from the
 * model.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class NumTextBoxViewModel
        : NumInputItemBaseViewModel
        , IStaticText
        , IData
    {
        /// <summary>
        /// 保存します。
        /// </summary>
        public override void Save()
        {
            if (this.Model == null)
            {
                // The model is created before base.Save runs, so the cast below finds a TextBox to
                // fill.
                this._model = new Domain.Model.TextBox();
            }
            base.Save();
            Domain.Model.TextBox textBox = this.Model as Domain.Model.TextBox;
            if (textBox == null) { return; }
            // An empty value is saved as null text; any other value uses decimal.ToString in the
            // current culture, so 1234.5 becomes "1234.5".
            textBox.Data.Data = this.Data.Value.HasValue ? this.Data.Value.ToString() : null;
            textBox.Data.DataType = BoxDataType.FixedItem;
        }

        /// <summary>
        /// 読み込みます。
        /// </summary>
        protected override void Load()
        {
            base.Load();
            Domain.Model.TextBox textBox = this.Model as Domain.Model.TextBox;
            if (textBox == null) { return; }
            // The control type is set only after the model is known to be a TextBox, and DataType
            // is then derived from it for display.
            this.LayoutControlType = LayoutControlType.NumTextBox;
            this.DataType = LayoutControlTypeHelper.ToDisplayString(this.LayoutControlType);

            decimal value;
            // Text that does not parse, including null, leaves Data.Value as it was. Both this
            // parse and the ToString in Save use the current culture.
            if(decimal.TryParse(textBox.Data.Data, out value))
            {
                this.Data.Value = value;
            }
            this.IsDisplayComma = textBox.Data.NumberDisplayComma;
            this.IsDisplayZero = textBox.Data.NumberDisplayZero;
            this.NumberPrefix = textBox.Data.NumberPrefix;
            this.NumberSuffix = textBox.Data.NumberSuffix;
            this.NumberNegate = textBox.Data.NumberNegate;
        }
    }
}
