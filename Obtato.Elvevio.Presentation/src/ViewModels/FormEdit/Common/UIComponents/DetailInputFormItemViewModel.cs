/*
 * Holds the shared state of a form-designer detail input item: flags for hiding the item when it
 * is empty, a data-type label, display text, and text style (font, size, bold, italic, underline,
 * alignment, colour and font theme). Each property setter stores a value only when it differs from
 * the field. It then raises PropertyChanged with arguments cached in static fields, so bindings
 * refresh without allocating new arguments. Initialize gives a new item its default style. Load
 * copies the style and empty-hiding settings from the underlying model into the properties, and
 * Save writes the same fields back, so the two methods must stay in step. Derived classes react to
 * display-text changes by overriding OnDisplayStringChanged.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Xml.Serialization;

using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Logic;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// 帳票設計詳細入力欄項目ビューモデル
	/// </summary>
	public abstract class DetailInputFormItemViewModel :
		LayoutControlViewModel,
		ITextStyle,
		IInputtable,
		IData
	{
		#region [Static Fields]

		/// <summary>
		/// Each argument is built once per type from a property expression and reused by the
		/// matching setter. Because the lambda refers to the property itself, renaming the property
		/// keeps the event name correct.
		/// </summary>
		private static PropertyChangedEventArgs _isUseHideIfGensenEmptyChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsUseHideIfGensenEmpty);
		private static PropertyChangedEventArgs _hideIfGensenEmptyChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.HideIfGensenEmpty);
		private static PropertyChangedEventArgs _isInContainerChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsInContainer);
		private static PropertyChangedEventArgs _dataTypeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.DataType);
		private static PropertyChangedEventArgs _displayStringChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.DisplayString);
		private static PropertyChangedEventArgs _isUseTextStyleChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsUseTextStyle);
		private static PropertyChangedEventArgs _fontFamilyChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.FontFamily);
		private static PropertyChangedEventArgs _fontSizeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.FontSize);
		private static PropertyChangedEventArgs _isBoldChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsBold);
		private static PropertyChangedEventArgs _isItalicChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsItalic);
		private static PropertyChangedEventArgs _isUnderlineChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsUnderline);
		private static PropertyChangedEventArgs _horizontalAlignmentChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.HorizontalAlignment);
		private static PropertyChangedEventArgs _verticalAlignmentChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.VerticalAlignment);
		private static PropertyChangedEventArgs _foregroundChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.Foreground);
		private static PropertyChangedEventArgs _isUseFontThemeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DetailInputFormItemViewModel>(x => x.IsUseFontTheme);

		#endregion

		#region [Fields]

		private bool _isUseHideIfGensenEmpty;
		private bool _hideIfGensenEmpty;

		/// <summary>
		/// Starts true. [XmlIgnore] keeps it out of XML serialization, so an item created by
		/// deserialization holds this initial value until something sets it.
		/// </summary>
		private bool _isInContainer = true;
		private string _dataType;
		private string _displayString;
		/// <summary>
		/// Starts true, while the other flags start false.
		/// </summary>
		private bool _isUseTextStyle = true;
		private FontFamily _fontFamily;
		private double _fontSize;
		private bool _isBold;
		private bool _isItalic;
		private bool _isUnderline;
		private HorizontalAlignment _horizontalAlignment;
		private VerticalAlignment _verticalAlignment;
		private Brush _foreground;
		private bool _isUseFontTheme;

		#endregion

		#region [Properties]

		/// <summary>
		/// フォーマット情報未発生時非表示を使用する
		/// </summary>
		public bool IsUseHideIfGensenEmpty
		{
			get
			{
				return _isUseHideIfGensenEmpty;
			}
			set
			{
				// Writing a value equal to the current one raises no PropertyChanged. The same
				// pattern is used by every setter below.
				if (_isUseHideIfGensenEmpty != value)
				{
					_isUseHideIfGensenEmpty = value;
					NotifyPropertyChanged(_isUseHideIfGensenEmptyChangeArgs);
				}
			}
		}

		/// <summary>
		/// フォーマット情報未発生時は非表示
		/// </summary>
		public bool HideIfGensenEmpty
		{
			get
			{
				return _hideIfGensenEmpty;
			}
			set
			{
				if (_hideIfGensenEmpty != value)
				{
					_hideIfGensenEmpty = value;
					NotifyPropertyChanged(_hideIfGensenEmptyChangeArgs);
				}
			}
		}

		/// <summary>
		/// 折り返したコントロールの最後に配置するか
		/// </summary>
		[XmlIgnore]
		public bool IsInContainer
		{
			get
			{
				return _isInContainer;
			}
			set
			{
				if (_isInContainer != value)
				{
					_isInContainer = value;
					NotifyPropertyChanged(_isInContainerChangeArgs);
				}
			}
		}

		/// <summary>
		/// データ種別
		/// </summary>
		public string DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				// Strings compare by value here, so assigning equal text held in a different
				// instance raises no notification.
				if (_dataType != value)
				{
					_dataType = value;
					NotifyPropertyChanged(_dataTypeChangeArgs);
				}
			}
		}

		/// <summary>
		/// 表示名
		/// </summary>
		public string DisplayString
		{
			get
			{
				return _displayString;
			}
			set
			{
				if (_displayString != value)
				{
					// The new text is stored before the hook runs, so an override reads the
					// updated DisplayString.
					_displayString = value;
					// The hook runs before the notification, so a derived class can update its own
					// state before listeners hear of the change.
					OnDisplayStringChanged();
					NotifyPropertyChanged(_displayStringChangeArgs);
				}
			}
		}

		/// <summary>
		/// 表示スタイルを使用する
		/// </summary>
		public bool IsUseTextStyle
		{
			get
			{
				return _isUseTextStyle;
			}
			set
			{
				if (_isUseTextStyle != value)
				{
					_isUseTextStyle = value;
					NotifyPropertyChanged(_isUseTextStyleChangeArgs);
				}
			}
		}

		/// <summary>
		/// フォント
		/// </summary>
		public FontFamily FontFamily
		{
			get
			{
				return _fontFamily;
			}
			set
			{
				if (_fontFamily != value)
				{
					_fontFamily = value;
					NotifyPropertyChanged(_fontFamilyChangeArgs);
				}
			}
		}

		/// <summary>
		/// フォントサイズ
		/// </summary>
		public double FontSize
		{
			get
			{
				return _fontSize;
			}
			set
			{
				if (_fontSize != value)
				{
					_fontSize = value;
					NotifyPropertyChanged(_fontSizeChangeArgs);
				}
			}
		}

		/// <summary>
		/// 太字にする
		/// </summary>
		public bool IsBold
		{
			get
			{
				return _isBold;
			}
			set
			{
				if (_isBold != value)
				{
					_isBold = value;

					NotifyPropertyChanged(_isBoldChangeArgs);
				}
			}
		}

		/// <summary>
		/// 斜体にする
		/// </summary>
		public bool IsItalic
		{
			get
			{
				return _isItalic;
			}
			set
			{
				if (_isItalic != value)
				{
					_isItalic = value;
					NotifyPropertyChanged(_isItalicChangeArgs);
				}
			}
		}

		/// <summary>
		/// 下線を付ける
		/// </summary>
		public bool IsUnderline
		{
			get
			{
				return _isUnderline;
			}
			set
			{
				if (_isUnderline != value)
				{
					_isUnderline = value;
					NotifyPropertyChanged(_isUnderlineChangeArgs);
				}
			}
		}

		/// <summary>
		/// 横方向の配置
		/// </summary>
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return _horizontalAlignment;
			}
			set
			{
				if (_horizontalAlignment != value)
				{
					_horizontalAlignment = value;
					NotifyPropertyChanged(_horizontalAlignmentChangeArgs);
				}
			}
		}

		/// <summary>
		/// 縦方向の配置
		/// </summary>
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return _verticalAlignment;
			}
			set
			{
				if (_verticalAlignment != value)
				{
					_verticalAlignment = value;
					NotifyPropertyChanged(_verticalAlignmentChangeArgs);
				}
			}
		}

		/// <summary>
		/// 文字色
		/// </summary>
		public Brush Foreground
		{
			get
			{
				return _foreground;
			}
			set
			{
				if (_foreground != value)
				{
					_foreground = value;
					NotifyPropertyChanged(_foregroundChangeArgs);
				}
			}
		}

		/// <summary>
		/// フォントテーマを使用する
		/// </summary>
		public bool IsUseFontTheme
		{
			get
			{
				return _isUseFontTheme;
			}
			set
			{
				if (_isUseFontTheme != value)
				{
					_isUseFontTheme = value;
					NotifyPropertyChanged(_isUseFontThemeChangeArgs);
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
			// Base initialization runs first. Each assignment below goes through its setter, so
			// any value that differs from the current field raises PropertyChanged.
			base.Initialize(controlType);

			FontFamily = new FontFamily("MS Mincho");
			FontSize = 12.0;
			IsBold = false;
			IsItalic = false;
			IsUnderline = false;
			Foreground = Brushes.Black;

			// Only HideIfGensenEmpty is reset here. IsUseHideIfGensenEmpty keeps whatever its
			// field holds, which is false on a new instance.
			HideIfGensenEmpty = false;

			// The label shown as the data type is the display name of the current control type.
			DataType = LayoutControlType.ToDisplayString();
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save()
		{
			// Without a model there is nothing to write to, so even the base save is skipped.
			if (Model == null)
				return;

			base.Save();

			// The model is cast to ItemBox and used through ITextBox. Any other model type leaves
			// only the fields written by the base save.
			ITextBox model = Model as ItemBox;
			if (model == null)
				return;
			// The font is stored only by its family name (Source) and the brush is converted to
			// colour info. Load rebuilds a FontFamily from that name and a brush from that colour,
			// so these conversions have to stay inverse for a save-then-load round trip to keep
			// the look.
			model.FontName = FontFamily.Source;
			model.FontSize = FontSize;
			model.IsBold = IsBold;
			model.IsItalic = IsItalic;
			model.IsUnderline = IsUnderline;
			model.HorizontalAlignment = HorizontalAlignment;
			model.VerticalAlignment = VerticalAlignment;
			model.Color = Foreground.ToColorInfo();

			model.HideIfGensenEmpty = HideIfGensenEmpty;
			model.UseFontTheme = IsUseFontTheme;
		}

		/// <summary>
		/// 読込
		/// </summary>
		protected override void Load()
		{
			// Base load runs first, and the text style is applied afterwards. Each assignment goes
			// through a setter, so only values that differ from the current ones raise
			// PropertyChanged.
			base.Load();

			ITextBox model = Model as ItemBox;
			if (model == null)
				return;
			// Creates a new FontFamily from the saved name rather than reusing an instance,
			// mirroring Save, which keeps only the name.
			FontFamily = new FontFamily(model.FontName);
			FontSize = model.FontSize;
			IsBold = model.IsBold;
			IsItalic = model.IsItalic;
			IsUnderline = model.IsUnderline;
			HorizontalAlignment = model.HorizontalAlignment;
			VerticalAlignment = model.VerticalAlignment;
			Foreground = model.Color.ToBrush();

			HideIfGensenEmpty = model.HideIfGensenEmpty;
			IsUseFontTheme = model.UseFontTheme;
		}

		/// <summary>
		/// 表示名変更
		/// </summary>
		protected virtual void OnDisplayStringChanged()
		{
		}

		#endregion
	}
}
