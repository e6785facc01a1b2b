/*
 * Edits a rectangle: background brush, theme flag, size and a border made of four sides and four
 * corner arcs. Initialize gives a new rectangle a transparent background and black thin lines for
 * every side and corner. Save creates a Square model if none exists and copies size, background,
 * theme flag and the eight border lines into it. Load does the reverse, building a new
 * BoxBorderArgsViewModel from the Square's lines. Each property setter stores the value and raises
 * PropertyChanged with an event args object cached per type, only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 四角形のビューモデル。
    /// </summary>
    public class RectangleViewModel : FormItemViewModel, IBackground, IBoxBorder, ILineStyle
    {

        #region フィールド

        /// <summary>
        /// 背景色。
        /// </summary>
        private Brush _background;

        /// <summary>
        /// テーマ背景色を使用するかどうか。
        /// </summary>
        private bool _isUseBackgroundTheme;

        /// <summary>
        /// 外枠線。
        /// </summary>
        private BoxBorderArgsViewModel _boxBorder;

        /// <summary>
        /// 背景色を使用するかどうか。
        /// </summary>
        private bool _isUseBackground = true;

        /// <summary>
        /// 外枠線を使用するかどうか。
        /// </summary>
        private bool _isUseLine = true;

        /// <summary>
        /// 線。
        /// </summary>
        private LineArgsViewModel _lineArgs;


        #endregion

        #region プロパティ

        /// <summary>
        /// 背景色。
        /// </summary>
        public Brush Background
        {
            get
            {
                return this._background;
            }
            set
            {
                // Notification happens only when != reports a different brush.
                if (this._background != value)
                {
                    this._background = value;
                    this.NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }

        /// <summary>
        /// テーマ背景色。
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
                    this.NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
                }
            }
        }

        /// <summary>
        /// 外枠線。
        /// </summary>
        public BoxBorderArgsViewModel BoxBorder
        {
            get
            {
                return this._boxBorder;
            }
            set
            {
                // Replacing the whole border notifies; changing a line inside the current
                // BoxBorderArgsViewModel does not pass through this setter.
                if (this._boxBorder != value)
                {
                    this._boxBorder = value;
                    this.NotifyPropertyChanged(_boxBorderChangeArgs);
                }
            }
        }

        /// <summary>
        /// 背景色を使用するかどうか。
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
        /// 外枠線を使用するかどうか。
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
        /// 線。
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

        #endregion

        #region インスタンスメソッド

        /// <summary>
        /// 初期化。
        /// </summary>
        /// <param name="controlType"></param>
        public override void Initialize(LayoutControlType controlType)
        {
            base.Initialize(controlType);
            // Save calls ToColorInfo on this brush, so Background needs a value before Save, as
            // set here or in Load.
            this.Background = Brushes.Transparent;
            // LineArgs and BoxBorder are built by separate calls, so they do not share line
            // objects.
            this.LineArgs = CreateLineArgs();
            // Save reads BoxBorder's eight line properties, so a rectangle must go through
            // Initialize or Load before it is saved.
            this.BoxBorder = CreateBoxBorder();
        }

        /// <summary>
        /// 保存。
        /// </summary>
        public override void Save()
        {
            if (this.Model == null)
            {
                // Created before base.Save, so the cast below finds a Square to fill.
                this._model = new Square();
            }
            base.Save();

            Square square = this.Model as Square;
            if(square == null) { return; }
            // Width and Height are copied here, in addition to whatever base.Save writes.
            square.Width = this.Width;
            square.Height = this.Height;
            square.Background = this.Background.ToColorInfo();            
            // The four sides map by name: Left to LeftLine, Top to TopLine, Right to RightLine,
            // and ButtomLineArgs to BottomLine.
            square.LeftLine = this.BoxBorder.LeftLineArgs.ToLine();
            square.TopLine = this.BoxBorder.TopLineArgs.ToLine();
            square.RightLine = this.BoxBorder.RightLineArgs.ToLine();
            square.BottomLine = this.BoxBorder.ButtomLineArgs.ToLine();
            // Corner names change word order between the two sides: TopLeftCorner goes to
            // LeftTopArcLine, TopRight to RightTopArcLine, ButtomRight to RightBottomArcLine and
            // ButtomLeft to LeftBottomArcLine.
            square.LeftTopArcLine = this.BoxBorder.TopLeftCornerLineArgs.ToLine();
            square.RightTopArcLine = this.BoxBorder.TopRightCornerLineArgs.ToLine();
            square.RightBottomArcLine = this.BoxBorder.ButtomRightCornerLineArgs.ToLine();
            square.LeftBottomArcLine = this.BoxBorder.ButtomLeftCornerLineArgs.ToLine();
            // Only the theme flag is written here; the IsUseBackground and IsUseLine flags are
            // not.
            square.UseBackgroundTheme = this.IsUseBackgroundTheme;
        }

        /// <summary>
        /// Fills this view model from a Square model after the base load; any other model type
        /// stops after the base step.
        /// </summary>
        protected override void Load()
        {
            base.Load();

            Square square = this.Model as Square;
            if(square == null) { return; }
            // The control type is set only once the model is known to be a Square.
            this.LayoutControlType = LayoutControlType.Rectangle;
            this.Width = square.Width;
            this.Height = square.Height;
            // Reverses Save's ToColorInfo, so the background round-trips through the Square's
            // color data.
            this.Background = square.Background.ToBrush();
            // LineArgs is not stored in the Square, so every load resets it to a black thin line.
            this.LineArgs = CreateLineArgs();
            // A new border object replaces the old one and raises one BoxBorder notification. The
            // eight lines are then filled on that new object, and VerticalLineArgs is not set from
            // the model.
            this.BoxBorder = new BoxBorderArgsViewModel();
            this.BoxBorder.LeftLineArgs = square.LeftLine.ToLineArgsViewModel();
            this.BoxBorder.TopLineArgs = square.TopLine.ToLineArgsViewModel();
            this.BoxBorder.RightLineArgs = square.RightLine.ToLineArgsViewModel();
            this.BoxBorder.ButtomLineArgs = square.BottomLine.ToLineArgsViewModel();
            // The corner mapping is the reverse of Save's, so the Square's LeftTopArcLine returns
            // to TopLeftCornerLineArgs.
            this.BoxBorder.TopLeftCornerLineArgs = square.LeftTopArcLine.ToLineArgsViewModel();
            this.BoxBorder.TopRightCornerLineArgs = square.RightTopArcLine.ToLineArgsViewModel();
            this.BoxBorder.ButtomRightCornerLineArgs = square.RightBottomArcLine.ToLineArgsViewModel();
            this.BoxBorder.ButtomLeftCornerLineArgs = square.LeftBottomArcLine.ToLineArgsViewModel();
            // Loaded last, after the border, to match the flag Save writes.
            this.IsUseBackgroundTheme = square.UseBackgroundTheme;
        }

        #endregion

        #region 静的メソッド

        /// <summary>
        /// 枠線を作成します。
        /// </summary>
        /// <returns></returns>
        private static BoxBorderArgsViewModel CreateBoxBorder()
        {
            // Builds the default border for a new rectangle: four sides and four corners, each a
            // black thin line.
            BoxBorderArgsViewModel boxBorder = new BoxBorderArgsViewModel();
            // Each call returns a new LineArgsViewModel, so all eight lines are separate objects
            // and editing one does not change the others.
            Func<LineArgsViewModel> create = () => new LineArgsViewModel()
            {
                LineBrush = Brushes.Black,
                LineType = LineType.Thin,
            };
            boxBorder.LeftLineArgs = create();
            boxBorder.TopLineArgs = create();
            boxBorder.RightLineArgs = create();
            boxBorder.ButtomLineArgs = create();
            // Only the four sides and four corners get lines; the vertical line stays null.
            boxBorder.VerticalLineArgs = null;
            boxBorder.TopLeftCornerLineArgs = create();
            boxBorder.TopRightCornerLineArgs = create();
            boxBorder.ButtomRightCornerLineArgs = create();
            boxBorder.ButtomLeftCornerLineArgs = create();
            return boxBorder;
        }

        /// <summary>
        /// 線を作成します。
        /// </summary>
        /// <returns></returns>
        private static LineArgsViewModel CreateLineArgs()
        {
            // Returns a new instance on every call, so Initialize and Load never share one line
            // object across rectangles.
            return new LineArgsViewModel()
            {
                LineBrush = Brushes.Black,
                LineType = LineType.Thin,
            };
        }

        #endregion

        #region 定義

        /// <summary>
        /// 背景色のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _backgroundChangeArgs
            = ObservableHelper.CreateArgs<RectangleViewModel>(x => x.Background);

        /// <summary>
        /// テーマ背景色のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs
            = ObservableHelper.CreateArgs<RectangleViewModel>(x => x.IsUseBackgroundTheme);

        /// <summary>
        /// 外枠線のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _boxBorderChangeArgs
            = ObservableHelper.CreateArgs<RectangleViewModel>(x => x.BoxBorder);

        /// <summary>
        /// 背景色を使用するかどうかのプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _isUseBackgroundChangeArgs
            = ObservableHelper.CreateArgs<RectangleViewModel>(x => x.IsUseBackground);

        /// <summary>
        /// 外枠線を使用するかどうかのプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _isUseLineChangeArgs
            = ObservableHelper.CreateArgs<RectangleViewModel>(x => x.IsUseLine);

        /// <summary>
        /// 線のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _lineArgsChangeArgs
            = ObservableHelper.CreateArgs<RectangleViewModel>(x => x.LineArgs);
 

        #endregion
    }
}
