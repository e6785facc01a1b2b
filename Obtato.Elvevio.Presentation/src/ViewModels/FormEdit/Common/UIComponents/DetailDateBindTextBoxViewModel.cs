/*
 * View model for a bound date box in a detail section, stored in an ItemBox model. It holds a date
 * wrapper and a format string, and here DisplayString is recomputed when the Data or FormatString
 * property itself is set, using FormatHelper with Founder.Era. Save creates an ItemBox when no
 * model exists, lets the base save, then writes the control type name, the format string and the
 * date format type. Load reads the control type and format back; the date value itself is not
 * stored in the model.
 */
using Obtato.Elvevio.Domain.Model;
using System;
using System.ComponentModel;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// バインドデータのテキストボックスのViewModelクラス
    /// </summary>
    public class DetailDateBindTextBoxViewModel : DetailInputFormItemViewModel, IBindingData, IDateFormat
    {
        /// <summary>
        /// 入力データ
        /// </summary>
        public ValueWrapper<DateTime?> Data
        {
            get { return _data; }
            set
            {
                // A new wrapper raises the change notification and then recomputes DisplayString
                // from that wrapper's current value.
                if (_data != value)
                {
                    _data = value;
                    NotifyPropertyChanged(_dataChangeArgs);
                    OnDataChanged();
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

            // Detail date boxes default to left-aligned, vertically centred text.
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Center;

            // Setting Value on the existing wrapper does not pass through the Data setter, so the
            // display is refreshed by the FormatString assignment below, and only when that
            // assignment actually changes the format.
            this.Data.Value = null;
            this.FormatString = "yyyy/MM/dd";
        }

        /// <summary>
        /// 保存する。
        /// </summary>
        public override void Save()
        {
            // A missing model is replaced with a new ItemBox before base.Save runs, unlike
            // DateInputItemBaseViewModel.Save, which returns without a model.
            if (Model == null)
            {
                _model = new ItemBox();
            }

            base.Save();

            var itemBox = Model as ItemBox;
            if (itemBox == null)
            {
                return;
            }

            // The enum name is stored, for example LayoutControlType.DetailFormDate becomes
            // "DetailFormDate", the text Load passes back to EnumHelper.Parse.
            itemBox.Data.Data = this.LayoutControlType.ToString();
            itemBox.Data.FormatString = FormatString;
            itemBox.Data.FormatType = BoxFormatType.Date;
            // BoxDataType.DataItem marks the box as bound, so its content is treated as a field
            // reference, not literal text.
            itemBox.Data.DataType = BoxDataType.DataItem;

        }
        #endregion

        #region "非公開メソッド"
        /// <summary>
        /// 読み込む。
        /// </summary>
        protected override void Load()
        {
            base.Load();

            var itemBox = Model as ItemBox;
            if (itemBox == null)
            {
                return;
            }

            // Only the bound control type and the format are read; the box stores which field it
            // shows, not a date.
            LayoutControlType = EnumHelper.Parse<LayoutControlType>(itemBox.Data.Data);
            DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
            FormatString = itemBox.Data.FormatString;

        }
        /// <summary>
        /// データ変更時
        /// </summary>
        protected virtual void OnDataChanged()
        {
            SetDisplayString();
        }

        /// <summary>
        /// 表示形式変更時
        /// </summary>
        protected virtual void OnFormatStringChanged()
        {
            SetDisplayString();
        }

        /// <summary>
        /// 表示文字列を設定する
        /// </summary>
        private void SetDisplayString()
        {
            // A null value gives an empty string; there is no Founder check or print-switch check
            // here, unlike the base date item.
            if (this.Data.Value == null)
            {
                this.DisplayString = string.Empty;
                return;
            }

            // The formatted text uses Founder.Era together with FormatString.
            this.DisplayString = FormatHelper.DateFormatToDisplayString(this.Data.Value.Value, Founder.Era, this.FormatString);
        }

        #endregion

        #region "フィールド"
        /// <summary>
        /// データを表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _dataChangeArgs = ObservableHelper.CreateArgs<DetailDateBindTextBoxViewModel>(x => x.Data);

        /// <summary>
        /// 入力データ
        /// </summary>
        private ValueWrapper<DateTime?> _data = new ValueWrapper<DateTime?>();

        /// <summary>
        /// Format変更を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _formatStringChangeArgs = ObservableHelper.CreateArgs<DetailDateBindTextBoxViewModel>(x => x.FormatString);
        /// <summary>
        /// 表示形式
        /// </summary>
        private string _formatString;
        #endregion
        #region "生成・破棄"
        /// <summary>
        /// バインドデータのテキストボックスのViewModelクラスを生成する。
        /// </summary>
        public DetailDateBindTextBoxViewModel() { }
        #endregion
    }
}
