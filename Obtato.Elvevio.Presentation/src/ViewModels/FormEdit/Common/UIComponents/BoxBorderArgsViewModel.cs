/*
 * Bindable settings for the border of a box. Three flags switch the outer, vertical and corner
 * line groups on or off. Each side, each corner and the vertical divider has its own
 * LineArgsViewModel. Every setter stores the value and raises PropertyChanged only when the new
 * value differs. The constructor is empty, so all flags start false and every line starts null
 * until a caller assigns one.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class BoxBorderArgsViewModel : ViewModelBase
    {

        #region [ Field ]
        /// <summary>
        /// These flags sit beside the line settings rather than inside them, so a group can be
        /// switched off without losing its line settings.
        /// </summary>
        private bool _isUseOuterLine;
        private bool _isUseVerticalLine;
        private bool _isUseCornerLine;
        /// <summary>
        /// These four fields hold the lines for the left, top, right and bottom sides.
        /// </summary>
        private LineArgsViewModel _leftLineArgs;
        private LineArgsViewModel _topLineArgs;
        private LineArgsViewModel _rightLineArgs;
        private LineArgsViewModel _buttomLineArgs;
        /// <summary>
        /// These four fields hold the corner lines, one per corner.
        /// </summary>
        private LineArgsViewModel _topLeftCornerLineArgs;
        private LineArgsViewModel _topRightCornerLineArgs;
        private LineArgsViewModel _buttomRightCornerLineArgs;
        private LineArgsViewModel _buttomLeftCornerLineArgs;
        /// <summary>
        /// The line drawn for the vertical divider, which IsUseVerticalLine switches on or off.
        /// </summary>
        private LineArgsViewModel _verticalLineArgs;
        #endregion

        #region [ Property ]
        public bool IsUseOuterLine
        {
            get { return _isUseOuterLine; }
            set
            {
                // Comparing first avoids raising change notifications when a binding writes back
                // the same value.
                if (_isUseOuterLine != value)
                {
                    _isUseOuterLine = value;
                    NotifyPropertyChanged(_isUseOuterChangeArgs);
                }
            }
        }
        public bool IsUseVerticalLine
        {
            get { return _isUseVerticalLine; }
            set
            {
                if (_isUseVerticalLine != value)
                {
                    _isUseVerticalLine = value;
                    NotifyPropertyChanged(_isUseVerticalLineChangeArgs);
                }
            }
        }

        public bool IsUseCornerLine
        {
            get { return _isUseCornerLine; }
            set
            {
                if (_isUseCornerLine != value)
                {
                    _isUseCornerLine = value;
                    NotifyPropertyChanged(_isUseCornerLineChangeArgs);
                }
            }
        }

        /// <summary>
        /// Only replacing the whole line object raises a change here. Edits to the brush or type
        /// inside the current LineArgsViewModel are announced by that object, not by this box.
        /// </summary>
        public LineArgsViewModel LeftLineArgs
        {
            get { return _leftLineArgs; }
            set
            {
                if (_leftLineArgs != value)
                {
                    _leftLineArgs = value;
                    NotifyPropertyChanged(_leftLineArgsChangeArgs);
                }
            }
        }

        public LineArgsViewModel TopLineArgs
        {
            get { return _topLineArgs; }
            set
            {
                if (_topLineArgs != value)
                {
                    _topLineArgs = value;
                    NotifyPropertyChanged(_topLineArgsChangeArgs);
                }
            }
        }

        public LineArgsViewModel RightLineArgs
        {
            get { return _rightLineArgs; }
            set
            {
                if (_rightLineArgs != value)
                {
                    _rightLineArgs = value;
                    NotifyPropertyChanged(_rightLineArgsChangeArgs);
                }
            }
        }

        /// <summary>
        /// Same pattern as the other side lines; the property name is the key in its cached event
        /// args below.
        /// </summary>
        public LineArgsViewModel ButtomLineArgs
        {
            get { return _buttomLineArgs; }
            set
            {
                if (_buttomLineArgs != value)
                {
                    _buttomLineArgs = value;
                    NotifyPropertyChanged(_buttomLineArgsChangeArgs);
                }
            }
        }

        /// <summary>
        /// The corner lines follow the same replace-and-notify pattern as the sides; each corner
        /// has its own object, so corners can differ.
        /// </summary>
        public LineArgsViewModel TopLeftCornerLineArgs
        {
            get { return _topLeftCornerLineArgs; }
            set
            {
                if (_topLeftCornerLineArgs != value)
                {

                    _topLeftCornerLineArgs = value;
                    NotifyPropertyChanged(_topLeftCornerLineArgsChangeArgs);
                }

            }
        }

        public LineArgsViewModel TopRightCornerLineArgs
        {
            get { return _topRightCornerLineArgs; }
            set
            {
                if (_topRightCornerLineArgs != value)
                {
                    _topRightCornerLineArgs = value;
                    NotifyPropertyChanged(_topRightCornerLineArgsChangeArgs);
                }
            }
        }

        public LineArgsViewModel ButtomRightCornerLineArgs
        {
            get { return _buttomRightCornerLineArgs; }
            set
            {
                if (_buttomRightCornerLineArgs != value)
                {
                    _buttomRightCornerLineArgs = value;
                    NotifyPropertyChanged(_buttomRightCornerLineArgsChangeArgs);
                }
            }
        }

        public LineArgsViewModel ButtomLeftCornerLineArgs
        {
            get { return _buttomLeftCornerLineArgs; }
            set
            {
                if (_buttomLeftCornerLineArgs != value)
                {
                    _buttomLeftCornerLineArgs = value;
                    NotifyPropertyChanged(_buttomLeftCornerLineArgsChangeArgs);
                }
            }
        }

        /// <summary>
        /// A single line object describes the vertical divider, however many dividers the view
        /// draws.
        /// </summary>
        public LineArgsViewModel VerticalLineArgs
        {
            get { return _verticalLineArgs; }
            set
            {
                if (_verticalLineArgs != value)
                {
                    _verticalLineArgs = value;
                    NotifyPropertyChanged(_verticalLineArgsChangeArgs);
                }
            }
        }
        #endregion

        #region [ Event ]
        /// <summary>
        /// Each args object is built from a lambda over the matching property, so renaming a
        /// property keeps its notification name in step.
        /// </summary>
        private static PropertyChangedEventArgs _isUseOuterChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.IsUseOuterLine);
        private static PropertyChangedEventArgs _isUseVerticalLineChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.IsUseVerticalLine);
        private static PropertyChangedEventArgs _isUseCornerLineChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.IsUseCornerLine);
        private static PropertyChangedEventArgs _leftLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.LeftLineArgs);
        private static PropertyChangedEventArgs _topLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.TopLineArgs);
        private static PropertyChangedEventArgs _rightLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.RightLineArgs);
        private static PropertyChangedEventArgs _buttomLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.ButtomLineArgs);
        private static PropertyChangedEventArgs _topLeftCornerLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.TopLeftCornerLineArgs);
        private static PropertyChangedEventArgs _topRightCornerLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.TopRightCornerLineArgs);
        private static PropertyChangedEventArgs _buttomRightCornerLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.ButtomRightCornerLineArgs);
        private static PropertyChangedEventArgs _buttomLeftCornerLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.ButtomLeftCornerLineArgs);
        private static PropertyChangedEventArgs _verticalLineArgsChangeArgs = ObservableHelper.CreateArgs<BoxBorderArgsViewModel>(x => x.VerticalLineArgs);
        #endregion

        /// <summary>
        /// Nothing is allocated here; callers must supply the line objects before reading their
        /// settings.
        /// </summary>
        public BoxBorderArgsViewModel()
        {

        }
    }
}
