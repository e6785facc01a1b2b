/*
 * Holds a table cell's bound date and display format and keeps them in step with the cell's input
 * control whenever that control implements IDateFormat. A change made on the cell is first pushed
 * to the control by the changing hooks, then the cell's own field is replaced and PropertyChanged
 * is raised. When a new input control is attached, the cell reads the control's Data and
 * FormatString with IsLoading set, so the hooks do not write those same values back into the
 * control. Setting a value that is equal under != does nothing: no hook runs and no notification
 * is raised.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using System;
using System.ComponentModel;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// バインドデータで張り付け単体テーブルセルのViewModelクラス
    /// </summary>
    public class DateBindTableCellViewModel : TableCellViewModel, IBindingData, IDateFormat
    {

		/// <summary>
		/// 入力データ
		/// </summary>
		public ValueWrapper<DateTime?> Data
		{
			get { return _data; }
			set
			{
				// The hook runs before _data is replaced, so it still receives the old wrapper as
				// oldValue and the control is updated before the cell announces its own change.
				if (_data != value)
				{
					OnDataChanging(_data,value);
					_data = value;
					NotifyPropertyChanged(_dataFormChangeArgs);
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
                    OnFormatStringChanging(_formatString, value);
                    _formatString = value;
                    NotifyPropertyChanged(_formatStringChangeArgs);
                }
            }
        }

        /// <summary>
        /// 入力項目変更時
        /// </summary>
        protected override void OnInputControlChanged()
        {
            base.OnInputControlChanged();

            // An input control that does not implement IDateFormat leaves the cell's Data and
            // FormatString as they were.
            var control = this.InputControl as IDateFormat;
            if (control != null)
            {
                // IsLoading makes OnDataChanging and OnFormatStringChanging return at once, so the
                // values just read from the control are not pushed back into it; the flag is
                // cleared only after both assignments.
                IsLoading = true;
                this.Data = control.Data;
                FormatString = control.FormatString;
                IsLoading = false;
            }
        }

		/// <summary>
		/// データ変更前の処理
		/// </summary>
		/// <param name="oldValue">変更前の値</param>
		/// <param name="newValue">変更後の値</param>
		protected virtual void OnDataChanging(ValueWrapper<DateTime?> oldValue, ValueWrapper<DateTime?> newValue)
		{
			// During loading the new value came from the control itself, so there is nothing to
			// forward.
			if (IsLoading)
			{
				return;
			}

			var control = this.InputControl as IDateFormat;
			if (control != null)
			{
				// The control is given newValue before the cell's own field changes.
				control.Data = newValue;
			}

		}

        /// <summary>
        /// 表示形式変更前の処理
        /// </summary>
        /// <param name="oldValue">変更前の値</param>
        /// <param name="newValue">変更後の値</param>
        protected virtual void OnFormatStringChanging(string oldValue, string newValue)
        {
            // Same loading guard as OnDataChanging, so a format read from the control is not
            // written back to it.
            if (IsLoading)
            {
                return;
            }

            var control = this.InputControl as IDateFormat;
            if (control != null)
            {
                control.FormatString = newValue;
            }
        }

		/// <summary>
		/// バインドデータを表示ステータスに関連付ける
		/// </summary>
		private static PropertyChangedEventArgs _dataFormChangeArgs = ObservableHelper.CreateArgs<DateBindTableCellViewModel>(x => x.Data);

		/// <summary>
		/// 入力データ
		/// </summary>
		private ValueWrapper<DateTime?> _data = new ValueWrapper<DateTime?>();

        /// <summary>
        /// Format変更を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _formatStringChangeArgs = ObservableHelper.CreateArgs<DateBindTableCellViewModel>(x => x.FormatString);
        /// <summary>
        /// 表示形式
        /// </summary>
        private string _formatString;

        #region "生成・破棄"
        /// <summary>
        /// バインドデータで張り付け単体テーブルセルのViewModelクラスを生成する。
        /// </summary>
        public DateBindTableCellViewModel() { }
		#endregion
    }
}
