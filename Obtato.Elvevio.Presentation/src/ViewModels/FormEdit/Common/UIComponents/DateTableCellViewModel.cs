/*
 * Holds a static-text table cell's date and display format and mirrors them to the cell's input
 * control whenever that control implements IDateFormat. Edits on the cell reach the control
 * through the changing hooks before the cell stores the new value and raises PropertyChanged.
 * Attaching a new input control copies its Data and FormatString into the cell, with IsLoading set
 * so the hooks skip writing those same values back. Assigning a value that is equal under != runs
 * no hook and raises no notification.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using System;
using System.ComponentModel;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 静的テキスト単体テーブルセルのViewModelクラス
    /// </summary>
    public class DateTableCellViewModel : TableCellViewModel, IStaticText, IDateFormat
    {

		/// <summary>
		/// 入力データ
		/// </summary>
		public ValueWrapper<DateTime?> Data
		{
			get { return _data; }
			set
			{
				// OnDataChanging sees the old wrapper as oldValue because it runs before _data is
				// overwritten.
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

            // Controls that do not implement IDateFormat leave the cell's values unchanged.
            var control = this.InputControl as IDateFormat;
            if (control != null)
            {
                // While IsLoading is true both changing hooks return early, so the control is not
                // fed its own values; the flag is reset only after Data and FormatString are both
                // copied.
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
			// The value being set came from the control, so forwarding it would only repeat it.
			if (IsLoading)
			{
				return;
			}

			var control = this.InputControl as IDateFormat;
			if (control != null)
			{
				// The control takes newValue before the cell's field is replaced.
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
            // Same loading guard as OnDataChanging, applied to the format string.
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
		/// データを表示ステータスに関連付ける
		/// </summary>
		private static PropertyChangedEventArgs _dataFormChangeArgs = ObservableHelper.CreateArgs<DateTableCellViewModel>(x => x.Data);

		/// <summary>
		/// 入力データ
		/// </summary>
		private ValueWrapper<DateTime?> _data = new ValueWrapper<DateTime?>();

        /// <summary>
        /// Format変更を表示ステータスに関連付ける
        /// </summary>
        private static PropertyChangedEventArgs _formatStringChangeArgs = ObservableHelper.CreateArgs<DateTableCellViewModel>(x => x.FormatString);
        /// <summary>
        /// 表示形式
        /// </summary>
        private string _formatString;

        #region "生成・破棄"
        /// <summary>
        /// 静的テキスト単体テーブルセルのViewModelクラスを生成する。
        /// </summary>
        public DateTableCellViewModel() { }
		#endregion
    }
}
