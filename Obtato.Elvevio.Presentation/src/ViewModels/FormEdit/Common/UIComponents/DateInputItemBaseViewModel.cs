/*
 * Base view model for date input items on a form: it holds a date wrapper and a format string,
 * turns them into DisplayString and saves the format into a TextBox model. DisplayString is
 * recomputed when Data is replaced, when the wrapped value changes through the ValueChanged
 * subscription, and when FormatString changes. The text is empty when there is no value, no
 * Founder, or when the item's print switch on ParentContent is off; otherwise FormatHelper formats
 * the date with Founder.Era and FormatString. OnDisplayStringChanged asks a parent
 * LeftAlignPanelViewModel to refresh its own text.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using System;
using System.ComponentModel;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テキストボックスのViewModelクラス
    /// </summary>
    public class DateInputItemBaseViewModel : InputFormItemViewModel, IDateFormat
    {
        /// <summary>
        /// 入力データ
        /// </summary>
        public ValueWrapper<DateTime?> Data
        {
            get { return _data; }
            set
            {
                // Replacing the wrapper raises the change notification, hooks the new wrapper's
                // ValueChanged, then recomputes the text from the new wrapper's value.
                if (_data != value)
                {
                    _data = value;
                    NotifyPropertyChanged(_dataChangeArgs);

                    // Without this subscription, later edits through Data.Value on the new wrapper
                    // would not update DisplayString.
                    _data.ValueChanged += DataValueChanged;
                    UpdateDisplayString();
                }
            }
        }

        /// <summary>
        /// 表示形式
        /// </summary>
        public string FormatString
        {
            get { return _formatString; }
            set
            {
                if (_formatString != value)
                {
                    _formatString = value;
                    // Setting the format refreshes DisplayString through
                    // OnFormatStringChanged, as a data change does.
                    NotifyPropertyChanged(_formatStringChangeArgs);
                    OnFormatStringChanged();
                }
            }
        }
        #region "公開メソッド"
        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="controlType">アイテムのコントロール種別</param>
        public override void Initialize(LayoutControlType controlType)
        {
            base.Initialize(controlType);

            // Date items default to left-aligned, vertically centred text.
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Center;

            // The value is cleared on the existing wrapper rather than by replacing it; if the
            // format is already "yyyy/MM/dd" the FormatString setter does nothing.
            this.Data.Value = null;
            this.FormatString = "yyyy/MM/dd";
        }

        /// <summary>
        /// 保存する。
        /// </summary>
        public override void Save()
        {
            // Unlike the derived Save methods, this one creates no model; with none assigned,
            // nothing is saved.
            if (Model == null)
            {
                return;
            }

            base.Save();

            TextBox textBox = Model as TextBox;
            if (textBox == null)
            {
                return;
            }

            // Only a TextBox model receives the date format type and format string; any other
            // model keeps what base.Save wrote.
            textBox.Data.FormatType = BoxFormatType.Date;
            textBox.Data.FormatString = FormatString;          
        }
        #endregion

        #region "非公開メソッド"
        /// <summary>
        /// 読み込む。
        /// </summary>
        protected override void Load()
        {
            base.Load();
        }

        /// <summary>
        /// 表示文字列変更時
        /// </summary>
        protected override void OnDisplayStringChanged()
        {
            // A parent of any other type is not notified.
            var leftAlignPanelViewModel = this.Parent as LeftAlignPanelViewModel;
            if (leftAlignPanelViewModel != null)
            {
                leftAlignPanelViewModel.UpdateDisplayString();
            }
        }

        /// <summary>
        /// データ変更時
        /// </summary>
        protected virtual void OnDataChanged()
        {
            UpdateDisplayString();
        }

        /// <summary>
        /// 表示形式変更時
        /// </summary>
        protected virtual void OnFormatStringChanged()
        {
            UpdateDisplayString();
        }

        /// <summary>
        /// 表示文字列を更新する。
        /// </summary>
        public void UpdateDisplayString()
        {
            // The null and Founder checks come before IsInvisible, so an unsupported control type
            // throws only when a value and a Founder are both present.
            if (this.Data == null || this.Data.Value == null || Founder == null)
            {
                this.DisplayString = string.Empty;
                return;
            }

            if (IsInvisible())
            {
                this.DisplayString = string.Empty;
                return;
            }

            // The text depends on Founder.Era as well as FormatString, so a later change of era
            // shows only once UpdateDisplayString runs again.
            this.DisplayString = FormatHelper.DateFormatToDisplayString(this.Data.Value.Value, Founder.Era, this.FormatString);
        }

        /// <summary>
        /// 印刷抑止か？
        /// </summary>
        private bool IsInvisible()
        {
            // A fixed date box has no print switch and is never hidden. Only these control types
            // are supported; any other type throws NotSupportedException when a value is present.
            switch (LayoutControlType)
            {
                case LayoutControlType.DateTextBox: return false;
                // Each print-controlled type reads its own visibility flag on ParentContent; a
                // false flag hides the text.
                case LayoutControlType.DeliveryDueDate: return !ParentContent.IsDeliveryDueDateVisible;
                case LayoutControlType.FormDate: return !ParentContent.IsFormDateVisible;
                case LayoutControlType.CutoffDate: return !ParentContent.IsCutoffDateVisible;
                case LayoutControlType.IssueDate: return !ParentContent.IsIssueDateVisible;
                case LayoutControlType.DetailFormDate: return !ParentContent.IsDetailFormDateVisible;
                default: throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Handler for the wrapper's ValueChanged event, attached in the constructor and again
        /// whenever Data is replaced.
        /// </summary>
        private void DataValueChanged(object sender, ValueChangedEventArgs<DateTime?> e)
        {
            UpdateDisplayString();
        }
        #endregion

        #region "フィールド"
        /// <summary>
        /// 入力データを表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _dataChangeArgs = ObservableHelper.CreateArgs<DateInputItemBaseViewModel>(x => x.Data);
        /// <summary>
        /// 入力データ
        /// </summary>
        private ValueWrapper<DateTime?> _data = new ValueWrapper<DateTime?>();

        /// <summary>
        /// Format変更を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _formatStringChangeArgs = ObservableHelper.CreateArgs<DateInputItemBaseViewModel>(x => x.FormatString);
        /// <summary>
        /// 表示形式
        /// </summary>
        private string _formatString;
        #endregion
        #region "生成・破棄"
        /// <summary>
        /// テキストボックスのViewModelクラスを生成する。
        /// </summary>
        public DateInputItemBaseViewModel() { _data.ValueChanged += DataValueChanged; }
        #endregion
    }
}
