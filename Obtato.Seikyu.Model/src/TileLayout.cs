/*
 * A LayoutBase variant that adds a column count and a row count for the item area, plus top/bottom
 * and left/right print margins. Its setters call LayoutBase's OnPropertyChanged only when a value
 * changes. The constructors give each instance an ID and an empty Controls list, both of which
 * LayoutBase leaves unset.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// テンプレートの配置
    /// </summary>
    [Serializable]
    public class TileLayout : LayoutBase, INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// 品目欄の列数
        /// </summary>
        public int TileColumnCount
        {
            get
            {
                return _TileColumnCount;
            }
            set
            {
                // Counts are not validated: 0, which is the default, and negative values are both
                // stored as given.
                if (_TileColumnCount != value)
                {
                    _TileColumnCount = value;

                    OnPropertyChanged("TileColumnCount");
                }
            }
        }
        private int _TileColumnCount;

        /// <summary>
        /// 品目欄の行数
        /// </summary>
        public int TileRowCount
        {
            get
            {
                return _TileRowCount;
            }
            set
            {
                if (_TileRowCount != value)
                {
                    _TileRowCount = value;

                    OnPropertyChanged("TileRowCount");
                }
            }
        }
        private int _TileRowCount;

        /// <summary>
        /// 印刷位置の上下マージン
        /// </summary>
        public double TopBottomMargin
        {
            get
            {
                return _TopBottomMargin;
            }
            set
            {
                // Margins are plain doubles with no unit conversion or bounds applied here.
                if (_TopBottomMargin != value)
                {
                    _TopBottomMargin = value;

                    OnPropertyChanged("TopBottomMargin");
                }
            }
        }
        private double _TopBottomMargin;

        /// <summary>
        /// 印刷位置の左右マージン
        /// </summary>
        public double RightLeftMargin
        {
            get
            {
                return _RightLeftMargin;
            }
            set
            {
                if (_RightLeftMargin != value)
                {
                    _RightLeftMargin = value;

                    OnPropertyChanged("RightLeftMargin");
                }
            }
        }
        private double _RightLeftMargin;

        #endregion

        /// <summary>
        /// Delegates to the Guid constructor with a freshly generated Guid, so every instance made
        /// this way gets a distinct ID.
        /// </summary>
        public TileLayout()
            : this(System.Guid.NewGuid())
        {

        }

        public TileLayout(Guid id)
        {
            ID = id;
            // Creating Controls here means a new TileLayout can take controls right away, while
            // TileColumnCount and TileRowCount stay 0 until they are set.
            Controls = new global::System.Collections.ObjectModel.ObservableCollection<Obtato.Seikyu.Model.LayoutControlBase>();
        }
    }
}
