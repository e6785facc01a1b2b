/*
 * Keeps a numeric table cell in step with its input control, covering the value, comma display,
 * zero display, prefix, suffix and negative-sign format. When InputControl changes,
 * OnInputControlChanged reads those six values from it into this cell while IsLoading is set, so
 * the cell updates and notifies but writes nothing back. Outside loading, each property setter
 * first calls its Changing hook, which forwards the new value to InputControl when that control
 * implements INumFormat. Only then does the setter store the value and raise PropertyChanged with
 * an event args object cached per type. The effect is two-way: loading carries values from the
 * input control to the cell, and edits carry them back.
 */
using System;
using System.ComponentModel;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 数値のテーブルセルのビューモデル。
    /// </summary>
    public class NumTableCellViewModel
        : TableCellViewModel, IStaticText, IData, INumFormat
    {
        #region フィールド

        /// <summary>
        /// 表示データ。
        /// </summary>
        private ValueWrapper<System.Nullable<decimal>> _data = new ValueWrapper<decimal?>();

        /// <summary>
        /// 数値の書式指定（カンマ）。
        /// </summary>
        private bool _isDisplayComma;

        /// <summary>
        /// 数値の書式指定（ゼロ表示）。
        /// </summary>
        private bool _isDisplayZero;

        /// <summary>
        /// 数値の書式指定（前付文字）。
        /// </summary>
        private NumberPrefix _numberPrefix;

        /// <summary>
        /// 数値の書式指定（後付文字）。
        /// </summary>
        private NumberSuffix _numberSuffix;

        /// <summary>
        /// 数値の書式指定（マイナス符号）。
        /// </summary>
        private NegateFormat _numberNegate;

        #endregion

        #region プロパティ

        /// <summary>
        /// 表示データ。
        /// </summary>
        public ValueWrapper<decimal?> Data
        {
            // Returns the stored wrapper itself, so callers that change Data.Value change this
            // cell's wrapper directly.
            get
            {
                return this._data;
            }
            set
            {
                // A wrapper equal to the current one under != does nothing, so assigning the same
                // wrapper again neither writes to the input control nor notifies. Assigning
                // Data.Value also changes the wrapper's contents without passing through this
                // setter.
                if (this._data != value)
                {
                    // Runs before the field is stored, so the input control gets newValue while
                    // this cell still holds the old wrapper.
                    this.OnDataChanging(this._data, value);
                    this._data = value;
                    // Notification comes last, so handlers read the new wrapper through the
                    // getter.
                    this.NotifyPropertyChanged(_dataFormChangeArgs);
                }
            }
        }

        /// <summary>
        /// 数値の書式指定（カンマ）。
        /// </summary>
        public bool IsDisplayComma
        {
            get
            {
                return this._isDisplayComma;
            }
            set
            {
                // Follows the same steps as Data: compare, forward through the hook, store, then
                // notify. Setting true when it is already true has no effect.
                if (this._isDisplayComma != value)
                {
                    this.OnIsDisplayCommaChanging(this._isDisplayComma, value);
                    this._isDisplayComma = value;
                    this.NotifyPropertyChanged(_isDisplayCommaChangeArgs);
                }
            }
        }

        /// <summary>
        /// 数値の書式指定（ゼロ表示）。
        /// </summary>
        public bool IsDisplayZero
        {
            get
            {
                return this._isDisplayZero;
            }
            set
            {
                if (this._isDisplayZero != value)
                {
                    // The hook forwards the flag to the input control before this cell changes,
                    // except while loading.
                    this.OnIsDisplayZeroChanging(this._isDisplayZero, value);
                    this._isDisplayZero = value;
                    this.NotifyPropertyChanged(_isDisplayZeroChangeArgs);
                }
            }
        }

        /// <summary>
        /// 数値の書式指定（前付文字）。
        /// </summary>
        public NumberPrefix NumberPrefix
        {
            get
            {
                return this._numberPrefix;
            }
            set
            {
                if (this._numberPrefix != value)
                {
                    // NumberPrefix values are compared with !=, so only a different value reaches
                    // the hook and the notification.
                    this.OnNumberPrefixChanging(this._numberPrefix, value);
                    this._numberPrefix = value;
                    this.NotifyPropertyChanged(_numberPrefixChangeArgs);
                }
            }
        }

        /// <summary>
        /// 数値の書式指定（後付文字）。
        /// </summary>
        public NumberSuffix NumberSuffix
        {
            get
            {
                return this._numberSuffix;
            }
            set
            {
                if (this._numberSuffix != value)
                {
                    // Same order as the other setters, so handlers never see the suffix before the
                    // input control has it.
                    this.OnNumberSuffixChanging(this._numberSuffix, value);
                    this._numberSuffix = value;
                    this.NotifyPropertyChanged(_numberSuffixChangeArgs);
                }
            }
        }

        /// <summary>
        /// 数値の書式指定（マイナス符号）。
        /// </summary>
        public NegateFormat NumberNegate
        {
            get
            {
                return this._numberNegate;
            }
            set
            {
                if (this._numberNegate != value)
                {
                    // The last of the six mirrored settings, and the last one copied in
                    // OnInputControlChanged.
                    this.OnNumberNegateChanging(this._numberNegate, value);
                    this._numberNegate = value;
                    this.NotifyPropertyChanged(_numberNegateChangeArgs);
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 入力コントロールの変更時。
        /// </summary>
        protected override void OnInputControlChanged()
        {
            // The base class deals with the new input control first, and the copy below then reads
            // whatever InputControl holds afterwards.
            base.OnInputControlChanged();

            INumFormat model = this.InputControl as INumFormat;
            // An input control that does not implement INumFormat, or a null one, leaves the
            // cell's current values as they are.
            if (model == null) { return; }

            // With IsLoading set, every Changing hook returns at once, so the copies below do not
            // write the input control's own values back into it. Each assignment that changes a
            // value still raises PropertyChanged.
            this.IsLoading = true;
            this.Data = model.Data;
            this.IsDisplayComma = model.IsDisplayComma;
            this.IsDisplayZero = model.IsDisplayZero;
            this.NumberPrefix = model.NumberPrefix;
            this.NumberSuffix = model.NumberSuffix;
            this.NumberNegate = model.NumberNegate;
            // Cleared after the last copy, so later edits made on the cell are forwarded again.
            this.IsLoading = false;
        }

        /// <summary>
        /// 表示データの変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnDataChanging(ValueWrapper<decimal?> oldValue, ValueWrapper<decimal?> newValue)
        {
            // While loading, the value came from the input control itself, so forwarding it would
            // write it straight back.
            if (this.IsLoading) { return; }

            INumFormat model = this.InputControl as INumFormat;
            // With no INumFormat input control, the change stays in this cell only.
            if (model == null) { return; }
            // Only newValue is used; oldValue is not read here.
            model.Data = newValue;
        }

        /// <summary>
        /// 書式指定（カンマ）の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnIsDisplayCommaChanging(bool oldValue, bool newValue)
        {
            // The guard is the same as in OnDataChanging; it is checked before the input control
            // is looked up.
            if (this.IsLoading) { return; }

            INumFormat model = this.InputControl as INumFormat;
            if (model == null) { return; }
            // The input control is updated first, and the setter stores the cell's own field right
            // after this hook returns.
            model.IsDisplayComma = newValue;
        }

        /// <summary>
        /// 書式指定（ゼロ表示）の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnIsDisplayZeroChanging(bool oldValue, bool newValue)
        {
            if (this.IsLoading) { return; }

            INumFormat model = this.InputControl as INumFormat;
            if (model == null) { return; }
            // Example: unticking zero display on the cell sets the input control's IsDisplayZero
            // to false before the cell's field becomes false.
            model.IsDisplayZero = newValue;
        }

        /// <summary>
        /// 書式指定（前付文字）の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnNumberPrefixChanging(NumberPrefix oldValue, NumberPrefix newValue)
        {
            if (this.IsLoading) { return; }

            INumFormat model = this.InputControl as INumFormat;
            if (model == null) { return; }
            // The prefix is passed through unchanged; no mapping or check is applied between the
            // cell and the input control.
            model.NumberPrefix = newValue;
        }

        /// <summary>
        /// 書式指定（後付文字）の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnNumberSuffixChanging(NumberSuffix oldValue, NumberSuffix newValue)
        {
            if (this.IsLoading) { return; }

            INumFormat model = this.InputControl as INumFormat;
            if (model == null) { return; }
            // As with the prefix, the suffix is copied to the input control as given.
            model.NumberSuffix = newValue;
        }

        /// <summary>
        /// 書式指定（マイナス符号）の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnNumberNegateChanging(NegateFormat oldValue, NegateFormat newValue)
        {
            if (this.IsLoading) { return; }

            INumFormat model = this.InputControl as INumFormat;
            if (model == null) { return; }
            // Forwards the negative-number format; like every hook here, it is skipped while
            // loading and when InputControl is not INumFormat.
            model.NumberNegate = newValue;
        }

        /// <summary>
        /// 表示データのプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _dataFormChangeArgs 
            = ObservableHelper.CreateArgs<NumTableCellViewModel>(x => x.Data);

        /// <summary>
        /// カンマ表示のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _isDisplayCommaChangeArgs 
            = ObservableHelper.CreateArgs<NumTableCellViewModel>(x => x.IsDisplayComma);

        /// <summary>
        /// ゼロ表示のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _isDisplayZeroChangeArgs 
            = ObservableHelper.CreateArgs<NumTableCellViewModel>(x => x.IsDisplayZero);

        /// <summary>
        /// 前付文字のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _numberPrefixChangeArgs 
            = ObservableHelper.CreateArgs<NumTableCellViewModel>(x => x.NumberPrefix);

        /// <summary>
        /// 後付文字のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _numberSuffixChangeArgs 
            = ObservableHelper.CreateArgs<NumTableCellViewModel>(x => x.NumberSuffix);

        /// <summary>
        /// マイナス符号のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _numberNegateChangeArgs 
            = ObservableHelper.CreateArgs<NumTableCellViewModel>(x => x.NumberNegate);
        #endregion
    }
}
