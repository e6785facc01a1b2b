/*
 * Bindable settings for one drawn line: whether it follows the line theme, the brush to paint it
 * with, and its line type. Each setter notifies only on a real change, using event args cached
 * once per type. A new instance starts with the theme flag false, no brush, and the default
 * LineType value.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class LineArgsViewModel : ViewModelBase
    {

        #region [ Field ]

        /// <summary>
        /// These three fields back the bindable properties below; none is set by the constructor.
        /// </summary>
        private bool _isUseLineTheme;
        private Brush _lineBrush;
        private LineType _lineType;
        #endregion

        #region [ Property ]

        public bool IsUseLineTheme
        {
            get { return _isUseLineTheme; }
            set
            {
                // The guard prevents repeated notifications when the same value is written again.
                if (_isUseLineTheme != value)
                {
                    _isUseLineTheme = value;
                    NotifyPropertyChanged(_isUseLineThemeChangeArgs);
                }
            }
        }

        /// <summary>
        /// The brush is stored as given; a null value is accepted and announced like any other
        /// change.
        /// </summary>
        public Brush LineBrush
        {
            get { return _lineBrush; }
            set
            {
                if (_lineBrush != value)
                {
                    _lineBrush = value;
                    NotifyPropertyChanged(_lineBrushChangeArgs);
                }
            }
        }

        /// <summary>
        /// The line type uses the domain model's LineType enum directly, with no mapping in
        /// between.
        /// </summary>
        public LineType LineType
        {
            get { return _lineType; }
            set
            {
                if (_lineType != value)
                {
                    _lineType = value;
                    NotifyPropertyChanged(_lineTypeChangeArgs);
                }
            }
        }
        #endregion

        #region [ Event ]
        /// <summary>
        /// The args are static, so every LineArgsViewModel instance shares the same three objects.
        /// </summary>
        private static PropertyChangedEventArgs _isUseLineThemeChangeArgs = ObservableHelper.CreateArgs<LineArgsViewModel>(x => x.IsUseLineTheme);
        private static PropertyChangedEventArgs _lineBrushChangeArgs = ObservableHelper.CreateArgs<LineArgsViewModel>(x => x.LineBrush);
        private static PropertyChangedEventArgs _lineTypeChangeArgs = ObservableHelper.CreateArgs<LineArgsViewModel>(x => x.LineType);
        #endregion

        /// <summary>
        /// The constructor is empty, so every field keeps its type's default until set.
        /// </summary>
        public LineArgsViewModel()
        {

        }

    }
}
