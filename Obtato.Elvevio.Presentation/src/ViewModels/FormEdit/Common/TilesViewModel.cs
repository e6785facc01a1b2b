/*
 * Holds one page of a tile layout and the sizes its tiles are drawn at. LoadLayout copies the grid
 * size and margins from a TileLayout. Each of those setters, and each page size change, recomputes
 * the per-tile CanvasWidth or CanvasHeight. CreateViewTiles then fills Tiles with up to
 * ColumnCount * RowCount tiles starting at PageIndex. It also fills DuplicateTiles with this same
 * instance once per grid cell.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using ILayout = Obtato.Elvevio.Domain.Model.ILayout;
using IForm = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents.IForm;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    public class TilesViewModel : PageViewModel, ITile, IForm
    {
        public TilesViewModel()
        {
            // The layout type is fixed at construction, so every instance reports itself as a tile
            // layout before any layout is loaded.
            LayoutType = LayoutType.Tile;
        }



        #region [ Fields ]
        private int _columnCount;
        private int _rowCount;
        private double _topBottomMargin;
        private double _rightLeftMargin;
        /// <summary>
        /// Both collections are created once and are only cleared and refilled, never replaced, so
        /// a binding to them stays attached.
        /// </summary>
        private readonly ObservableCollection<TilesViewModel> _tiles = new ObservableCollection<TilesViewModel>();
        /// <summary>
        /// Holds ColumnCount * RowCount references to this instance rather than to the tiles
        /// themselves.
        /// </summary>
        private readonly ObservableCollection<TilesViewModel> _duplicateTiles = new ObservableCollection<TilesViewModel>();
        #endregion

        #region [ Properties ]
        public int ColumnCount
        {
            get { return _columnCount; }
            set
            {
                // The equality guard skips both the canvas recompute and the notification when the
                // value is unchanged.
                if (_columnCount != value)
                {
                    _columnCount = value;
                    // The canvas width is recomputed before ColumnCount is announced, so the new
                    // size is already in place when listeners react.
                    OnColumnCountChanged();
                    NotifyPropertyChanged(_columnCountChangeArgs);
                }
            }
        }

        public int RowCount
        {
            get { return _rowCount; }
            set
            {
                if (_rowCount != value)
                {
                    _rowCount = value;
                    OnRowCountChanged();
                    NotifyPropertyChanged(_rowCountChangeArgs);
                }
            }
        }

        public double TopBottomMargin
        {
            get { return _topBottomMargin; }
            set
            {
                if (_topBottomMargin != value)
                {
                    _topBottomMargin = value;
                    OnTopBottomMarginChanged();
                    NotifyPropertyChanged(_topBottomMarginChangeArgs);
                }
            }
        }

        public double RightLeftMargin
        {
            get { return _rightLeftMargin; }
            set
            {
                if (_rightLeftMargin != value)
                {
                    _rightLeftMargin = value;
                    OnRightLeftMarginChanged();
                    NotifyPropertyChanged(_rightLeftMarginChangeArgs);
                }
            }
        }

        public ObservableCollection<TilesViewModel> Tiles
        {
            get { return _tiles; }
        }

        public ObservableCollection<TilesViewModel> DuplicateTiles
        {
            get { return _duplicateTiles; }
        }
        #endregion

        #region [ Events ]
        /// <summary>
        /// The event args are built once per type and shared by every instance, instead of being
        /// created on each property change.
        /// </summary>
        private static PropertyChangedEventArgs _columnCountChangeArgs = ObservableHelper.CreateArgs<TilesViewModel>(x => x.ColumnCount);
        private static PropertyChangedEventArgs _rowCountChangeArgs = ObservableHelper.CreateArgs<TilesViewModel>(x => x.RowCount);
        private static PropertyChangedEventArgs _topBottomMarginChangeArgs = ObservableHelper.CreateArgs<TilesViewModel>(x => x.TopBottomMargin);
        private static PropertyChangedEventArgs _rightLeftMarginChangeArgs = ObservableHelper.CreateArgs<TilesViewModel>(x => x.RightLeftMargin);
        #endregion

        public override void LoadLayout(ILayout layout)
        {
            // The base load runs even when the layout is not a TileLayout; in that case the method
            // returns with the grid settings unchanged.
            base.LoadLayout(layout);
            var tileLayout = layout as TileLayout;
            if (tileLayout == null) return;
            // Each setter recomputes the canvas from the values set so far. The margins are
            // assigned after the counts, so the last recompute on each axis uses all four final
            // values.
            ColumnCount = tileLayout.TileColumnCount;
            RowCount = tileLayout.TileRowCount;
            TopBottomMargin = tileLayout.TopBottomMargin;
            RightLeftMargin = tileLayout.RightLeftMargin;
            LoadControls(tileLayout.Controls);
        }

        /// <summary>
        /// Rebuilds both collections from scratch. It skips PageIndex items, not pages, and then
        /// takes ColumnCount * RowCount items. For example, PageIndex 2 with a 3x2 grid gives items
        /// 2 to 7. Tiles may end up shorter than the grid when the source runs out. DuplicateTiles
        /// always gets exactly one entry per cell, and none when the product is zero or negative.
        /// </summary>
        public void CreateViewTiles(IEnumerable<TilesViewModel> tiles)
        {
            Tiles.Clear();
            foreach (var tile in tiles.Skip(PageIndex).Take(ColumnCount * RowCount))
                Tiles.Add(tile);
            DuplicateTiles.Clear();
            for (int index = 0; index < ColumnCount * RowCount; index++)
                DuplicateTiles.Add(this);
        }

        protected override void OnPageHeightChanged()
        {
            // Takes 4 off the height once, plus both margins, and splits the rest over the rows.
            // For example, (800 - 4 - 10 * 2) / 4 = 194. A RowCount of 0 gives an infinite or NaN
            // height, since this is double division.
            CanvasHeight = (PageHeight - 4 - TopBottomMargin * 2) / RowCount;
        }

        protected override void OnPageWidthChanged()
        {
            // Takes 4 off the width per column, plus both margins, and splits the rest over the
            // columns. For example, (600 - 4 * 3 - 15 * 2) / 3 = 186.
            CanvasWidth = (PageWidth - 4 * ColumnCount - RightLeftMargin * 2) / ColumnCount;
        }

        /// <summary>
        /// Uses the same width formula as OnPageWidthChanged; the two must be kept in step.
        /// </summary>
        protected virtual void OnColumnCountChanged()
        {
            CanvasWidth = (PageWidth - 4 * ColumnCount - RightLeftMargin * 2) / ColumnCount;
        }

        /// <summary>
        /// Uses the same height formula as OnPageHeightChanged; the two must be kept in step.
        /// </summary>
        protected virtual void OnRowCountChanged()
        {
            CanvasHeight = (PageHeight - 4 - TopBottomMargin * 2) / RowCount;
        }

        /// <summary>
        /// A margin change affects only one axis, so only the height is recomputed here.
        /// </summary>
        protected virtual void OnTopBottomMarginChanged()
        {
            CanvasHeight = (PageHeight - 4 - TopBottomMargin * 2) / RowCount;
        }

        /// <summary>
        /// Only the width depends on the left and right margin, so only it is recomputed.
        /// </summary>
        protected virtual void OnRightLeftMarginChanged()
        {
            CanvasWidth = (PageWidth - 4 * ColumnCount - RightLeftMargin * 2) / ColumnCount;
        }


    }
}
