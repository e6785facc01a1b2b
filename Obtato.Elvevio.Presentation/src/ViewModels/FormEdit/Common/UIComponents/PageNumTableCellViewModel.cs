/*
 * Keeps a page-number table cell in step with its input control, covering the page format, current
 * page and total page count. OnInputControlChanged reads those three values from an IPageFormat
 * input control while IsLoading is set, so nothing is written back. Outside loading, each setter
 * calls its Changing hook before storing, and the hook pushes the new value into the input
 * control; the setter then raises PropertyChanged. Unlike the label view model, this cell stores
 * whatever format it is given, with no mapping.
 */
using System.ComponentModel;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// ページ番号のテーブルセルのビューモデル。
    /// </summary>
    public class PageNumTableCellViewModel
        : TableCellViewModel
        , IPageFormat
        , IData
    {
        #region フィールド

        /// <summary>
        /// ページ番号の書式指定。
        /// </summary>
        private NumberOfPagesFormat _numberOfPagesFormat;

        /// <summary>
        /// ページ番号。
        /// </summary>
        private int _currentPageNo;

        /// <summary>
        /// 帳票総ページ数。
        /// </summary>
        private int _pageSize;

        #endregion

        #region プロパティ

        /// <summary>
        /// ページ番号の書式指定。
        /// </summary>
        public NumberOfPagesFormat NumberOfPagesFormat
        {
            get
            {
                return this._numberOfPagesFormat;
            }
            set
            {
                // An equal format does nothing; a different one goes to the input control first,
                // then to this cell, then to listeners.
                if (this._numberOfPagesFormat != value)
                {
                    // Called while the field still holds the old format, so the input control is
                    // updated before this cell.
                    this.OnNumberOfPagesFormatChanging(this._numberOfPagesFormat, value);
                    this._numberOfPagesFormat = value;
                    this.NotifyPropertyChanged(_numberOfPagesFormatChangeArgs);
                }
            }
        }

        /// <summary>
        /// ページ番号。
        /// </summary>
        public int CurrentPageNo
        {
            get
            {
                return this._currentPageNo;
            }
            set
            {
                if (this._currentPageNo != value)
                {
                    // Same order as the format setter: forward, store, notify.
                    this.OnCurrentPageNoChanging(this._currentPageNo, value);
                    this._currentPageNo = value;
                    this.NotifyPropertyChanged(_currentPageNoChangeArgs);
                }
            }
        }

        /// <summary>
        /// 帳票総ページ数。
        /// </summary>
        public int PageSize
        {
            get
            {
                return this._pageSize;
            }
            set
            {
                if (this._pageSize != value)
                {
                    // The page total follows the same steps; setting the same total again does
                    // nothing.
                    this.OnPageSizeChanging(this._pageSize, value);
                    this._pageSize = value;
                    this.NotifyPropertyChanged(_pageSizeChangeArgs);
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 入力コントロールの変更時。
        /// </summary>
        protected override void OnInputControlChanged()
        {
            // The base class handles the change first, and the values are then read from the
            // current InputControl.
            base.OnInputControlChanged();

            IPageFormat model = this.InputControl as IPageFormat;
            // An input control without IPageFormat, or a null one, leaves the cell's values as
            // they are.
            if (model == null) { return; }

            // With IsLoading set, the three hooks return early, so these copies update and notify
            // only this cell.
            this.IsLoading = true;
            this.NumberOfPagesFormat = model.NumberOfPagesFormat;
            this.CurrentPageNo = model.CurrentPageNo;
            this.PageSize = model.PageSize;
            // Cleared after the last copy, so later edits are forwarded to the input control
            // again.
            this.IsLoading = false;
        }

        /// <summary>
        /// ページ番号の書式指定の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnNumberOfPagesFormatChanging(NumberOfPagesFormat oldValue, NumberOfPagesFormat newValue)
        {
            // While loading, the value came from the input control itself, so it is not sent back.
            if (this.IsLoading) { return; }

            IPageFormat model = this.InputControl as IPageFormat;
            if (model == null) { return; }
            // The format goes to the input control exactly as given; oldValue is not used.
            model.NumberOfPagesFormat = newValue;
        }

        /// <summary>
        /// ページ番号の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnCurrentPageNoChanging(int oldValue, int newValue)
        {
            if (this.IsLoading) { return; }

            IPageFormat model = this.InputControl as IPageFormat;
            if (model == null) { return; }
            // Example: setting CurrentPageNo from 1 to 2 sets the input control's CurrentPageNo to
            // 2 first, then this cell's.
            model.CurrentPageNo = newValue;
        }

        /// <summary>
        /// 帳票総ページ数の変更時。
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnPageSizeChanging(int oldValue, int newValue)
        {
            if (this.IsLoading) { return; }

            IPageFormat model = this.InputControl as IPageFormat;
            if (model == null) { return; }
            // The total is passed through unchanged, with no range check at this level.
            model.PageSize = newValue;
        }

        /// <summary>
        /// ページ番号の書式指定のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _numberOfPagesFormatChangeArgs
            = ObservableHelper.CreateArgs<PageNumTableCellViewModel>(x => x.NumberOfPagesFormat);

        /// <summary>
        /// ページ番号のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _currentPageNoChangeArgs
            = ObservableHelper.CreateArgs<PageNumTableCellViewModel>(x => x.CurrentPageNo);

        /// <summary>
        /// 帳票総ページ数のプロパティ変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _pageSizeChangeArgs
            = ObservableHelper.CreateArgs<PageNumTableCellViewModel>(x => x.PageSize);
        #endregion
    }
}
