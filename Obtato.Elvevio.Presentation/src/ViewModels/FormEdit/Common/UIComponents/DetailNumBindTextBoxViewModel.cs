/*
 * Numeric detail text box for the form designer, which adds a bound decimal value and
 * number-format options (comma grouping, zero display, prefix, suffix and negative style) to the
 * shared text item. Changing the comma, prefix, suffix or negative-style option raises its own
 * PropertyChanged and then recomputes DisplayString. The display text shows the formatted value
 * when there is one and the control type's display name when there is not. Save creates a model if
 * none exists and writes the control type name and the format options into its data section. Load
 * parses that name back into LayoutControlType and restores the options.
 */
using System.Windows.Controls;

using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// 詳細部数値テキストボックスビューモデル
	/// </summary>
	public class DetailNumBindTextBoxViewModel :
		DetailInputFormItemViewModel,
		IBindingData,
		INumFormat
	{
		#region [Static Fields]

		private static System.ComponentModel.PropertyChangedEventArgs _dataChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailNumBindTextBoxViewModel>(x => x.Data);
		private static System.ComponentModel.PropertyChangedEventArgs _isDisplayCommaChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailNumBindTextBoxViewModel>(x => x.IsDisplayComma);
		private static System.ComponentModel.PropertyChangedEventArgs _isDisplayZeroChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailNumBindTextBoxViewModel>(x => x.IsDisplayZero);
		private static System.ComponentModel.PropertyChangedEventArgs _numberPrefixChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailNumBindTextBoxViewModel>(x => x.NumberPrefix);
		private static System.ComponentModel.PropertyChangedEventArgs _numberSuffixChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailNumBindTextBoxViewModel>(x => x.NumberSuffix);
		private static System.ComponentModel.PropertyChangedEventArgs _numberNegateChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailNumBindTextBoxViewModel>(x => x.NumberNegate);

		#endregion

		#region [Fields]

		/// <summary>
		/// データ
		/// </summary>
		private ValueWrapper<decimal?> _data = new ValueWrapper<decimal?>();

		/// <summary>
		/// カンマ区切りで表示するか
		/// </summary>
		private bool _isDisplayComma;

		/// <summary>
		/// ゼロ値を表示するか
		/// </summary>
		private bool _isDisplayZero;

		/// <summary>
		/// 数値項目の出力方法（先頭に付ける記号）
		/// </summary>
		private NumberPrefix _numberPrefix;

		/// <summary>
		/// 数値項目の出力方法（末尾に付ける記号）
		/// </summary>
		private NumberSuffix _numberSuffix;

		/// <summary>
		/// 数値項目の出力方法（負数の表示形式）
		/// </summary>
		private NegateFormat _numberNegate;

		#endregion

		#region [Properties]

		/// <summary>
		/// データ
		/// </summary>
		public ValueWrapper<decimal?> Data
		{
			get
			{
				return _data;
			}
			set
			{
				// Only replacing the whole wrapper raises this notification. Writing Data.Value
				// changes the existing wrapper in place and does not pass through this setter.
				if (_data != value)
				{
					_data = value;

					NotifyPropertyChanged(_dataChangeArgs);
				}
			}
		}

		/// <summary>
		/// 数値項目の出力方法（カンマ区切りで表示する）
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
					_isDisplayComma = value;
					// Notification comes before the hook, so listeners see IsDisplayComma change
					// first and the resulting DisplayString change second.
					NotifyPropertyChanged(_isDisplayCommaChangeArgs);
					OnIsDisplayCommaChanged();
				}
			}
		}

		/// <summary>
		/// ゼロ値を表示する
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
					_isDisplayZero = value;
					NotifyPropertyChanged(_isDisplayZeroChangeArgs);
				}
			}
		}

		/// <summary>
		/// 数値項目の出力方法（先頭に付ける記号）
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
					_numberPrefix = value;
					NotifyPropertyChanged(_numberPrefixChangeArgs);
					OnNumberPrefixChanged();
				}
			}
		}

		/// <summary>
		/// 数値項目の出力方法（末尾に付ける記号）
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
					_numberSuffix = value;
					NotifyPropertyChanged(_numberSuffixChangeArgs);
					OnNumberSuffixChanged();
				}
			}
		}

		/// <summary>
		/// 数値項目の出力方法（負数の表示形式）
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
					_numberNegate = value;
					NotifyPropertyChanged(_numberNegateChangeArgs);
					OnNumberNegateChanged();
				}
			}
		}

		#endregion

		#region [Methods]

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="controlType">コントロールタイプ</param>
		public override void Initialize(LayoutControlType controlType)
		{
			// Base initialization sets the shared font and colour first. Numbers then align right
			// and are centred vertically.
			base.Initialize(controlType);

			HorizontalAlignment = HorizontalAlignment.Right;
			VerticalAlignment = VerticalAlignment.Center;
			// Clears the value inside the existing wrapper rather than assigning a new one, so the
			// Data setter is not involved.
			Data.Value = null;
			// The comma, prefix, suffix and negative-style setters recompute the display text
			// whenever their value changes. With Data.Value null, that text becomes the control
			// type's display name.
			IsDisplayComma = true;
			IsDisplayZero = false;
			NumberPrefix = NumberPrefix.None;
			NumberSuffix = NumberSuffix.None;
			NumberNegate = NegateFormat.Minus;
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save()
		{
			// A newly placed control may have no model yet, and the base save returns without
			// writing when Model is null. A new ItemBox is therefore assigned first so the values
			// below have a target.
			if (Model == null)
				_model = new ItemBox();

			base.Save();

			ITextBox model = Model as ItemBox;
			if (model == null)
				return;
			// The control type is stored by its enum name, and Load parses this same string back
			// with EnumHelper.Parse, so enum member names must match saved data.
			model.Data.Data = LayoutControlType.ToString();
			// FormatType Number together with DataType DataItem marks the box as a bound numeric
			// item.
			model.Data.FormatType = BoxFormatType.Number;
			model.Data.DataType = BoxDataType.DataItem;
			model.Data.NumberDisplayComma = IsDisplayComma;
			model.Data.NumberDisplayZero = IsDisplayZero;
			model.Data.NumberPrefix = NumberPrefix;
			model.Data.NumberSuffix = NumberSuffix;
			model.Data.NumberNegate = NumberNegate;
		}

		/// <summary>
		/// 読込
		/// </summary>
		protected override void Load()
		{
			base.Load();

			ITextBox model = Model as ItemBox;
			if (model == null)
				return;
			// The base load does not set the label, so after LayoutControlType is restored from
			// the saved name, DataType is rebuilt from it.
			LayoutControlType = EnumHelper.Parse<LayoutControlType>(model.Data.Data);
			DataType = LayoutControlType.ToDisplayString();
			IsDisplayComma = model.Data.NumberDisplayComma;
			IsDisplayZero = model.Data.NumberDisplayZero;
			NumberPrefix = model.Data.NumberPrefix;
			NumberSuffix = model.Data.NumberSuffix;
			NumberNegate = model.Data.NumberNegate;
		}

		/// <summary>
		/// データ変更
		/// </summary>
		protected virtual void OnDataChanged()
		{
			// Rebuilds DisplayString from the current value and format options.
			SetDisplayString();
		}

		/// <summary>
		/// カンマ表示変更
		/// </summary>
		protected virtual void OnIsDisplayCommaChanged()
		{
			SetDisplayString();
		}

		/// <summary>
		/// ゼロ値表示変更
		/// </summary>
		protected virtual void OnIsDisplayZeroChanged()
		{
			SetDisplayString();
		}

		/// <summary>
		/// 数値項目の出力方法（先頭に付ける記号）変更
		/// </summary>
		protected virtual void OnNumberPrefixChanged()
		{
			SetDisplayString();
		}

		/// <summary>
		/// 数値項目の出力方法（末尾に付ける記号）変更
		/// </summary>
		protected virtual void OnNumberSuffixChanged()
		{
			SetDisplayString();
		}

		/// <summary>
		/// 数値項目の出力方法（負数の表示形式）変更
		/// </summary>
		protected virtual void OnNumberNegateChanged()
		{
			SetDisplayString();
		}

		private void SetDisplayString()
		{
			// When a value is present, it is formatted with the current comma, prefix, suffix and
			// negative-style settings.
			if (Data.Value != null)
			{
				DisplayString = Data.Value.NumFormatToDisplayString(IsDisplayComma, NumberPrefix, NumberSuffix, NumberNegate, true);
				return;
			}

			// When there is no value, the control type's display name serves as placeholder text.
			// This is the same label DataType holds after Initialize or Load.
			DisplayString = LayoutControlType.ToDisplayString();
		}

		#endregion
	}
}
