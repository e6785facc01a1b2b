/*
 * Shows a page number as a label, built from the current page, the total page count and a format.
 * Any change to one of these three properties calls UpdateDisplayString, which rebuilds
 * DisplayString. When this label sits in a LeftAlignPanelViewModel, a change to DisplayString asks
 * that panel to rebuild its own text. The format is stored as its enum name: Save writes it with
 * ToString and Load parses it back through EnumHelper.
 */
using System.ComponentModel;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// ページ番号（ラベル）のビューモデル。
    /// </summary>
    public class PageNumLabelViewModel
        : InputFormItemViewModel
        , IPageFormat
        , IData
    {
        #region フィールド

        /// <summary>
        /// ページ番号の書式指定。
        /// </summary>
        private NumberOfPagesFormat _numberOfPagesFormat = (NumberOfPagesFormat)999;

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
                // The starting value is replaced on every path below, so it only gives the local
                // variable a value.
                NumberOfPagesFormat format = (NumberOfPagesFormat)999;
                // Zero and the hyphen format are both stored as Current. For example, assigning
                // CurrentSlashTotalWithHyphen gives a label showing just "3" for page 3.
                if (value == 0 || value == NumberOfPagesFormat.CurrentSlashTotalWithHyphen)
                {
                    format = NumberOfPagesFormat.Current;
                }
                else
                {
                    format = value;
                }
                // The comparison uses the mapped format, so assigning the hyphen format while
                // Current is stored does nothing.
                if (this._numberOfPagesFormat != format)
                {
                    // The field is stored before OnNumberOfPagesFormatChanged, so
                    // UpdateDisplayString reads the new format.
                    this._numberOfPagesFormat = format;
                    this.OnNumberOfPagesFormatChanged();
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
                    // Stored before the hook, so the rebuilt text uses the new page number.
                    this._currentPageNo = value;
                    this.OnCurrentPageNoChanged();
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
                    // The total is stored first as well. Example: changing PageSize from 2 to 5 on
                    // page 3 turns "3 / *" into "3 / 5".
                    this._pageSize = value;
                    this.OnPageSizeChanged();
                    this.NotifyPropertyChanged(_pageSizeChangeArgs);
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// コントロール初期化時の処理。
        /// </summary>
        /// <param name="controlType"></param>
        public override void Initialize(LayoutControlType controlType)
        {
            // The base initialization runs first, and the alignment and format below are then set
            // on top of it.
            base.Initialize(controlType);
            this.HorizontalAlignment = HorizontalAlignment.Center;
            this.VerticalAlignment = VerticalAlignment.Center;
            // Going through the setter means the display string is rebuilt if this changes the
            // stored format. With both page values at 0, the text becomes "0 / 0".
            this.NumberOfPagesFormat = NumberOfPagesFormat.CurrentSlashTotal;
        }

        /// <summary>
        /// 保存します。
        /// </summary>
        public override void Save()
        {
            if (this.Model == null)
            {
                // Created before base.Save, so the cast below finds a PageLabel to fill.
                this._model = new Domain.Model.PageLabel();
            }
            base.Save();
            Domain.Model.PageLabel pageNumLabel = this.Model as Domain.Model.PageLabel;
            if (pageNumLabel == null) { return; }
            pageNumLabel.Data.FormatType = BoxFormatType.Page;
            pageNumLabel.Data.DataType = BoxDataType.FixedItem;
            // The enum name is written, and Load reads it back with EnumHelper.Parse. Because the
            // setter maps the hyphen format to Current, that is the name saved in its place.
            pageNumLabel.Data.FormatString = this.NumberOfPagesFormat.ToString();
        }

        /// <summary>
        /// 読み込みます。
        /// </summary>
        protected override void Load()
        {
            base.Load();
            Domain.Model.PageLabel pageNumLabel = this.Model as Domain.Model.PageLabel;
            if (pageNumLabel == null) { return; }
            // Set only when the model is a PageLabel; DataType is then derived from it for
            // display.
            this.LayoutControlType = LayoutControlType.PageIndexLabel;
            this.DataType = LayoutControlTypeHelper.ToDisplayString(this.LayoutControlType);
            // The parsed value passes through the setter, so zero or the hyphen format loads as
            // Current and the display string is rebuilt.
            this.NumberOfPagesFormat = EnumHelper.Parse<NumberOfPagesFormat>(pageNumLabel.Data.FormatString);
        }

        /// <summary>
        /// ページ番号の書式指定の変更時。
        /// </summary>
        protected virtual void OnNumberOfPagesFormatChanged()
        {
            this.UpdateDisplayString();
        }

        /// <summary>
        /// ページ番号の変更時。
        /// </summary>
        protected virtual void OnCurrentPageNoChanged()
        {
            this.UpdateDisplayString();
        }

        /// <summary>
        /// 帳票総ページ数の変更時。
        /// </summary>
        protected virtual void OnPageSizeChanged()
        {
            this.UpdateDisplayString();
        }

        /// <summary>
        /// 表示文字列の変更時。
        /// </summary>
        protected override void OnDisplayStringChanged()
        {
            // Only a LeftAlignPanelViewModel parent is told; any other parent, or none, gets no
            // update.
            LeftAlignPanelViewModel parent = this.Parent as LeftAlignPanelViewModel;
            if (parent != null)
            {
                parent.UpdateDisplayString();
            }
        }

        /// <summary>
        /// 表示文字列の更新。
        /// </summary>
        private void UpdateDisplayString()
        {
            // ページ総数を文字列にして取得。
            string max = this.PageSize < this.CurrentPageNo ? "*" : this.PageSize.ToString();

            // 書式に合わせた表示文字列を取得します。
            switch (this.NumberOfPagesFormat)
            {
                // Example: page 3 of 5 gives "3 / 5". When PageSize is less than CurrentPageNo, as
                // with page 3 of 2, the total shows as "*" and the text is "3 / *".
                case NumberOfPagesFormat.CurrentSlashTotal:
                    this.DisplayString = this.CurrentPageNo.ToString() + " / " + max;
                    break;
                // This text is built only if NumberOfPagesFormat returns the hyphen format.
                case NumberOfPagesFormat.CurrentSlashTotalWithHyphen:
                    this.DisplayString = "- " + this.CurrentPageNo.ToString() + " / " + max + " -";
                    break;
                case NumberOfPagesFormat.Current:
                    // Only the page number is shown; PageSize is ignored.
                    this.DisplayString = this.CurrentPageNo.ToString();
                    break;
                // Any other format leaves DisplayString unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// ページ番号の書式指定の変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _numberOfPagesFormatChangeArgs
            = ObservableHelper.CreateArgs<PageNumLabelViewModel>(x => x.NumberOfPagesFormat);

        /// <summary>
        /// ページ番号の変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _currentPageNoChangeArgs
            = ObservableHelper.CreateArgs<PageNumLabelViewModel>(x => x.CurrentPageNo);

        /// <summary>
        /// 帳票総ページ数の変更情報。
        /// </summary>
        private static PropertyChangedEventArgs _pageSizeChangeArgs
            = ObservableHelper.CreateArgs<PageNumLabelViewModel>(x => x.PageSize);

        #endregion
    }
}
