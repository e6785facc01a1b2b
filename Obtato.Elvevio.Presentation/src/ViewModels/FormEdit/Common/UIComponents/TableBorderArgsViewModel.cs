/*
 * Bindable line settings for a table's border. There is one LineArgsViewModel for each of twelve
 * positions: the top and bottom of the header, the rule between items, the top and bottom of the
 * footer, the left and right edges, the vertical dividers, and each of the four rounded corners.
 * Every setter replaces the line object and raises PropertyChanged only when the new reference
 * differs. The constructor assigns nothing, so all twelve start null and must be set before use.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public class TableBorderArgsViewModel : ViewModelBase
    {

        #region [ Field ]
        /// <summary>
        /// These two fields hold the lines above and below the header row.
        /// </summary>
        private LineArgsViewModel _headerTopLine;
        private LineArgsViewModel _headerBottomLine;
        /// <summary>
        /// A single line object is shared by every horizontal rule between item rows.
        /// </summary>
        private LineArgsViewModel _itemHorizontalLine;
        /// <summary>
        /// These two fields hold the lines above and below the footer.
        /// </summary>
        private LineArgsViewModel _footerTopLine;
        private LineArgsViewModel _footerBottomLine;
        /// <summary>
        /// These two fields hold the outer left and right edges of the table.
        /// </summary>
        private LineArgsViewModel _leftLine;
        private LineArgsViewModel _rightLine;
        /// <summary>
        /// A single line object is shared by every vertical divider between columns.
        /// </summary>
        private LineArgsViewModel _verticalLine;
        /// <summary>
        /// These four fields hold the rounded corner lines, one per corner, so each corner can be
        /// styled on its own.
        /// </summary>
        private LineArgsViewModel _leftTopArcLine;
        private LineArgsViewModel _rightTopArcLine;
        private LineArgsViewModel _leftBottomArcLine;
        private LineArgsViewModel _rightBottomArcLine;
        #endregion

        #region [ Property ]
        public LineArgsViewModel HeaderTopLine
        {
            get { return _headerTopLine; }
            set
            {
                // Notifying only on change keeps bindings from looping when a view writes the same
                // object back.
                if (_headerTopLine != value)
                {
                    _headerTopLine = value;
                    NotifyPropertyChanged(_headerTopLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel HeaderBottomLine
        {
            get { return _headerBottomLine; }
            set
            {
                if (_headerBottomLine != value)
                {
                    _headerBottomLine = value;
                    NotifyPropertyChanged(_headerBottomLineChangeArgs);
                }
            }
        }

        /// <summary>
        /// Replacing this object restyles every item rule at once. Edits inside the existing object
        /// are announced by that object, not by this table.
        /// </summary>
        public LineArgsViewModel ItemHorizontalLine
        {
            get { return _itemHorizontalLine; }
            set
            {
                if (_itemHorizontalLine != value)
                {
                    _itemHorizontalLine = value;
                    NotifyPropertyChanged(_itemHorizontalLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel FooterTopLine
        {
            get { return _footerTopLine; }
            set
            {
                if (_footerTopLine != value)
                {
                    _footerTopLine = value;
                    NotifyPropertyChanged(_footerTopLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel FooterBottomLine
        {
            get { return _footerBottomLine; }
            set
            {
                if (_footerBottomLine != value)
                {
                    _footerBottomLine = value;
                    NotifyPropertyChanged(_footerBottomLineChangeArgs);
                }
            }
        }

        /// <summary>
        /// The side edges use the same replace-and-notify pattern as the header and footer lines.
        /// </summary>
        public LineArgsViewModel LeftLine
        {
            get { return _leftLine; }
            set
            {
                if (_leftLine != value)
                {
                    _leftLine = value;
                    NotifyPropertyChanged(_leftLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel RightLine
        {
            get { return _rightLine; }
            set
            {
                if (_rightLine != value)
                {
                    _rightLine = value;
                    NotifyPropertyChanged(_rightLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel VerticalLine
        {
            get { return _verticalLine; }
            set
            {
                if (_verticalLine != value)
                {
                    _verticalLine = value;
                    NotifyPropertyChanged(_verticalLineChangeArgs);
                }
            }
        }

        /// <summary>
        /// The arc corners follow the same pattern; each corner has its own object, so corners can
        /// differ.
        /// </summary>
        public LineArgsViewModel LeftTopArcLine
        {
            get { return _leftTopArcLine; }
            set
            {
                if (_leftTopArcLine != value)
                {
                    _leftTopArcLine = value;
                    NotifyPropertyChanged(_leftTopArcLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel RightTopArcLine
        {
            get { return _rightTopArcLine; }
            set
            {
                if (_rightTopArcLine != value)
                {
                    _rightTopArcLine = value;
                    NotifyPropertyChanged(_rightTopArcLineChangeArgs);
                }
            }
        }

        public LineArgsViewModel LeftBottomArcLine
        {
            get { return _leftBottomArcLine; }
            set
            {
                if (_leftBottomArcLine != value)
                {
                    _leftBottomArcLine = value;
                    NotifyPropertyChanged(_leftBottomArcLineChangeArgs);
                }
            }
        }
        public LineArgsViewModel RightBottomArcLine
        {
            get { return _rightBottomArcLine; }
            set
            {
                if (_rightBottomArcLine != value)
                {
                    _rightBottomArcLine = value;
                    NotifyPropertyChanged(_rightBottomArcLineChangeArgs);
                }
            }
        }
        #endregion

        #region [ Event ]
        /// <summary>
        /// The args are built once per type from lambdas, so each notification name follows its
        /// property's name.
        /// </summary>
        private static PropertyChangedEventArgs _headerTopLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.HeaderTopLine);
        private static PropertyChangedEventArgs _headerBottomLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.HeaderBottomLine);
        private static PropertyChangedEventArgs _itemHorizontalLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.ItemHorizontalLine);
        private static PropertyChangedEventArgs _footerTopLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.FooterTopLine);
        private static PropertyChangedEventArgs _footerBottomLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.FooterBottomLine);
        private static PropertyChangedEventArgs _leftLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.LeftLine);
        private static PropertyChangedEventArgs _rightLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.RightLine);
        private static PropertyChangedEventArgs _verticalLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.VerticalLine);
        private static PropertyChangedEventArgs _leftTopArcLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.LeftTopArcLine);
        private static PropertyChangedEventArgs _rightTopArcLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.RightTopArcLine);
        private static PropertyChangedEventArgs _leftBottomArcLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.LeftBottomArcLine);
        private static PropertyChangedEventArgs _rightBottomArcLineChangeArgs = ObservableHelper.CreateArgs<TableBorderArgsViewModel>(x => x.RightBottomArcLine);
        #endregion

        /// <summary>
        /// Nothing is created here; the view model that builds this object must supply the line
        /// objects.
        /// </summary>
        public TableBorderArgsViewModel()
        {

        }
    }
}
