/*
 * String detail text box for the form designer, which adds a bound text value and a prefix and
 * suffix to the shared text item. SetDisplayString renders the value wrapped in the prefix and
 * suffix, or an empty string when there is no value. Save creates a model when needed and records
 * the control type name, the string format type and both affixes in the model's data section. Load
 * parses the name back into LayoutControlType, rebuilds the DataType label and restores the
 * affixes.
 */
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// 詳細部文字列テキストボックスビューモデル
	/// </summary>
	public class DetailStringBindTextBoxViewModel :
		DetailInputFormItemViewModel,
		IBindingData,
		IStringFormat
	{
		#region [Static Fields]

		private static System.ComponentModel.PropertyChangedEventArgs _dataChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailStringBindTextBoxViewModel>(x => x.Data);
		private static System.ComponentModel.PropertyChangedEventArgs _stringPrefixChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailStringBindTextBoxViewModel>(x => x.StringPrefix);
		private static System.ComponentModel.PropertyChangedEventArgs _stringSuffixChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailStringBindTextBoxViewModel>(x => x.StringSuffix);

		#endregion

		#region [Fields]

		/// <summary>
		/// データ
		/// </summary>
		private ValueWrapper<string> _data = new ValueWrapper<string>();

		/// <summary>
		/// 先頭に付ける記号
		/// </summary>
		private string _stringPrefix;

		/// <summary>
		/// 末尾に付ける記号
		/// </summary>
		private string _stringSuffix;

		#endregion

		#region [Properties]

		/// <summary>
		/// データ
		/// </summary>
		public ValueWrapper<string> Data
		{
			get
			{
				return _data;
			}
			set
			{
				// Only assigning a different wrapper raises this notification. Changes to
				// Data.Value stay inside the wrapper.
				if (_data != value)
				{
					_data = value;

					NotifyPropertyChanged(_dataChangeArgs);
				}
			}
		}

		/// <summary>
		/// 先頭に付ける記号
		/// </summary>
		public string StringPrefix
		{
			get
			{
				return _stringPrefix;
			}
			set
			{
				// Strings compare by value, so assigning equal text raises no event.
				if (_stringPrefix != value)
				{
					_stringPrefix = value;
					NotifyPropertyChanged(_stringPrefixChangeArgs);
				}
			}
		}


		/// <summary>
		/// 末尾に付ける記号
		/// </summary>
		public string StringSuffix
		{
			get
			{
				return _stringSuffix;
			}
			set
			{
				if (_stringSuffix != value)
				{
					_stringSuffix = value;
					NotifyPropertyChanged(_stringSuffixChangeArgs);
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
			base.Initialize(controlType);

			// Text aligns left and is centred vertically, unlike the numeric box, which aligns
			// right.
			HorizontalAlignment = HorizontalAlignment.Left;
			VerticalAlignment = VerticalAlignment.Center;
			Data.Value = null;
			// Affixes start as empty strings rather than null.
			StringPrefix = string.Empty;
			StringSuffix = string.Empty;
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save()
		{
			// A missing model is replaced by a new ItemBox, because the base save writes nothing
			// when Model is null.
			if (Model == null)
				_model = new ItemBox();

			base.Save();

			ITextBox model = Model as ItemBox;
			if (model == null)
				return;
			// The control type is stored by enum name so Load can parse it back. FormatType String
			// marks the box as a text item.
			model.Data.Data = LayoutControlType.ToString();
			model.Data.FormatType = BoxFormatType.String;
			model.Data.DataType = BoxDataType.DataItem;
			model.Data.StringPrefix = StringPrefix;
			model.Data.StringSuffix = StringSuffix;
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
			// Parses the saved name back into the control type and rebuilds the DataType label
			// from it.
			LayoutControlType = Domain.Helpers.EnumHelper.Parse<LayoutControlType>(model.Data.Data);
			DataType = LayoutControlType.ToDisplayString();
			StringPrefix = model.Data.StringPrefix;
			StringSuffix = model.Data.StringSuffix;
		}

		/// <summary>
		/// データ変更
		/// </summary>
		protected virtual void OnDataChanged()
		{
			SetDisplayString();
		}

		/// <summary>
		/// 先頭に付ける記号変更
		/// </summary>
		protected virtual void OnStringPrefixChanged()
		{
			SetDisplayString();
		}

		/// <summary>
		/// 末尾に付ける記号変更
		/// </summary>
		protected virtual void OnStringSuffixChanged()
		{
			SetDisplayString();
		}

		private void SetDisplayString()
		{
			// Null and empty values both produce empty display text, so the affixes are never
			// shown on their own.
			if (string.IsNullOrEmpty(Data.Value))
			{
				DisplayString = string.Empty;
				return;
			}

			// For example, prefix "(", value "abc" and suffix ")" produce "(abc)". A null affix
			// adds nothing in string interpolation.
			DisplayString = $"{StringPrefix}{Data.Value}{StringSuffix}";
		}

		#endregion
	}
}
