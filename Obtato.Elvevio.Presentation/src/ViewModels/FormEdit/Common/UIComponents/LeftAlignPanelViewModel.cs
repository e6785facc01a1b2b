/*
 * Edit-time view model for a panel that holds form controls in a row, with its own background, box
 * border, line, font and alignment settings as notifying properties. Initialize sets defaults for
 * a new panel. Load copies a stored LeftAlignPanel model into these properties and builds a child
 * view model for each stored control. Save writes the properties back and rebuilds the model's
 * child list from each child's own Save. Any change to Controls recomputes WidthInEditMode and
 * DisplayString, and the drop, remove and move commands bracket their change with the parent
 * page's record commands so it can be undone as one step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using ICommand = System.Windows.Input.ICommand;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 左寄せパネルの ViewModel を表します。
    /// </summary>
    public class LeftAlignPanelViewModel : FormItemViewModel, IBackground, IBoxBorder, ILineStyle, ITextStyle, IData
    {
        #region フィールド

        /// <summary>
        /// Each notifying property has one cached args instance, built once from a property
        /// expression. Its setter passes that instance to NotifyPropertyChanged, so no new args
        /// object is allocated on each change.
        /// </summary>
        private static PropertyChangedEventArgs
            _dataTypeChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.DataType);

        private static PropertyChangedEventArgs
            _displayStringChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.DisplayString);

        private static PropertyChangedEventArgs
            _backgroundChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.Background);

        private static PropertyChangedEventArgs
            _boxBorderChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.BoxBorder);

        private static PropertyChangedEventArgs
            _fontFamilyChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.FontFamily);

        private static PropertyChangedEventArgs
            _fontSizeChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.FontSize);

        private static PropertyChangedEventArgs
            _isBoldChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsBold);

        private static PropertyChangedEventArgs
            _isItalicChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsItalic);

        private static PropertyChangedEventArgs
            _isUnderlineChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsUnderline);

        private static PropertyChangedEventArgs
            _horizontalAlignmentChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.HorizontalAlignment);

        private static PropertyChangedEventArgs
            _verticalAlignmentChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.VerticalAlignment);

        private static PropertyChangedEventArgs
            _foregroundChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.Foreground);

        private static PropertyChangedEventArgs
            _isUseBackgroundThemeChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsUseBackgroundTheme);

        private static PropertyChangedEventArgs
            _isUseFontThemeChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsUseFontTheme);

        private static PropertyChangedEventArgs
            _isUseBackgroundChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsUseBackground);

        private static PropertyChangedEventArgs
            _isUseLineChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsUseLine);

        private static PropertyChangedEventArgs
            _lineArgsChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.LineArgs);

        private static PropertyChangedEventArgs
            _isUseTextStyleChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.IsUseTextStyle);

        private static PropertyChangedEventArgs
            _widthInEditModeChangeArgs =
                ObservableHelper.CreateArgs<LeftAlignPanelViewModel>(x => x.WidthInEditMode);

        private static PropertyChangedEventArgs
            _isUseHideIfGensenEmptyChangeArgs =
                ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.IsUseHideIfGensenEmpty);

        private static PropertyChangedEventArgs
            _hideIfGensenEmptyChangeArgs =
                ObservableHelper.CreateArgs<InputFormItemViewModel>(x => x.HideIfGensenEmpty);

        /// <summary>
        /// The list is created once and the field is readonly, so the CollectionChanged handler
        /// attached in the constructor stays on the same instance for the object's whole life.
        /// </summary>
        private readonly ObservableCollection<LayoutControlViewModel>
            _controls = new ObservableCollection<LayoutControlViewModel>();

        /// <summary>
        /// Backing fields for the notifying properties. Each setter compares the new value with its
        /// field and raises PropertyChanged only when they differ.
        /// </summary>
        private string _dataType;
        private string _displayString;
        private Brush _background;
        private BoxBorderArgsViewModel _boxBorder;
        private FontFamily _fontFamily;
        private double _fontSize;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;
        private HorizontalAlignment _horizontalAlignment;
        private VerticalAlignment _verticalAlignment;
        private Brush _foreground;
        private bool _isUseBackgroundTheme;
        private bool _isUseFontTheme;
        private LineArgsViewModel _lineArgs;
        private double _widthInEditMode;

        /// <summary>
        /// These three flags start true while the other bool fields start false. Neither Load nor
        /// Save touches them, so they keep these values unless a caller sets them.
        /// </summary>
        private bool _isUseBackground = true;
        private bool _isUseLine = true;
        private bool _isUseTextStyle = true;

        /// <summary>
        /// The command getters fill these on first access and return the same instance afterwards.
        /// </summary>
        private ICommand _toolDroppedCommand;
        private ICommand _removeCommand;
        private ICommand _moveToLeftCommand;
        private ICommand _moveToRightCommand;
        private ICommand _deleteCommand;

        /// <summary>
        /// Starts true and is never read from or written to the model. HideIfGensenEmpty, below it,
        /// starts false and does round-trip through Save and Load.
        /// </summary>
        private bool _isUseHideIfGensenEmpty = true;
        private bool _hideIfGensenEmpty;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="LeftAlignPanelViewModel"/> クラスの新しいインスタンスを生成します。
        /// </summary>
        public LeftAlignPanelViewModel()
        {
            // 子要素の追加・削除があったらイベントを発行
            Controls.CollectionChanged += (s, e) => { this.RecalcWidthInEditMode(); this.UpdateDisplayString(); };
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// データタイプを取得または設定します。
        /// </summary>
        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                // String inequality compares by value, so assigning equal text raises no
                // notification.
                if (this._dataType != value)
                {
                    this._dataType = value;
                    this.NotifyPropertyChanged(_dataTypeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 表示文字列を取得または設定します。
        /// </summary>
        public string DisplayString
        {
            get
            {
                return _displayString;
            }
            set
            {
                // UpdateDisplayString assigns here on every collection change; this check keeps
                // bindings quiet when the joined text comes out the same.
                if (this._displayString != value)
                {
                    this._displayString = value;
                    this.NotifyPropertyChanged(_displayStringChangeArgs);
                }
            }
        }

        /// <summary>
        /// 子要素のフォーム コントロール一覧を取得します。
        /// </summary>
        [Hierarchy(StatusType = TargetType.Advance, IsListOrder = true)]
        public ObservableCollection<LayoutControlViewModel> Controls
        {
            // Getter only: callers change the list's contents but can never swap the list for
            // another one, which would detach the constructor's handler.
            get
            {
                return this._controls;
            }
        }

        /// <summary>
        /// 背景を取得または設定します。
        /// </summary>
        public Brush Background
        {
            get
            {
                return this._background;
            }
            set
            {
                if (this._background != value)
                {
                    this._background = value;
                    this.NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }

        /// <summary>
        /// 罫線引数一覧を取得または設定します。
        /// </summary>
        public BoxBorderArgsViewModel BoxBorder
        {
            get
            {
                return this._boxBorder;
            }
            set
            {
                if (this._boxBorder != value)
                {
                    this._boxBorder = value;
                    this.NotifyPropertyChanged(_boxBorderChangeArgs);
                }
            }
        }

        /// <summary>
        /// フォントを取得または設定します。
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this._fontFamily;
            }
            set
            {
                if (this._fontFamily != value)
                {
                    this._fontFamily = value;
                    this.NotifyPropertyChanged(_fontFamilyChangeArgs);
                }
            }
        }

        /// <summary>
        /// フォント サイズを取得または設定します。
        /// </summary>
        public double FontSize
        {
            get
            {
                return this._fontSize;
            }
            set
            {
                // Exact double comparison: any differing value, however small the difference,
                // counts as a change and notifies.
                if (this._fontSize != value)
                {
                    this._fontSize = value;
                    this.NotifyPropertyChanged(_fontSizeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 太字が有効かどうかを取得または設定します。
        /// </summary>
        public bool IsBold
        {
            get
            {
                return this._isBold;
            }
            set
            {
                if (this._isBold != value)
                {
                    this._isBold = value;
                    this.NotifyPropertyChanged(_isBoldChangeArgs);
                }
            }
        }

        /// <summary>
        /// 斜体が有効かどうかを取得または設定します。
        /// </summary>
        public bool IsItalic
        {
            get
            {
                return this._isItalic;
            }
            set
            {
                if (this._isItalic != value)
                {
                    this._isItalic = value;
                    this.NotifyPropertyChanged(_isItalicChangeArgs);
                }
            }
        }

        /// <summary>
        /// 下線が有効かどうかを取得または設定します。
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                return this._isUnderline;
            }
            set
            {
                if (this._isUnderline != value)
                {
                    this._isUnderline = value;
                    this.NotifyPropertyChanged(_isUnderlineChangeArgs);
                }
            }
        }

        /// <summary>
        /// 水平方向の配置を取得または設定します。
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this._horizontalAlignment;
            }
            set
            {
                if (this._horizontalAlignment != value)
                {
                    this._horizontalAlignment = value;
                    this.NotifyPropertyChanged(_horizontalAlignmentChangeArgs);
                }
            }
        }

        /// <summary>
        /// 垂直方向の配置を取得または設定します。
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this._verticalAlignment;
            }
            set
            {
                if (this._verticalAlignment != value)
                {
                    this._verticalAlignment = value;
                    this.NotifyPropertyChanged(_verticalAlignmentChangeArgs);
                }
            }
        }

        /// <summary>
        /// 前景色を取得または設定します。
        /// </summary>
        public Brush Foreground
        {
            get
            {
                return this._foreground;
            }
            set
            {
                if (this._foreground != value)
                {
                    this._foreground = value;
                    this.NotifyPropertyChanged(_foregroundChangeArgs);
                }
            }
        }

        /// <summary>
        /// 背景色にテーマ色を使用するかどうかを取得または設定します。
        /// </summary>
        public bool IsUseBackgroundTheme
        {
            get
            {
                return this._isUseBackgroundTheme;
            }
            set
            {
                if (this._isUseBackgroundTheme != value)
                {
                    this._isUseBackgroundTheme = value;
                    NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
                }
            }
        }

        /// <summary>
        /// フォントの色にテーマ色を使用するかどうかを取得または設定します。
        /// </summary>
        public bool IsUseFontTheme
        {
            get
            {
                return this._isUseFontTheme;
            }
            set
            {
                if (this._isUseFontTheme != value)
                {
                    this._isUseFontTheme = value;
                    NotifyPropertyChanged(_isUseFontThemeChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページのインデックスを取得します。
        /// </summary>
        public int PageIndex
        {
            get
            {
                // Computed on each read. It is 0 when the parent is null or is not a
                // PageViewModel, so a panel not placed directly on a page reports the first page.
                // No change notification is raised for it.
                PageViewModel parent = this.Parent as PageViewModel;
                if (parent == null)
                {
                    return 0;
                }
                return parent.PageIndex;
            }
        }

        /// <summary>
        /// 背景を使用するかどうかを取得または設定します。
        /// </summary>
        public bool IsUseBackground
        {
            get
            {
                return this._isUseBackground;
            }
            set
            {
                if (this._isUseBackground != value)
                {
                    this._isUseBackground = value;
                    this.NotifyPropertyChanged(_isUseBackgroundChangeArgs);
                }
            }
        }

        /// <summary>
        /// 線を使用するかどうかを取得または設定します。
        /// </summary>
        public bool IsUseLine
        {
            get
            {
                return this._isUseLine;
            }
            set
            {
                if (this._isUseLine != value)
                {
                    this._isUseLine = value;
                    this.NotifyPropertyChanged(_isUseLineChangeArgs);
                }
            }
        }

        /// <summary>
        /// 線の引数を取得または設定します。
        /// </summary>
        public LineArgsViewModel LineArgs
        {
            get
            {
                return this._lineArgs;
            }
            set
            {
                if (this._lineArgs != value)
                {
                    this._lineArgs = value;
                    this.NotifyPropertyChanged(_lineArgsChangeArgs);
                }
            }
        }

        /// <summary>
        /// 文字のスタイルを使用するかどうかを取得または設定します。
        /// </summary>
        public bool IsUseTextStyle
        {
            get
            {
                return this._isUseTextStyle;
            }
            set
            {
                if (this._isUseTextStyle != value)
                {
                    this._isUseTextStyle = value;
                    this.NotifyPropertyChanged(_isUseTextStyleChangeArgs);
                }
            }
        }

        /// <summary>
        /// 編集モードでの幅を取得します。
        /// </summary>
        public double WidthInEditMode
        {
            get
            {
                return this._widthInEditMode;
            }
            // Only RecalcWidthInEditMode writes this value, so it always equals the last computed
            // sum of child widths.
            private set
            {
                if (this._widthInEditMode != value)
                {
                    this._widthInEditMode = value;
                    this.NotifyPropertyChanged(_widthInEditModeChangeArgs);
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// デザインで明示的に指定されたパラメータの初期化を行います。
        /// </summary>
        /// <remarks>
        /// プロパティの初期化には２つの方法があります。
        /// 
        /// １．XAML の &lt;UserControl InitializeComponent=""...&gt; の初期化処理の中でTwoWay Bindingや静的値セットで初期化する方法
        /// 　　デザイン中に編集でき視覚的に表示されるようなプロパティはこちらの方法で初期化する。
        /// 
        /// ２．コンストラクタでプロパティインスタンスを生成して直接値をセットする方法
        /// 　　上記の方法ではデザインできないプロパティがこの方法で初期化する。
        /// </remarks>
        public override void Initialize(LayoutControlType controlType)
        {
            // The base call runs first. DataType below is derived from this.LayoutControlType, not
            // from the controlType argument, so it shows whatever type that property holds after
            // the base call.
            base.Initialize(controlType);

            // ２．で説明した内容
            this.DataType = LayoutControlTypeHelper.ToDisplayString(this.LayoutControlType);

            // Defaults for a new panel: empty text, transparent background, a thin black line for
            // LineArgs and for every border side and corner, size 12 regular black text, and
            // left/centre alignment.
            this.DisplayString = string.Empty;
            this.Background = Brushes.Transparent;
            this.LineArgs = CreateLineArgs();
            this.BoxBorder = CreateBoxBorder();

            this.FontFamily = new FontFamily("MS Mincho");
            this.FontSize = 12d;
            this.IsBold = false;
            this.IsItalic = false;
            this.IsUnderline = false;
            this.Foreground = Brushes.Black;

            this.HorizontalAlignment = Domain.Model.HorizontalAlignment.Left;
            this.VerticalAlignment = Domain.Model.VerticalAlignment.Center;
        }

        /// <summary>
        /// ViewModel の値を Model に保存します。
        /// </summary>
        public override void Save()
        {
            // The model is created here when none exists, and it must happen before base.Save so
            // that the base values and the values below go into the same new object. The field is
            // assigned directly because Model is written through _model here.
            if (this.Model == null)
            {
                this._model = new LeftAlignPanel();
            }

            // 基底クラスの処理を実行
            base.Save();

            // If Model already holds an object that is not a LeftAlignPanel, target is null and
            // only the values saved by the base class are written.
            var target = this.Model as LeftAlignPanel;

            // ここから以下は個別対応
            if (target == null)
            {
                return; // 不正な値なので何もしない
            }

            // Background, BoxBorder and its eight line args, FontFamily and Foreground are
            // dereferenced without checks. Initialize or Load must therefore have set them before
            // Save runs. LineArgs and VerticalLineArgs are not written to the model.
            target.Height = this.Height;
            target.Width = this.Width;
            target.Background = this.Background.ToColorInfo();
            target.LeftLine = this.BoxBorder.LeftLineArgs.ToLine();
            target.TopLine = this.BoxBorder.TopLineArgs.ToLine();
            target.RightLine = this.BoxBorder.RightLineArgs.ToLine();
            target.BottomLine = this.BoxBorder.ButtomLineArgs.ToLine();
            target.LeftTopArcLine = this.BoxBorder.TopLeftCornerLineArgs.ToLine();
            target.RightTopArcLine = this.BoxBorder.TopRightCornerLineArgs.ToLine();
            target.RightBottomArcLine = this.BoxBorder.ButtomRightCornerLineArgs.ToLine();
            target.LeftBottomArcLine = this.BoxBorder.ButtomLeftCornerLineArgs.ToLine();
            target.FontName = this.FontFamily.Source;
            target.FontSize = this.FontSize;
            target.IsBold = this.IsBold;
            target.IsItalic = this.IsItalic;
            target.IsUnderline = this.IsUnderline;
            target.HorizontalAlignment = this.HorizontalAlignment;
            target.VerticalAlignment = this.VerticalAlignment;
            target.Color = this.Foreground.ToColorInfo();
            target.UseBackgroundTheme = this.IsUseBackgroundTheme;
            target.UseFontTheme = this.IsUseFontTheme;
            // Of the hide and IsUse flags, only HideIfGensenEmpty is stored.
            // IsUseHideIfGensenEmpty, IsUseBackground, IsUseLine and IsUseTextStyle stay in the
            // view model only.
            target.HideIfGensenEmpty = this.HideIfGensenEmpty;
            // The model's child list is replaced on every Save, so controls removed in the editor
            // drop out of the model. Each child saves first so its Model is current, and a child
            // whose model is not an IFormTextBox is left out.
            target.Controls = new ObservableCollection<IFormTextBox>();

            foreach (var child in this.Controls)
            {
                child.Save();

                var childModel = child.Model as IFormTextBox;
                if (childModel != null)
                {
                    target.Controls.Add(childModel);
                }
            }
        }

        /// <summary>
        /// 表示に使われる文字列を更新します。
        /// </summary>
        public void UpdateDisplayString()
        {
            // Joins the non-empty DisplayString values of the IInputtable children, in list order.
            // Each value is appended with a leading space, and the first space is removed at the
            // end. For example, children with "A", "" and "B" build " A B", which becomes "A B".
            // Children that are not IInputtable are ignored. With no matching child the result is
            // empty.
            var builder = new System.Text.StringBuilder();
            foreach (var control in this.Controls)
            {
                var inputtable = control as IInputtable;
                if (inputtable != null)
                {
                    if (!string.IsNullOrEmpty(inputtable.DisplayString))
                    {
                        builder.AppendFormat("{0}{1}", " ", inputtable.DisplayString);
                    }
                }
            }
            // Without this guard, Remove on an empty builder would throw when no child contributes
            // text.
            if (builder.Length > 0)
            {
                builder.Remove(0, 1);
            }
            this.DisplayString = builder.ToString();
        }

        /// <summary>
        /// 保存された値を読み込みます。
        /// </summary>
        protected override void Load()
        {
            // 基底クラスの処理を実行
            base.Load();

            // If the model is not a LeftAlignPanel, only the values loaded by the base class apply
            // and Controls is left untouched.
            var target = this.Model as LeftAlignPanel;

            // ここから下は個別対応
            if (target == null)
            {
                return; // 不正な値なので何もしない
            }

            // Controls is not cleared first, so loaded children are appended to whatever the list
            // already holds. Each child is initialized as a child (which sets IsInContainer on
            // inputtables) and given its model before it is added. Each Add fires
            // CollectionChanged, so width and display text are recomputed once per child.
            if (target.Controls.Count > 0)
            {
                foreach (var child in target.Controls)
                {
                    var childViewModel = child.ToViewModel();
                    this.InitializeChild(childViewModel);

                    childViewModel.Model = child;
                    this.Controls.Add(childViewModel);
                }
            }

            // The type is set here whatever the base load produced. DataType at the end of Load is
            // derived from it.
            this.LayoutControlType = LayoutControlType.LeftAlignedPanel;
            this.Height = target.Height;
            this.Width = target.Width;
            this.Background = target.Background.ToBrush();
            // LineArgs gets defaults again because the model stores no separate value for it.
            this.LineArgs = CreateLineArgs();

            // A new BoxBorderArgsViewModel is filled side by side from the model. VerticalLineArgs
            // is not assigned, so it keeps whatever value a new instance starts with.
            this.BoxBorder = new BoxBorderArgsViewModel();
            this.BoxBorder.LeftLineArgs = target.LeftLine.ToLineArgsViewModel();
            this.BoxBorder.TopLineArgs = target.TopLine.ToLineArgsViewModel();
            this.BoxBorder.RightLineArgs = target.RightLine.ToLineArgsViewModel();
            this.BoxBorder.ButtomLineArgs = target.BottomLine.ToLineArgsViewModel();
            this.BoxBorder.TopLeftCornerLineArgs = target.LeftTopArcLine.ToLineArgsViewModel();
            this.BoxBorder.TopRightCornerLineArgs = target.RightTopArcLine.ToLineArgsViewModel();
            this.BoxBorder.ButtomRightCornerLineArgs = target.RightBottomArcLine.ToLineArgsViewModel();
            this.BoxBorder.ButtomLeftCornerLineArgs = target.LeftBottomArcLine.ToLineArgsViewModel();

            // Save stores FontFamily.Source as FontName, and here that name builds a new
            // FontFamily, so the font round-trips by name.
            this.FontFamily = new FontFamily(target.FontName);
            this.FontSize = target.FontSize;
            this.IsBold = target.IsBold;
            this.IsItalic = target.IsItalic;
            this.IsUnderline = target.IsUnderline;
            this.HorizontalAlignment = target.HorizontalAlignment;
            this.VerticalAlignment = target.VerticalAlignment;
            this.Foreground = target.Color.ToBrush();
            this.IsUseFontTheme = target.UseFontTheme;
            this.IsUseBackgroundTheme = target.UseBackgroundTheme;

            // Only HideIfGensenEmpty comes from the model. The IsUse flags keep their current
            // values.
            this.HideIfGensenEmpty = target.HideIfGensenEmpty;

            this.DataType = LayoutControlTypeHelper.ToDisplayString(this.LayoutControlType);
        }

        /// <summary>
        /// 親要素に関連する要素の初期化を行います。
        /// </summary>
        protected override void OnParentContentChanged()
        {
            // Every existing child is run through InitializeChild again after the parent content
            // changes, so children loaded earlier are set up for the new context too.
            base.OnParentContentChanged();
            this.InitializeControls();
        }

        /// <summary>
        /// 子要素の初期化を行います。
        /// </summary>
        /// <param name="child">初期化を行う子要素。</param>
        protected override void InitializeChild(FormEditChildViewModel child)
        {
            base.InitializeChild(child);

            // Inputtable children are flagged as sitting in a container. OnToolDropped sets the
            // same flag directly on dropped items before it adds them.
            var inputtable = child as IInputtable;
            if (inputtable != null)
            {
                inputtable.IsInContainer = true;
            }
        }

        private void InitializeControls()
        {
            foreach (var control in this.Controls)
            {
                this.InitializeChild(control);
            }
        }

        private static BoxBorderArgsViewModel CreateBoxBorder()
        {
            var model = new BoxBorderArgsViewModel();

            // The two factories build the same thin black line. Each call returns a new instance,
            // so the eight sides and corners never share one LineArgsViewModel, and setting the
            // brush or type of one does not change another.
            Func<LineArgsViewModel> createNormalLineArgs = () => new LineArgsViewModel()
            {
                LineBrush = Brushes.Black,
                LineType = LineType.Thin,
            };

            Func<LineArgsViewModel> createCornerLineArgs = () => new LineArgsViewModel()
            {
                LineBrush = Brushes.Black,
                LineType = LineType.Thin,
            };

            model.LeftLineArgs = createNormalLineArgs();
            model.TopLineArgs = createNormalLineArgs();
            model.RightLineArgs = createNormalLineArgs();
            model.ButtomLineArgs = createNormalLineArgs();
            // Set to null here. Save and Load in this class never read or write it.
            model.VerticalLineArgs = null;
            model.TopLeftCornerLineArgs = createCornerLineArgs();
            model.TopRightCornerLineArgs = createCornerLineArgs();
            model.ButtomRightCornerLineArgs = createCornerLineArgs();
            model.ButtomLeftCornerLineArgs = createCornerLineArgs();

            return model;
        }

        private static LineArgsViewModel CreateLineArgs()
        {
            return new LineArgsViewModel()
            {
                LineBrush = Brushes.Black,
                LineType = LineType.Thin,
            };
        }

        /// <summary>
        /// Sums the Width of children that are FormItemViewModel; other children add nothing. For
        /// example, children 80 and 120 wide give 200, and an empty list gives 0. It runs only on
        /// collection changes, so a later change to a child's Width is not picked up until the list
        /// changes again.
        /// </summary>
        private void RecalcWidthInEditMode()
        {
            double width = 0;
            foreach (var control in this.Controls.OfType<FormItemViewModel>())
            {
                width += control.Width;
            }
            this.WidthInEditMode = width;
        }

        #endregion

        #region ICommand プロパティ

        /// <summary>
        /// ツールをドロップしたときのコマンドを取得します。
        /// </summary>
        public ICommand ToolDroppedCommand
        {
            get
            {
                if (this._toolDroppedCommand == null)
                {
                    this._toolDroppedCommand = new SimpleCommand<object, EventToCommandArgs>(this.OnToolDropped);
                }
                return this._toolDroppedCommand;
            }
        }

        /// <summary>
        /// Null args or null EventArgs are ignored. After that, the dropped view model is cast
        /// directly, so it must be an InputFormItemViewModel.
        /// </summary>
        private void OnToolDropped(EventToCommandArgs args)
        {
            if (args == null)
            {
                return; // 配置不正なので何もしない
            }

            if (args.EventArgs == null)
            {
                return; // 配置不正なので何もしない
            }

            var eventArgs = args.EventArgs as LayoutCanvasToolDroppedEventArgs;
            var viewModel = (InputFormItemViewModel)eventArgs.ViewModel;
            // Parent, ParentContent and IsInContainer are set before the Add, so the item is
            // already wired to this panel when the CollectionChanged handler runs.
            viewModel.Parent = this;
            viewModel.ParentContent = this.ParentContent;
            viewModel.IsInContainer = true;

            // Undo のため親要素にコマンドの実行を委譲
            var parent = this.Parent as PageViewModel;
            // Parent is used without a null check, so this panel must sit directly on a
            // PageViewModel. Begin and End bracket the Add, and with it the width and text updates
            // that CollectionChanged triggers, so the page records them as one undoable change.
            parent.BeginRecordChangesCommand.Execute(null);
            this.Controls.Add(eventArgs.ViewModel);
            parent.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// In-placeEditor を削除したときのコマンドを取得します。
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                if (this._removeCommand == null)
                {
                    this._removeCommand = new SimpleCommand<object, EventToCommandArgs>(this.OnRemoved);
                }
                return this._removeCommand;
            }
        }

        private void OnRemoved(EventToCommandArgs args)
        {
            if (args == null)
            {
                return; // 異常値のため何もしない
            }

            // Only LayoutControlViewModelEventArgs carrying a view model are handled. Removing an
            // item that is not in the list changes nothing and raises no CollectionChanged.
            var eventArgs = args.EventArgs as LayoutControlViewModelEventArgs;
            if (eventArgs == null)
            {
                return; // 異常値のため何もしない
            }
            if (eventArgs.ViewModel == null)
            {
                return; // 異常値のため何もしない
            }

            // Undo のため親要素にコマンドの実行を委譲
            var parent = this.Parent as PageViewModel;
            // The same page-record bracket as a drop, so the removal and the recomputed width and
            // text form one undoable step.
            parent.BeginRecordChangesCommand.Execute(null);
            this.Controls.Remove(eventArgs.ViewModel);
            parent.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// 左に移動するコマンドを取得します。
        /// </summary>
        public ICommand MoveToLeftCommand
        {
            get
            {
                if (this._moveToLeftCommand == null)
                {
                    // CanMoveLeft is the can-execute predicate and OnMoveToLeft the action. The
                    // command parameter is the child control to move.
                    this._moveToLeftCommand = new SimpleCommand<LayoutControlViewModel, LayoutControlViewModel>(this.CanMoveLeft, this.OnMoveToLeft);
                }
                return this._moveToLeftCommand;
            }
        }

        /// <summary>
        /// True only for a control that is in the list and not at index 0. With [A, B, C], A gives
        /// false and B and C give true.
        /// </summary>
        private bool CanMoveLeft(LayoutControlViewModel control)
        {
            if (control == null)
            {
                return false; // 引数が設定されてこない場合は有効でない
            }

            // Contains and IndexOf use the collection's equality, so a control equal to a listed
            // one is found at the first matching position.
            if (this.Controls.Contains(control) == false)
            {
                return false; // 引数が No 一覧に存在しない場合は無効
            }

            return this.Controls.IndexOf(control) != 0; // 左端の場合は無効
        }

        private void OnMoveToLeft(LayoutControlViewModel control)
        {
            if (control == null)
            {
                return; // 引数が設定されてこない場合は何もしない
            }

            if (this.Controls.Contains(control) == false)
            {
                return; // 引数が No 一覧に存在しない場合は何もしない
            }

            // The action repeats the can-execute checks, so a call made while the command is
            // disabled still does nothing.
            var index = this.Controls.IndexOf(control);
            if (index == 0)
            {
                return; // 左端の場合は何もしない
            }

            // Undo のため親要素にコマンドの実行を委譲
            var parent = this.Parent as PageViewModel;
            parent.BeginRecordChangesCommand.Execute(null);
            // Swaps the control with its left neighbour: B at index 1 in [A, B, C] gives [B, A,
            // C]. Move raises CollectionChanged, so DisplayString is rebuilt in the new order.
            this.Controls.Move(index, index - 1);
            parent.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// 右に移動するコマンドを取得します。
        /// </summary>
        public ICommand MoveToRightCommand
        {
            get
            {
                if (this._moveToRightCommand == null)
                {
                    this._moveToRightCommand = new SimpleCommand<LayoutControlViewModel, LayoutControlViewModel>(this.CanMoveRight, this.OnMoveToRight);
                }
                return this._moveToRightCommand;
            }
        }

        private bool CanMoveRight(LayoutControlViewModel control)
        {
            if (control == null)
            {
                return false; // 引数が設定されてこない場合は有効でない
            }

            if (this.Controls.Contains(control) == false)
            {
                return false; // 引数が No 一覧に存在しない場合は無効
            }

            // With a single control, index 0 equals Count - 1 and index 0 is also the left end, so
            // both move commands are disabled.
            return this.Controls.IndexOf(control) != this.Controls.Count - 1; // 右端の場合は無効
        }

        private void OnMoveToRight(LayoutControlViewModel control)
        {
            if (control == null)
            {
                return; // 引数が設定されてこない場合は何もしない
            }

            if (this.Controls.Contains(control) == false)
            {
                return; // 引数が No 一覧に存在しない場合は何もしない
            }

            // Like OnMoveToLeft, the checks repeat the predicate so the action is also a no-op at
            // the right end.
            var index = this.Controls.IndexOf(control);
            if (index == this.Controls.Count - 1)
            {
                return; // 右端の場合は何もしない
            }

            // Undo のため親要素にコマンドの実行を委譲
            var parent = this.Parent as PageViewModel;
            parent.BeginRecordChangesCommand.Execute(null);
            // A at index 0 in [A, B, C] gives [B, A, C], the mirror of the left move.
            this.Controls.Move(index, index + 1);
            parent.EndRecordChangesCommand.Execute(null);
        }

        /// <summary>
        /// 削除するコマンドを取得します。
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (this._deleteCommand == null)
                {
                    this._deleteCommand = new SimpleCommand<object, LayoutControlViewModel>(this.OnDeleted);
                }
                return this._deleteCommand;
            }
        }

        /// <summary>
        /// A null control is ignored. Removing fires CollectionChanged, which updates width and
        /// display text. A control not in the list leaves the list unchanged.
        /// </summary>
        private void OnDeleted(LayoutControlViewModel control)
        {
            if (control == null)
            {
                return;
            }

            this.Controls.Remove(control);
        }

        #endregion

        #region プロパティ ( 空の待は出力しないを使用するかどうか )

        /// <summary>
        /// 空の待は出力しないを使用するかどうかを取得または設定します。
        /// </summary>
        public bool IsUseHideIfGensenEmpty
        {
            get
            {
                return this._isUseHideIfGensenEmpty;
            }
            set
            {
                // This flag exists only in the view model. Save and Load round-trip
                // HideIfGensenEmpty alone.
                if (this._isUseHideIfGensenEmpty != value)
                {
                    this._isUseHideIfGensenEmpty = value;
                    this.NotifyPropertyChanged(_isUseHideIfGensenEmptyChangeArgs);
                }
            }
        }

        /// <summary>
        /// 空の待は出力しないを取得または設定します。
        /// </summary>
        public bool HideIfGensenEmpty
        {
            get
            {
                return this._hideIfGensenEmpty;
            }
            set
            {
                // Save writes this value to the model and Load reads it back, so it persists while
                // the IsUse flag does not.
                if (this._hideIfGensenEmpty != value)
                {
                    this._hideIfGensenEmpty = value;
                    this.NotifyPropertyChanged(_hideIfGensenEmptyChangeArgs);
                }
            }
        }

        #endregion
    }
}
