/*
 * Keeps a table cell's numeric value and format settings in step with the cell's input control. On
 * a real change, each property setter first calls its Changing hook, and then stores the value and
 * raises PropertyChanged. The hook copies the new value onto InputControl when that control
 * implements INumFormat. The reverse direction runs in OnInputControlChanged, which reads all six
 * values from the new control while IsLoading is set, so the hooks skip writing them straight
 * back.
 */
using System.ComponentModel;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;


namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// 数値バインド表セル ViewModel。
	/// </summary>
	public class NumBindTableCellViewModel : TableCellViewModel, IBindingData, IData, INumFormat
	{

		#region フィールド

		/// <summary>
		/// Built once per type and reused, each setter passing its own instance.
		/// </summary>
		private static PropertyChangedEventArgs _dataFormChangeArgs = ObservableHelper.CreateArgs<NumBindTableCellViewModel>(x => x.Data);
		private static PropertyChangedEventArgs _isDisplayCommaChangeArgs = ObservableHelper.CreateArgs<NumBindTableCellViewModel>(x => x.IsDisplayComma);
		private static PropertyChangedEventArgs _isDisplayZeroChangeArgs = ObservableHelper.CreateArgs<NumBindTableCellViewModel>(x => x.IsDisplayZero);
		private static PropertyChangedEventArgs _numberPrefixChangeArgs = ObservableHelper.CreateArgs<NumBindTableCellViewModel>(x => x.NumberPrefix);
		private static PropertyChangedEventArgs _numberSuffixChangeArgs = ObservableHelper.CreateArgs<NumBindTableCellViewModel>(x => x.NumberSuffix);
		private static PropertyChangedEventArgs _numberNegateChangeArgs = ObservableHelper.CreateArgs<NumBindTableCellViewModel>(x => x.NumberNegate);

		#endregion


		#region フィールド

		/// <summary>
		/// Starts as an empty wrapper, so Data is not null before an input control supplies one.
		/// </summary>
		private ValueWrapper<decimal?> _data = new ValueWrapper<decimal?>();
		private bool _isDisplayComma;
		private bool _isDisplayZero;
		private NumberPrefix _numberPrefix;
		private NumberSuffix _numberSuffix;
		private NegateFormat _numberNegate;

		#endregion


		#region プロパティ

		/// <summary>
		/// データを取得/設定する。
		/// </summary>
		public ValueWrapper<decimal?> Data
		{
			get
			{
				return _data;
			}
			set
			{
				// Compares wrapper references, so changing the value inside the same wrapper does
				// not pass through here or reach the input control.
				if (_data != value)
				{
					// The hook runs before the field changes, so the input control is updated
					// before listeners of this cell are notified.
					OnDataChanging(_data, value);

					_data = value;
					NotifyPropertyChanged(_dataFormChangeArgs);
				}
			}
		}

		/// <summary>
		/// 位取りを表示するかを取得/設定する。
		/// </summary>
		public bool IsDisplayComma
		{
			get
			{
				return _isDisplayComma;
			}
			set
			{
				if (_isDisplayComma != value)
				{
					OnIsDisplayCommaChanging(_isDisplayComma, value);

					_isDisplayComma = value;
					NotifyPropertyChanged(_isDisplayCommaChangeArgs);
				}
			}
		}

		/// <summary>
		/// 0を表示するかを取得/設定する。
		/// </summary>
		public bool IsDisplayZero
		{
			get
			{
				return _isDisplayZero;
			}
			set
			{
				if (_isDisplayZero != value)
				{
					OnIsDisplayZeroChanging(_isDisplayZero, value);

					_isDisplayZero = value;
					NotifyPropertyChanged(_isDisplayZeroChangeArgs);
				}
			}
		}

		/// <summary>
		/// 標示単位を取得/設定する。
		/// </summary>
		public NumberPrefix NumberPrefix
		{
			get
			{
				return _numberPrefix;
			}
			set
			{
				if (_numberPrefix != value)
				{
					OnNumberPrefixChanging(_numberPrefix, value);

					_numberPrefix = value;
					NotifyPropertyChanged(_numberPrefixChangeArgs);
				}
			}
		}

		/// <summary>
		/// 標示記号を取得/設定する。
		/// </summary>
		public NumberSuffix NumberSuffix
		{
			get
			{
				return _numberSuffix;
			}
			set
			{
				if (_numberSuffix != value)
				{
					OnNumberSuffixChanging(_numberSuffix, value);

					_numberSuffix = value;
					NotifyPropertyChanged(_numberSuffixChangeArgs);
				}
			}
		}

		/// <summary>
		/// 負表記を取得/設定する。
		/// </summary>
		public NegateFormat NumberNegate
		{
			get
			{
				return _numberNegate;
			}
			set
			{
				if (_numberNegate != value)
				{
					OnNumberNegateChanging(_numberNegate, value);

					_numberNegate = value;
					NotifyPropertyChanged(_numberNegateChangeArgs);
				}
			}
		}

		#endregion


		#region メソッド

		/// <summary>
		/// 入力コントロールが変更された後の処理を実行する。
		/// </summary>
		protected override void OnInputControlChanged()
		{
			base.OnInputControlChanged();

			// When the control does not implement INumFormat, the cell keeps its current values.
			var input = InputControl as INumFormat;
			if (input == null)
			{
				return;
			}

			// The flag must be raised before the assignments and lowered after them. Without it,
			// each assignment would push the value it just read back onto the same control.
			IsLoading = true;

			// Each setter notifies only on a real difference, so a control with matching settings
			// raises no PropertyChanged here.
			Data = input.Data;
			IsDisplayComma = input.IsDisplayComma;
			IsDisplayZero = input.IsDisplayZero;
			NumberPrefix = input.NumberPrefix;
			NumberSuffix = input.NumberSuffix;
			NumberNegate = input.NumberNegate;

			IsLoading = false;
		}

		/// <summary>
		/// データが変更されるときの処理を実行する。
		/// </summary>
		/// <param name="oldValue">古いデータ。</param>
		/// <param name="newValue">新しいデータ。</param>
		protected virtual void OnDataChanging(ValueWrapper<decimal?> oldValue, ValueWrapper<decimal?> newValue)
		{
			// During OnInputControlChanged the value came from the control itself, so nothing is
			// written back.
			if (IsLoading)
			{
				return;
			}

			// Only newValue is used. When InputControl is null or not INumFormat, the change stays
			// in this cell alone.
			var input = InputControl as INumFormat;
			if (input != null)
			{
				input.Data = newValue;
			}
		}

		/// <summary>
		/// 位取り表示値が変更されるときの処理を実行する。
		/// </summary>
		/// <param name="oldValue">古い位取り表示値。</param>
		/// <param name="newValue">新しい位取り表示値。</param>
		protected virtual void OnIsDisplayCommaChanging(bool oldValue, bool newValue)
		{
			// Same pattern as OnDataChanging: skipped while loading, otherwise forwarded to an
			// INumFormat input control.
			if (IsLoading)
			{
				return;
			}

			var input = InputControl as INumFormat;
			if (input != null)
			{
				input.IsDisplayComma = newValue;
			}
		}

		/// <summary>
		/// 0表示値が変更されるときの処理を実行する。
		/// </summary>
		/// <param name="oldValue">古い0表示値。</param>
		/// <param name="newValue">新しい0表示値。</param>
		protected virtual void OnIsDisplayZeroChanging(bool oldValue, bool newValue)
		{
			// Skipped while loading, so a value read from the control is not echoed back.
			if (IsLoading)
			{
				return;
			}

			var input = InputControl as INumFormat;
			if (input != null)
			{
				input.IsDisplayZero = newValue;
			}
		}

		/// <summary>
		/// 標示単位値が変更されるときの処理を実行する。
		/// </summary>
		/// <param name="oldValue">古い標示単位値。</param>
		/// <param name="newValue">新しい標示単位値。</param>
		protected virtual void OnNumberPrefixChanging(NumberPrefix oldValue, NumberPrefix newValue)
		{
			// Forwards the prefix only outside loading and only to an INumFormat control.
			if (IsLoading)
			{
				return;
			}

			var input = InputControl as INumFormat;
			if (input != null)
			{
				input.NumberPrefix = newValue;
			}
		}

		/// <summary>
		/// 標示記号値が変更されるときの処理を実行する。
		/// </summary>
		/// <param name="oldValue">古い標示記号値。</param>
		/// <param name="newValue">新しい標示記号値。</param>
		protected virtual void OnNumberSuffixChanging(NumberSuffix oldValue, NumberSuffix newValue)
		{
			// Forwards the suffix only outside loading and only to an INumFormat control.
			if (IsLoading)
			{
				return;
			}

			var input = InputControl as INumFormat;
			if (input != null)
			{
				input.NumberSuffix = newValue;
			}
		}

		/// <summary>
		/// 負数形式値が変更されるときの処理を実行する。
		/// </summary>
		/// <param name="oldValue">古い負数形式値。</param>
		/// <param name="newValue">新しい負数形式値。</param>
		protected virtual void OnNumberNegateChanging(NegateFormat oldValue, NegateFormat newValue)
		{
			// Forwards the negative format only outside loading and only to an INumFormat control.
			if (IsLoading)
			{
				return;
			}

			var input = InputControl as INumFormat;
			if (input != null)
			{
				input.NumberNegate = newValue;
			}
		}

		#endregion
	}

}
