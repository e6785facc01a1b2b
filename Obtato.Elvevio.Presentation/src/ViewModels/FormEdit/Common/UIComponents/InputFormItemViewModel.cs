/*
 * Holds the editable state of an input box on a form canvas and moves it to and from a text-box
 * domain model. Every property setter stores a value only when it differs from the current one,
 * then raises PropertyChanged with a cached event argument, so bindings see one notification per
 * real change. Initialize fills defaults for a newly added item. Load copies an ITextBox model
 * into the properties, and Save writes them back. Both Load and Save skip their own work when the
 * model is not an ITextBox. The IsInContainer setter flips the IsUse* flags as a group.
 */
using System;
using System.Windows.Media;

using HorizontalAlignment = Obtato.Elvevio.Domain.Model.HorizontalAlignment;
using VerticalAlignment = Obtato.Elvevio.Domain.Model.VerticalAlignment;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// Derived items can react to DisplayString and IsInContainer changes through the two virtual
    /// hooks near the end. Each override of Initialize, Save and Load here calls the base version
    /// first, and derived overrides can follow the same order.
    /// </summary>
    public abstract class InputFormItemViewModel : FormItemViewModel, IInputtable, IData, IBackground, IBoxBorder, ILineStyle, ITextStyle
    {
        #region フィールド。
        private string _dataType;
        private bool _hideIfGensenEmpty;
        private bool _isInContainer;
        /// <summary>
        /// Each change-args object is built once per class from a property expression and shared by
        /// all instances, so no notification allocates new event args.
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs _dataTypeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.DataType);
        private static System.ComponentModel.PropertyChangedEventArgs _isUseHideIfGensenEmptyChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseHideIfGensenEmpty);
        private static System.ComponentModel.PropertyChangedEventArgs _hideIfGensenEmptyChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.HideIfGensenEmpty);
        private static System.ComponentModel.PropertyChangedEventArgs _isInContainerChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsInContainer);
        #endregion // フィールド。

        #region プロパティ。
        public string DataType
        {
            get => _dataType;
            set
            {
                if (_dataType != value)
                {
                    _dataType = value;
                    NotifyPropertyChanged(_dataTypeChangeArgs);
                }
            }
        }

        /// <summary>
        /// This starts true, like IsUseBackground, IsUseLine and IsUseTextStyle. _isInContainer
        /// starts false, so a fresh instance already matches what the else branch of
        /// OnIsInContainerChanged would set.
        /// </summary>
        private bool _isUseHideIfGensenEmpty = true;
        public bool IsUseHideIfGensenEmpty
        {
            get => _isUseHideIfGensenEmpty;
            set
            {
                if (_isUseHideIfGensenEmpty != value)
                {
                    _isUseHideIfGensenEmpty = value;
                    NotifyPropertyChanged(_isUseHideIfGensenEmptyChangeArgs);
                }
            }
        }

        /// <summary>
        /// Unlike IsUseHideIfGensenEmpty, this value is written to the model by Save and read back
        /// by Load.
        /// </summary>
        public bool HideIfGensenEmpty
        {
            get => _hideIfGensenEmpty;
            set
            {
                if (_hideIfGensenEmpty != value)
                {
                    _hideIfGensenEmpty = value;
                    NotifyPropertyChanged(_hideIfGensenEmptyChangeArgs);
                }
            }
        }

        public bool IsInContainer
        {
            get => _isInContainer;
            set
            {
                if (_isInContainer != value)
                {
                    _isInContainer = value;
                    // The hook runs before this property's own notification. As a result, each
                    // flag it changes, with its own notification, is settled by the time listeners
                    // hear about IsInContainer.
                    OnIsInContainerChanged();
                    NotifyPropertyChanged(_isInContainerChangeArgs);
                }
            }
        }
        #endregion // プロパティ。

        #region コンストラクタ。
        protected InputFormItemViewModel()
            : base()
        {
        }
        #endregion // コンストラクタ。

        #region メソッド。
        /// <summary>
        /// DisplayString is neither saved nor loaded. Initialize resets it to an empty string.
        /// </summary>
        private static System.ComponentModel.PropertyChangedEventArgs _displayStringChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.DisplayString);
        private string _displayString;
        public string DisplayString
        {
            get => _displayString;
            set
            {
                if (_displayString != value)
                {
                    _displayString = value;
                    // The derived hook runs after the new value is stored, so the hook can read
                    // DisplayString, and before bindings are told.
                    OnDisplayStringChanged();
                    NotifyPropertyChanged(_displayStringChangeArgs);
                }
            }
        }

        #region 見た目。
        private static System.ComponentModel.PropertyChangedEventArgs _backgroundChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.Background);
        private Brush _background;    // 背景。
        public Brush Background
        {
            get => _background;
            set
            {
                // Brushes are compared by reference, not by color. Assigning a new SolidColorBrush
                // of the same color still notifies, while assigning Brushes.Transparent again when
                // it is already set does not.
                if (!object.ReferenceEquals(_background, value))
                {
                    _background = value;
                    NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _boxBorderChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.BoxBorder);
        /// <summary>
        /// Only replacing the whole BoxBorder object passes through this setter. Changing one of
        /// its inner line args does not raise a BoxBorder notification here.
        /// </summary>
        private BoxBorderArgsViewModel _boxBorder;  // 罫線引数。
        public BoxBorderArgsViewModel BoxBorder
        {
            get => _boxBorder;
            set
            {
                if (!object.ReferenceEquals(_boxBorder, value))
                {
                    _boxBorder = value;
                    NotifyPropertyChanged(_boxBorderChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _fontFamilyChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.FontFamily);
        private FontFamily _fontFamily; // フォント名。
        public FontFamily FontFamily
        {
            get => _fontFamily;
            set
            {
                if (!object.ReferenceEquals(_fontFamily, value))
                {
                    _fontFamily = value;
                    NotifyPropertyChanged(_fontFamilyChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _fontSizeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.FontSize);
        private double _fontSize;   // フォントサイズ。
        public double FontSize
        {
            get => _fontSize;
            set
            {
                // With a plain != comparison, assigning NaN notifies every time, because NaN never
                // equals itself.
                if (_fontSize != value)
                {
                    _fontSize = value;
                    NotifyPropertyChanged(_fontSizeChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isBoldChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsBold);
        private bool _isBold;      // 太字。
        public bool IsBold
        {
            get => _isBold;
            set
            {
                if (_isBold != value)
                {
                    _isBold = value;
                    NotifyPropertyChanged(_isBoldChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isItalicChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsItalic);
        private bool _isItalic;      // 斜体。
        public bool IsItalic
        {
            get => _isItalic;
            set
            {
                if (_isItalic != value)
                {
                    _isItalic = value;
                    NotifyPropertyChanged(_isItalicChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isUnderlineChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUnderline);
        private bool _isUnderline;   // アンダーライン。
        public bool IsUnderline
        {
            get => _isUnderline;
            set
            {
                if (_isUnderline != value)
                {
                    _isUnderline = value;
                    NotifyPropertyChanged(_isUnderlineChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _horizontalAlignmentChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.HorizontalAlignment);
        private HorizontalAlignment _horizontalAlignment;
        public HorizontalAlignment HorizontalAlignment
        {
            get => _horizontalAlignment;
            set
            {
                if (_horizontalAlignment != value)
                {
                    _horizontalAlignment = value;
                    NotifyPropertyChanged(_horizontalAlignmentChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _verticalAlignmentChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.VerticalAlignment);
        private VerticalAlignment _verticalAlignment;  // 縦位置揃え。
        public VerticalAlignment VerticalAlignment
        {
            get => _verticalAlignment;
            set
            {
                if (_verticalAlignment != value)
                {
                    _verticalAlignment = value;
                    NotifyPropertyChanged(_verticalAlignmentChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _foregroundChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.Foreground);
        private Brush _foreground;
        public Brush Foreground
        {
            get => _foreground;
            set
            {
                if (!object.ReferenceEquals(_foreground, value))
                {
                    _foreground = value;
                    NotifyPropertyChanged(_foregroundChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseBackgroundTheme);
        private bool _isUseBackgroundTheme;
        public bool IsUseBackgroundTheme
        {
            get => _isUseBackgroundTheme;
            set
            {
                if (_isUseBackgroundTheme != value)
                {
                    _isUseBackgroundTheme = value;
                    NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isUseFontThemeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseFontTheme);
        private bool _isUseFontTheme;
        public bool IsUseFontTheme
        {
            get => _isUseFontTheme;
            set
            {
                if (_isUseFontTheme != value)
                {
                    _isUseFontTheme = value;
                    NotifyPropertyChanged(_isUseFontThemeChangeArgs);
                }
            }
        }

        #endregion // 見た目。

        #region 制御。
        private static System.ComponentModel.PropertyChangedEventArgs _isUseBackgroundChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseBackground);
        /// <summary>
        /// The IsUse* flags in this region default to true. OnIsInContainerChanged sets them all
        /// false inside a container and all true outside one. None of them is saved to the model.
        /// </summary>
        private bool _isUseBackground = true;
        public bool IsUseBackground
        {
            get => _isUseBackground;
            set
            {
                if (_isUseBackground != value)
                {
                    _isUseBackground = value;
                    NotifyPropertyChanged(_isUseBackgroundChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isUseLineChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseLine);
        private bool _isUseLine = true;
        public bool IsUseLine
        {
            get => _isUseLine;
            set
            {
                if (_isUseLine != value)
                {
                    _isUseLine = value;
                    NotifyPropertyChanged(_isUseLineChangeArgs);
                }
            }
        }

        private static System.ComponentModel.PropertyChangedEventArgs _isUseTextStyleChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseTextStyle);
        private bool _isUseTextStyle = true;
        public bool IsUseTextStyle
        {
            get => _isUseTextStyle;
            set
            {
                if (_isUseTextStyle != value)
                {
                    _isUseTextStyle = value;
                    NotifyPropertyChanged(_isUseTextStyleChangeArgs);
                }
            }
        }

        #endregion // 制御。

        #region 右側パネルバインディング。
        private static System.ComponentModel.PropertyChangedEventArgs _lineArgsChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.LineArgs);
        private LineArgsViewModel _lineArgs;    // 線引数。
        /// <summary>
        /// LineArgs is not persisted. Initialize and Load both replace it with a fresh thin black
        /// line from CreateLineArgs.
        /// </summary>
        public LineArgsViewModel LineArgs
        {
            get => _lineArgs;
            set
            {
                if (!object.ReferenceEquals(_lineArgs, value))
                {
                    _lineArgs = value;
                    NotifyPropertyChanged(_lineArgsChangeArgs);
                }
            }
        }
        #endregion // 右側パネルバインディング。
        #endregion // メソッド。

        #region ILayoutControlメソッド。
        /// <summary>
        /// Sets defaults for a newly added item. The base call runs first, and the steps below then
        /// overwrite or add item-level values.
        /// </summary>
        public override void Initialize(Arguments.LayoutControlType controlType)
        {
            base.Initialize(controlType);

            // 追加時はデフォルト値：透明。
            this.Background = System.Windows.Media.Brushes.Transparent;
            // Each call builds new LineArgs and BoxBorder instances, so no two items share line
            // objects.
            this.LineArgs = CreateLineArgs();
            this.BoxBorder = CreateBoxBorder();

            #region イニシャライザから移行
            // These font and color defaults are only applied here. Load takes the same properties
            // from the model instead.
            this.FontFamily = new FontFamily("MS Mincho");
            this.FontSize = 12.0;
            this.IsBold = false;
            this.IsItalic = false;
            this.IsUnderline = false;
            this.Foreground = System.Windows.Media.Brushes.Black;
            #endregion

            // This reads the LayoutControlType property rather than the controlType argument, so
            // it relies on the base initialization having already stored the type.
            this.DataType = Helpers.LayoutControlTypeHelper.ToDisplayString(this.LayoutControlType);

            this.DisplayString = string.Empty;

            // Text style is turned off only when the parent is a LeftAlignPanelViewModel. A null
            // Parent fails the is-test, so the flag stays true.
            this.IsUseTextStyle = !(this.Parent is LeftAlignPanelViewModel);
        }


        /// <summary>
        /// BoxBorder and FontFamily are read without null checks, so Initialize or Load must have
        /// set them before Save runs on an ITextBox model.
        /// </summary>
        public override void Save()
        {
            base.Save();

            // Models that are not ITextBox receive only what the base Save writes.
            if (!(base.Model is Domain.Model.ITextBox model))
            {
                return;
            }

            model.Height = this.Height;
            model.Width = this.Width;

            model.Background = Helpers.BrushHelper.ToColorInfo(this.Background);
            // The view model names corners as vertical-then-horizontal (TopLeft), while the model
            // uses horizontal-then-vertical (LeftTop). Each pair below maps the same corner, for
            // example TopLeftCornerLineArgs to LeftTopArcLine.
            model.LeftLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.LeftLineArgs);
            model.TopLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.TopLineArgs);
            model.RightLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.RightLineArgs);
            model.BottomLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.ButtomLineArgs);
            model.LeftTopArcLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.TopLeftCornerLineArgs);
            model.RightTopArcLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.TopRightCornerLineArgs);
            model.RightBottomArcLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.ButtomRightCornerLineArgs);
            model.LeftBottomArcLine = Helpers.LineArgsViewModelHelper.ToLine(this.BoxBorder.ButtomLeftCornerLineArgs);

            // Only the FontFamily's Source string is stored. Load rebuilds a new FontFamily from
            // that name.
            model.FontName = this.FontFamily.Source;
            model.FontSize = this.FontSize;
            model.IsBold = this.IsBold;
            model.IsItalic = this.IsItalic;
            model.IsUnderline = this.IsUnderline;
            model.HorizontalAlignment = this.HorizontalAlignment;
            model.VerticalAlignment = this.VerticalAlignment;
            model.Color = Helpers.BrushHelper.ToColorInfo(this.Foreground);
            model.HideIfGensenEmpty = this.HideIfGensenEmpty;
            model.UseBackgroundTheme = this.IsUseBackgroundTheme;
            model.UseFontTheme = this.IsUseFontTheme;
        }

        /// <summary>
        /// The Model setter calls this when a non-null model is assigned. Every assignment below
        /// raises its own notification and hooks, all before Model's notification.
        /// </summary>
        protected override void Load()
        {
            base.Load();

            if (!(base.Model is Domain.Model.ITextBox model))
            {
                return;
            }

            this.Height = model.Height;
            this.Width = model.Width;

            this.Background = Helpers.ColorInfoHelper.ToBrush(model.Background);
            // LineArgs is not taken from the model; it always returns to the default thin black
            // line.
            this.LineArgs = CreateLineArgs();

            // A new BoxBorder object is built and assigned before its sides are filled. The
            // BoxBorder notification therefore fires while the eight line args are still unset.
            this.BoxBorder = new BoxBorderArgsViewModel();
            this.BoxBorder.LeftLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.LeftLine);
            this.BoxBorder.TopLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.TopLine);
            this.BoxBorder.RightLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.RightLine);
            this.BoxBorder.ButtomLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.BottomLine);
            this.BoxBorder.TopLeftCornerLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.LeftTopArcLine);
            this.BoxBorder.TopRightCornerLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.RightTopArcLine);
            this.BoxBorder.ButtomRightCornerLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.RightBottomArcLine);
            this.BoxBorder.ButtomLeftCornerLineArgs = Helpers.LineHelper.ToLineArgsViewModel(model.LeftBottomArcLine);

            // This is the reverse of Save's FontFamily.Source, so a round trip keeps the font
            // name.
            this.FontFamily = new FontFamily(model.FontName);
            this.FontSize = model.FontSize;
            this.IsBold = model.IsBold;
            this.IsItalic = model.IsItalic;
            this.IsUnderline = model.IsUnderline;
            this.HorizontalAlignment = model.HorizontalAlignment;
            this.VerticalAlignment = model.VerticalAlignment;
            this.Foreground = Helpers.ColorInfoHelper.ToBrush(model.Color);
            this.HideIfGensenEmpty = model.HideIfGensenEmpty;
            this.IsUseFontTheme = model.UseFontTheme;
            this.IsUseBackgroundTheme = model.UseBackgroundTheme;
        }
        #endregion // ILayoutControlメソッド。

        #region 派生先呼出用。
        protected virtual void OnDisplayStringChanged()
        {
        }

        /// <summary>
        /// This toggles five flags together: all false inside a container and all true outside one.
        /// For example, setting IsInContainer to true on a fresh item turns off background, line,
        /// text style, layout and the hide-if-empty option in one step.
        /// </summary>
        protected virtual void OnIsInContainerChanged()
        {
            if (this.IsInContainer)
            {
                this.IsUseBackground = false;
                this.IsUseLine = false;
                this.IsUseTextStyle = false;
                this.IsUseLayout = false;
                this.IsUseHideIfGensenEmpty = false;
            }
            else
            {
                this.IsUseBackground = true;
                this.IsUseLine = true;
                this.IsUseTextStyle = true;
                this.IsUseLayout = true;
                this.IsUseHideIfGensenEmpty = true;
            }
        }
        #endregion // 派生先呼出用。

        #region Helpers static
        /// <summary>
        /// Builds the default border for a new item. All eight sides and corners are black with
        /// LineType.None, so nothing is drawn until a line type is chosen.
        /// </summary>
        private static BoxBorderArgsViewModel CreateBoxBorder()
        {
            var result = new BoxBorderArgsViewModel();

            // The lambda returns a new LineArgsViewModel on each call, so each side and corner
            // gets its own instance and editing one leaves the others unchanged.
            Func<LineArgsViewModel> createBorderLineArgs = () => new LineArgsViewModel
            {
                LineBrush = System.Windows.Media.Brushes.Black,
                LineType = Domain.Model.LineType.None,
            };

            result.LeftLineArgs = createBorderLineArgs();
            result.TopLineArgs = createBorderLineArgs();
            result.RightLineArgs = createBorderLineArgs();
            result.ButtomLineArgs = createBorderLineArgs();
            result.TopLeftCornerLineArgs = createBorderLineArgs();
            result.TopRightCornerLineArgs = createBorderLineArgs();
            result.ButtomRightCornerLineArgs = createBorderLineArgs();
            result.ButtomLeftCornerLineArgs = createBorderLineArgs();
            return result;
        }

        /// <summary>
        /// This is the default for the LineArgs panel binding: a black line of type Thin, unlike
        /// the border default of None.
        /// </summary>
        private static LineArgsViewModel CreateLineArgs()
        {
            return new LineArgsViewModel
            {
                LineBrush = System.Windows.Media.Brushes.Black,
                LineType = Domain.Model.LineType.Thin,
            };
        }
        #endregion // Helpers static
    }
}
