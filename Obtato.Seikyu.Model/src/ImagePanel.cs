/*
 * Describes an image element placed on a form layout. The image is referred to by a Guid, sized by
 * Width and Height, and framed by four edge lines and four rounded-corner lines. It inherits
 * position, stacking order and page-visibility flags from LayoutControlBase. Each setter here
 * raises that base class's PropertyChanged event with the property name only when the stored value
 * changes. The constructor initialises nothing, so a new panel has zero size, null lines and an
 * unset image ID.
 */
using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 画像パネル
    /// </summary>
    [global::System.Serializable]
    public class ImagePanel : LayoutControlBase, ISizeEditable, IWideEditable, global::System.ComponentModel.INotifyPropertyChanged, IRuledLineEditable, IRoundCornerEditable
    {
        #region プロパティ

        /// <summary>
        /// 画像が選択されているかチェック
        /// </summary>
        /// <returns></returns>
        public bool IsImageNotSet()
        {
            // A panel counts as having no image while ID equals Guid.Empty, which is its state
            // straight after construction; assigning any other Guid makes this return false.
            return ID == Guid.Empty;
        }

        /// <summary> 縦方向の長さ </summary>
        public double Height
        {
            get
            {
                return _Height;
            }
            set
            {
                // Doubles are compared with !=, so assigning NaN twice still raises Height each
                // time because NaN never equals itself, while assigning 10.0 over 10.0 raises
                // nothing.
                if (_Height != value)
                {
                    _Height = value;

                    OnPropertyChanged("Height");
                }
            }
        }
        private double _Height;

        /// <summary> 横方向の長さ </summary>
        public double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                if (_Width != value)
                {
                    _Width = value;

                    OnPropertyChanged("Width");
                }
            }
        }
        private double _Width;

        /// <summary> 上の罫線 </summary>
        public Line TopLine
        {
            get
            {
                return _TopLine;
            }
            set
            {
                // For the Line properties the != check decides whether a notification fires; null
                // is accepted and leaves no Line stored for that edge.
                if (_TopLine != value)
                {
                    _TopLine = value;
                    OnPropertyChanged("TopLine");
                }
            }
        }
        private Line _TopLine;
        /// <summary> 下の罫線 </summary>
        public Line BottomLine
        {
            get
            {
                return _BottomLine;
            }
            set
            {
                if (_BottomLine != value)
                {
                    _BottomLine = value;
                    OnPropertyChanged("BottomLine");
                }
            }
        }
        private Line _BottomLine;
        /// <summary> 左の罫線 </summary>
        public Line LeftLine
        {
            get
            {
                return _LeftLine;
            }
            set
            {
                if (_LeftLine != value)
                {
                    _LeftLine = value;
                    OnPropertyChanged("LeftLine");
                }
            }
        }
        private Line _LeftLine;
        /// <summary> 右の罫線 </summary>
        public Line RightLine
        {
            get
            {
                return _RightLine;
            }
            set
            {
                if (_RightLine != value)
                {
                    _RightLine = value;
                    OnPropertyChanged("RightLine");
                }
            }
        }
        private Line _RightLine;

        /// <summary> 左上の角を丸くする </summary>
        public Line LeftTopArcLine
        {
            get
            {
                return _LeftTopArcLine;
            }
            set
            {
                // The corner properties hold Line values like the edges, and each corner is
                // notified under its own name, independently of the adjacent edges.
                if (_LeftTopArcLine != value)
                {
                    _LeftTopArcLine = value;
                    OnPropertyChanged("LeftTopArcLine");
                }
            }
        }
        private Line _LeftTopArcLine;
        /// <summary> 右上の角を丸くする </summary>
        public Line RightTopArcLine
        {
            get
            {
                return _RightTopArcLine;
            }
            set
            {
                if (_RightTopArcLine != value)
                {
                    _RightTopArcLine = value;
                    OnPropertyChanged("RightTopArcLine");
                }
            }
        }
        private Line _RightTopArcLine;
        /// <summary> 左下の角を丸くする </summary>
        public Line LeftBottomArcLine
        {
            get
            {
                return _LeftBottomArcLine;
            }
            set
            {
                if (_LeftBottomArcLine != value)
                {
                    _LeftBottomArcLine = value;
                    OnPropertyChanged("LeftBottomArcLine");
                }
            }
        }
        private Line _LeftBottomArcLine;
        /// <summary> 右下の角を丸くする </summary>
        public Line RightBottomArcLine
        {
            get
            {
                return _RightBottomArcLine;
            }
            set
            {
                if (_RightBottomArcLine != value)
                {
                    _RightBottomArcLine = value;
                    OnPropertyChanged("RightBottomArcLine");
                }
            }
        }
        private Line _RightBottomArcLine;

        /// <summary> 画像ID </summary>
        public Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // IsImageNotSet reads this value, so a PropertyChanged for "ID" is also the point
                // at which that method's answer can change.
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged("ID");
                }
            }
        }
        private Guid _ID;

        #endregion

        /// <summary>
        /// Leaves every field at its default: Width and Height are 0, all eight Line properties are
        /// null and ID is unset.
        /// </summary>
        public ImagePanel()
        {

        }
    }
}
