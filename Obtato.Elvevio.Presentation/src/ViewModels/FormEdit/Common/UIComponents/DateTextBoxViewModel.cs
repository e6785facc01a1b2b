/*
 * Saves and loads a date text box whose content is a fixed date rather than a data binding. Save
 * creates a TextBox model when none exists, lets the base write the date format, then stores the
 * date as text in the standard "F" full date/time pattern of the current culture. Load always sets
 * the control type to DateTextBox and parses the stored text back with DateTime.TryParse before
 * reading the format.
 */
using Obtato.Elvevio.Domain.Model;
using System;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 静的のテキストボックスのViewModelクラス
    /// </summary>
    public class DateTextBoxViewModel : DateInputItemBaseViewModel, IStaticText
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

            // With no date, ?. yields null and no date text is stored.
            textBox.Data.Data = this.Data.Value?.ToString("F");
            // The date is saved as fixed text (BoxDataType.FixedItem), unlike bound boxes that save a
            // control type name.
            textBox.Data.DataType = BoxDataType.FixedItem;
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

            // The control type is not read from the model, because the stored content is the date
            // itself rather than a type name.
            LayoutControlType = LayoutControlType.DateTextBox;
            DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
            // If the text does not parse, for example when it is null, Data.Value keeps whatever
            // it held before.
            if (DateTime.TryParse(textBox.Data.Data, out var time))
            {
                this.Data.Value = time;                
            }
            FormatString = textBox.Data.FormatString;
        }
        #endregion

        #region "生成・破棄"
        /// <summary>
        /// 静的のテキストボックスのViewModelクラスを生成する。
        /// </summary>
        public DateTextBoxViewModel() { }
        #endregion
    }
}
