/*
 * Shows a modal on-screen preview of a print job made of several PDF files, one page at a time,
 * with page stepping and fixed zoom steps. Show loads the first file that has a path, renders its
 * first page and opens the dialog. PageNext loads further files only when the last loaded page is
 * reached, and their pages are appended to one flat page index. Each render sizes the DocBox
 * picture box and its two shadow panels from the page's point size, the zoom step and the screen
 * DPI, and AdjustDocBox then places them in the scrolling content panel. On first activation the
 * form picks a zoom and size that fit 90% of the screen, and on closing every loaded document and
 * image is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using AppParts.Print.PdfPrintController.Properties;
using PdfiumViewer;

namespace AppParts.Print.PdfPrintController
{
    internal sealed class PreviewDialog : Form
    {
        #region Constants
        /// <summary>文書と外枠の差分</summary>
        private const int _DocBoxOffset = 5;

        /// <summary>影の幅</summary>
        private const int _DocBoxShadowOffset = 5;

        /// <summary>
        /// 最大レイアウトサイズ比
        /// 最大画面サイズから10%分小さくする
        /// </summary>
        private const float _MaxSizeRatio = 0.9f;

        /// <summary>
        /// Logical DPI of an unscaled screen; dividing the desktop DPI by it and multiplying back
        /// makes Resolution equal the actual screen DPI.
        /// </summary>
        private const float _ResolutionBase = 96.0f;
        #endregion

        #region Members

        /// <summary>
        /// Locates one page of the flat preview sequence: the loaded document it belongs to and its
        /// zero-based index inside that document. Every page of one file shares the same document
        /// object.
        /// </summary>
        private sealed class PDFPage
        {
            public PdfDocument _doc;
            public int _page;
            public PDFPage(PdfDocument doc, int page)
            {
                _doc = doc;
                _page = page;
            }
        }

        /// <summary>
        /// Every loaded page, keyed 0..Count-1 in load order, so a key is the preview page number;
        /// AddDocPages keeps the keys contiguous by using Count as the next key.
        /// </summary>
        private Dictionary<int, PDFPage>    _docPages = new Dictionary<int, PDFPage>();
        /// <summary>
        /// Zoom steps in ascending order; _curZoom indexes this list, and the button enabling, the
        /// clamping and the fit-to-screen search in PreviewDialog_Activated all depend on that
        /// order.
        /// </summary>
        private List<float>                 _zoomMags = new List<float>() { 0.33f, 0.50f, 0.66f, 0.75f, 1.00f, 1.25f, 1.50f, 1.75f, 2.00f, 3.00f };
        private bool                        _layoutInitialized = false;
        /// <summary>
        /// Index into _docPages of the page on screen; Show sets it to -1 so that the first
        /// PageNext lands on 0.
        /// </summary>
        private int                         _curPage = 0;
        private int                         _curZoom = 0;
        /// <summary>
        /// Index of the last file entry LoadDocument examined, whether or not it had a path; it is
        /// -1 before anything is loaded and is compared with GetDtoCount to tell whether more files
        /// remain.
        /// </summary>
        private int                         _lastLoadedIndex = 0;
        /// <summary>
        /// Full rendered page from PdfiumViewer, kept until the next render or closing; DocBox
        /// shows a separate copy made by DrawImage.
        /// </summary>
        private Image   _curImage = null;

        /// <summary>
        /// 印刷内でDispose(新規生成したもの)される
        /// </summary>
        private PdfFileManager _fileManager = null;

        private IWin32Window                _owner = null;
        /// <summary>
        /// Set by CancelMashingButton when a click is handled and cleared by the Application.Idle
        /// handler, so further clicks that arrive before the message loop goes idle are dropped.
        /// </summary>
        private bool                        _buttonProcessing = false;
        private const int                   _PrintPreviewHelpID = 590000;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel HeaderPanel;
        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.PictureBox DocBox;
        private System.Windows.Forms.Button ButtonHelp;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Button ButtonZoomIn;
        private System.Windows.Forms.Button ButtonZoomOut;
        private System.Windows.Forms.Button ButtonPageNext;
        private System.Windows.Forms.Button ButtonPagePrev;
        private System.Windows.Forms.Panel DocBoxShadowV;
        private System.Windows.Forms.Panel DocBoxShadowH;
        #endregion

        public MessageManager MsgMgr { get; private set; }

        #region Constructor

        /// <summary>
        /// 印刷プレビュー用コンストラクタ
        /// </summary>
        public PreviewDialog()
        {
            this.InitializeComponent();
            Application.Idle += (sender, e) => { _buttonProcessing = false; };
            this.MsgMgr = new MessageManager();
        }
        #endregion

        #region Public Event

        /// <summary>
        /// 印刷プレビュー用ダイアログ起動
        /// </summary>
        /// <param name="owner">親</param>
        public void Show(IWin32Window owner, PdfFileManager pdfFileManager, IntPtr nativePrintController)
        {
            this._layoutInitialized = false;
            this._owner = owner;
            this._fileManager = pdfFileManager;
            // Starting at -1 makes the pre-increment in LoadDocument read entry 0 first.
            this._lastLoadedIndex = -1;

            // Zoom starts at 1.00 (index 4); PreviewDialog_Activated may lower it to fit the
            // screen.
            this._curZoom = this._zoomMags.FindIndex(m => m == 1.0f);
            this._curPage = -1;

            // Loads files until one has a non-empty path. Null means no entry had a path, so the
            // dialog is never shown and the caller learns of it through MsgMgr.
            PdfDocument doc = LoadDocument();
            if (doc == null)
            {
                this.MsgMgr.IsShowNoDocumentMessage = true;
                return;
            }

            // Moves _curPage from -1 to 0 and renders page 0 before the dialog appears; if the
            // first file has only one page, the next file is loaded here as well.
            PageNext();
            UpdateZoomButtonStatus();

            this.Text = _WindowTitle;
            this.Icon = Resources.hanbai;
            NativeMethods.INativePrintControllerOnShowDialog(nativePrintController);
            // プレビュー描画
            ShowDialog(this._owner);
        }
        #endregion

        #region Properties
        private float ZoomMag { get { return _zoomMags[this._curZoom]; } }
        #endregion

        #region Event Handler
        /// <summary>
        /// Runs its body only on the first activation after Show, because Show resets the flag;
        /// later activations leave size and position alone.
        /// </summary>
        void PreviewDialog_Activated(object sender, EventArgs e)
        {
            if (!_layoutInitialized)
            {
                // fixWidth covers everything horizontal that is not page image: the form chrome
                // around ContentPanel, the offset, the shadow and a vertical scroll bar. fixHeight
                // does the same vertically.
                var fixWidth = this.Width - ContentPanel.Width + _DocBoxOffset + _DocBoxShadowOffset +
                                SystemInformation.VerticalScrollBarWidth;
                var fixHeight = this.Height - ContentPanel.Height + _DocBoxOffset + _DocBoxShadowOffset +
                                SystemInformation.HorizontalScrollBarHeight;

                // 最大サイズを求める
                var screen = Screen.FromControl(this);

                // Room left for the page image itself when the form fills 90% of the working area.
                var maxFormWidth = (int)(screen.WorkingArea.Width * _MaxSizeRatio) - fixWidth;
                var maxFormHeight = (int)(screen.WorkingArea.Height * _MaxSizeRatio) - fixHeight;

                // コンテンツサイズに合わせるためズームを調整
                if (maxFormWidth < DocBox.Width)
                {
                    // Ratio of the available width to the page width at the current zoom, which is
                    // 1.00 right after Show. Example: 900 available and a 1200-pixel page give
                    // 0.75; the first step above 0.75 is 1.00 at index 4, so index 3 (0.75) is
                    // chosen. This branch only runs when the ratio is below 1, so a larger step
                    // always exists and the loop always breaks. Only the width drives the zoom;
                    // the height is left to scrolling.
                    float memLowerZoomMag = (float)maxFormWidth / (float)DocBox.Width;
                    if (memLowerZoomMag < _zoomMags[0])
                    {
                        this._curZoom = 0;
                    }
                    else
                    {
                        for (int i = 0; i < _zoomMags.Count; i++)
                        {
                            if (_zoomMags[i] > memLowerZoomMag)
                            {
                                this._curZoom = Math.Max(i - 1, 0);
                                break;
                            }
                        }
                    }
                    // Re-renders at the new zoom so that DocBox.Width and Height used below
                    // reflect it.
                    RenderImage();
                    UpdateZoomButtonStatus();
                }
                // The form is never larger than the page needs, nor larger than the 90% limit.
                var width = Math.Min(DocBox.Width, maxFormWidth) + fixWidth;
                var height = Math.Min(DocBox.Height, maxFormHeight) + fixHeight;
                SetFormSize(new Size(maxFormWidth + fixWidth, maxFormHeight + fixHeight), new Size(width, height));
                // Centers the form using the working-area size, offset from the origin of the
                // screen bounds.
                this.Location = new Point(screen.Bounds.X + (screen.WorkingArea.Width - this.Width) / 2,
                    screen.Bounds.Y + (screen.WorkingArea.Height - this.Height) / 2);

                // init
                this._layoutInitialized = true;
            }
        }

        /// <summary>
        /// Applies formSize first. If ContentPanel still has scrolled content beyond its client
        /// area, the form grows by that overflow, but no further than maxSize. Example: 20 pixels
        /// of hidden width with 50 pixels of room grows the width by 20, and with only 8 pixels of
        /// room it grows by 8.
        /// </summary>
        private void SetFormSize(Size maxSize, Size formSize)
        {
            // フォームサイズ調整
            this.Width = formSize.Width;
            this.Height = formSize.Height;
            var diff = maxSize - formSize;

            Size surplus = ContentPanel.DisplayRectangle.Size - ContentPanel.ClientSize;
            if (0 < surplus.Width && 0 < diff.Width)
            {
                this.Width = formSize.Width + (Math.Min(surplus.Width, diff.Width));
            }
            if (0 < surplus.Height && 0 < diff.Height)
            {
                this.Height = formSize.Height + (Math.Min(surplus.Height, diff.Height));
            }
        }

        /// <summary>
        /// Releases every loaded PDF, the DocBox bitmap and the rendered page image.
        /// </summary>
        private void PreviewDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            DisposeDoc();
            DisposeDocBoxImage();
            RefreshCurrentImage(null);
        }

        private void ContentPanel_Resize(object sender, EventArgs e)
        {
            // リサイズ時に中央に持ってくる
            AdjustDocBox();
        }
        /// <summary>
        /// Every click handler routes through CancelMashingButton. An exception from paging,
        /// zooming or help is stored in MsgMgr.LatestException and the dialog closes, so the error
        /// reaches the caller after ShowDialog returns.
        /// </summary>
        private void ButtonPagePrev_Click(object sender, EventArgs e)
        {
            try
            {
                CancelMashingButton(PagePrev);
            }
            catch (Exception exc)
            {
                this.MsgMgr.LatestException = exc;
                Close();
            }
        }

        private void ButtonPageNext_Click(object sender, EventArgs e)
        {
            try
            {
                CancelMashingButton(PageNext);
            }
            catch (Exception exc)
            {
                this.MsgMgr.LatestException = exc;
                Close();
            }
        }

        private void ButtonZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                CancelMashingButton(ZoomOut);
            }
            catch (Exception exc)
            {
                this.MsgMgr.LatestException = exc;
                Close();
            }
        }

        private void ButtonZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                CancelMashingButton(ZoomIn);
            }
            catch (Exception exc)
            {
                this.MsgMgr.LatestException = exc;
                Close();
            }
        }

        /// <summary>
        /// Close has no try block; closing raises FormClosing, which disposes the documents.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            CancelMashingButton(Close);
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                CancelMashingButton(Help);
            }
            catch (Exception exc)
            {
                this.MsgMgr.LatestException = exc;
                Close();
            }
        }

        /// <summary>
        /// Runs clickHandler unless another click has been handled since the last idle. The flag is
        /// never cleared here, not even after an exception; only the Application.Idle handler
        /// clears it.
        /// </summary>
        private void CancelMashingButton(Action clickHandler)
        {
            if (this._buttonProcessing) return;
            this._buttonProcessing = true;
            clickHandler();
        }
        #endregion Event Handler

        #region Private Method
        /// <summary>
        /// Stays on page 0 when already there, but still refreshes the buttons and re-renders.
        /// </summary>
        private void PagePrev()
        {
            if (0 < this._curPage)
                this._curPage--;

            UpdatePageButtonStatus();
            RenderImage();
        }
        /// <summary>
        /// Reaching the last loaded page triggers loading of the next file, so the following page
        /// is normally already in _docPages when Next is pressed. Example: a 3-page first file
        /// gives keys 0 to 2, and stepping onto 2 appends the next file's pages as 3 onward.
        /// </summary>
        private void PageNext()
        {
            this._curPage++;

            if (this._curPage == this._docPages.Count - 1)
            {
                LoadDocument();
            }

            UpdatePageButtonStatus();
            RenderImage();
        }

        /// <summary>
        /// Clamped at the last step. If rendering or repositioning throws, the index is stepped
        /// back and the exception is swallowed, so the close path in the click handler is not
        /// reached.
        /// </summary>
        private void ZoomIn()
        {
            this._curZoom++;
            this._curZoom = Math.Min(this._curZoom, this._zoomMags.Count - 1);

            UpdateZoomButtonStatus();

            try
            {
                RenderImage();
                AdjustDocBox();
            }
            catch
            {
                // 実行時例外に関してはズームを戻す
                this._curZoom--;
            }
        }
        /// <summary>
        /// Clamped at step 0. An exception here propagates to ButtonZoomOut_Click, which closes the
        /// dialog.
        /// </summary>
        private void ZoomOut()
        {
            this._curZoom--;
            this._curZoom = Math.Max(this._curZoom, 0);

            UpdateZoomButtonStatus();

            RenderImage();
            AdjustDocBox();
        }

        private const string _WindowTitle = "プレビュー";

        /// <summary>
        /// Opens web help for _PrintPreviewHelpID, passing the owner's window handle when an owner
        /// was given and a zero handle otherwise.
        /// </summary>
        private void Help()
        {
            using (new Control())
            {
                new Obtato.CommonApp.CCProxy.CCProxySetup().Setup();
                Obtato.CommonApp.CCProxy.ShowWebHelp show = new Obtato.CommonApp.CCProxy.ShowWebHelp();
                IntPtr hwnd = (this._owner != null) ? this._owner.Handle : IntPtr.Zero;
                show.Execute(hwnd, null, _PrintPreviewHelpID);
            }
        }

        /// <summary>
        /// ページボタンの活性状況更新
        /// </summary>
        private void UpdatePageButtonStatus()
        {
            this.ButtonPagePrev.Enabled = 0 < this._curPage;
            // Next is enabled while loaded pages remain after the current one, or while there are
            // file entries LoadDocument has not yet examined.
            this.ButtonPageNext.Enabled = this._curPage < (this._docPages.Count - 1) || this._lastLoadedIndex < this._fileManager.Dto.GetDtoCount() - 1;
        }

        /// <summary>
        /// ズームボタンの活性状況更新
        /// </summary>
        private void UpdateZoomButtonStatus()
        {
            this.ButtonZoomOut.Enabled = 0 < this._curZoom;
            this.ButtonZoomIn.Enabled = this._curZoom < (this._zoomMags.Count - 1);
        }

        /// <summary>
        /// AutoScrollPosition is zero or negative, so adding it keeps DocBox at the same spot in
        /// the scrolled content. A page narrower than the panel is centered in the width left after
        /// the scroll bar, the margins and the offset. Example: a 580-pixel panel, a 400-pixel
        /// page, a 17-pixel scroll bar and 3-pixel margins give 5 + (580 - 400 - 28) / 2 = 81.
        /// Otherwise the page is pinned _DocBoxOffset from the scrolled edge. The height is handled
        /// the same way.
        /// </summary>
        private void AdjustDocBox()
        {
            if (DocBox.Width < ContentPanel.Width)
            {
                // 水平調整
                DocBox.Left = ContentPanel.AutoScrollPosition.X + _DocBoxOffset +
                              (ContentPanel.Width - DocBox.Width -
                               (SystemInformation.VerticalScrollBarWidth + DocBox.Margin.Left + DocBox.Margin.Right +
                                _DocBoxOffset)) / 2;
            }
            else
            {
                DocBox.Left = ContentPanel.AutoScrollPosition.X + _DocBoxOffset;
            }

            if (DocBox.Height < ContentPanel.Height)
            {
                // 垂直調整
                DocBox.Top = ContentPanel.AutoScrollPosition.Y + _DocBoxOffset +
                             (ContentPanel.Height - DocBox.Height -
                              (SystemInformation.HorizontalScrollBarHeight + DocBox.Margin.Top + DocBox.Margin.Bottom +
                               _DocBoxOffset)) / 2;
            }
            else
            {
                DocBox.Top = ContentPanel.AutoScrollPosition.Y + _DocBoxOffset;
            }

            // Shadow
            DocBoxShadowV.Left = DocBox.Right;
            DocBoxShadowV.Top = DocBox.Top + _DocBoxOffset;

            DocBoxShadowH.Left = DocBox.Left + _DocBoxOffset;
            DocBoxShadowH.Top = DocBox.Bottom;
        }

        /// <summary>
        /// Examines the entries after _lastLoadedIndex one at a time, skipping empty paths, and
        /// stops at the first file it opens, appending that file's pages. Returns null once every
        /// entry has been examined without opening one. Skipped entries still advance
        /// _lastLoadedIndex, so they are never revisited.
        /// </summary>
        private PdfDocument LoadDocument()
        {
            PdfDocument doc = null;
            while (doc == null && this._lastLoadedIndex < this._fileManager.Dto.GetDtoCount() - 1)
            {
                var filePath = this._fileManager.GetPdfFilePath(++this._lastLoadedIndex);
                if (!string.IsNullOrEmpty(filePath))
                {
                    doc = PdfDocument.Load(filePath);
                    AddDocPages(doc);
                }
            }

            return doc;
        }

        /// <summary>
        /// Appends each page of doc under the next free key, so the pages of later files follow
        /// those of earlier ones in one sequence.
        /// </summary>
        private void AddDocPages(PdfDocument doc)
        {
            if (doc != null)
            {
                for (int i = 0; i < doc.PageCount; ++i)
                {
                    this._docPages.Add(this._docPages.Count, new PDFPage(doc, i));
                }
            }
        }


        /// <summary>
        /// Sizes DocBox and both shadows from the page's point size at the current zoom and screen
        /// DPI, then renders the page at exactly that pixel size with the printing flag off.
        /// RefreshCurrentImage stores the render and disposes the previous one, and DrawImage
        /// copies it into DocBox. The dictionary lookup throws if _curPage is not a key.
        /// </summary>
        private void RenderImage()
        {
            // ページのimage取得
            var page = this._docPages[this._curPage];

            // ページサイズの取得
            var size = page._doc.PageSizes[page._page];

            int imageWidth = Point2Pixel(size.Width);
            int imageHeight = Point2Pixel(size.Height);

            // BOXと影は画面表示サイズ
            DocBox.Size = new Size(imageWidth, imageHeight);
            DocBoxShadowH.Size = new Size(imageWidth, _DocBoxShadowOffset);
            DocBoxShadowV.Size = new Size(_DocBoxShadowOffset, imageHeight);

            // Document Imageは印刷サイズ
            RefreshCurrentImage(page._doc.Render(page._page, imageWidth, imageHeight, Resolution, Resolution, false));

            // 表示部に描画
            DrawImage();
        }

        /// <summary>
        /// プレビュー描画処理
        /// </summary>
        private void DrawImage()
        {
            // If nothing has been rendered, or the image was already released on closing, DocBox
            // is left as it is.
            if (this._curImage == null)
            {
                return;
            }

            // Copies _curImage into a new bitmap the size of DocBox, drawn at the image's own size
            // from the top left. The old DocBox bitmap is disposed and replaced only after the
            // copy succeeds; on failure the new bitmap is disposed and the exception is rethrown.
            Bitmap docBoxShadow = null;

            try
            {
                // リサイズ
                docBoxShadow = new Bitmap(DocBox.Width, DocBox.Height);
                using (Graphics canvas = Graphics.FromImage(docBoxShadow))
                {
                    canvas.DrawImage(_curImage, 0, 0, _curImage.Width, _curImage.Height);
                }

                DisposeDocBoxImage();
                DocBox.Image = docBoxShadow;

            }
            catch
            {
                if (docBoxShadow != null)
                {
                    docBoxShadow.Dispose();
                }
                throw;
            }
        }

        /// <summary>
        /// PDF sizes are in points (1/72 inch). Example: a page 595 points wide at zoom 0.50 on a
        /// 96-DPI screen gives 595 × 0.5 × 96 / 72 = 396.67, which is truncated to 396.
        /// </summary>
        private int Point2Pixel(float p)
        {
            return (int)(p * ZoomMag * Resolution / 72.0f);
        }

        /// <summary>
        /// Disposes each document once, through its page-0 entry, because all pages of a file share
        /// one PdfDocument; then empties the page list.
        /// </summary>
        private void DisposeDoc()
        {
            foreach (var page in this._docPages.Values)
            {
                if (page._page == 0)
                {
                    page._doc.Dispose();
                }
            }
            this._docPages.Clear();
        }

        /// <summary>
        /// Clears DocBox.Image after disposing it, so the control never holds a disposed bitmap.
        /// </summary>
        private void DisposeDocBoxImage()
        {
            if (DocBox.Image != null)
            {
                DocBox.Image.Dispose();
                DocBox.Image = null;
            }
        }

        /// <summary>
        /// Takes ownership of newImage and disposes the one it replaces; passing null just releases
        /// the current image, as on closing.
        /// </summary>
        private void RefreshCurrentImage(Image newImage)
        {
            if (this._curImage != null)
            {
                this._curImage.Dispose();
            }
            this._curImage = newImage;
        }
        #endregion

        #region Static Member
        /// <summary>
        /// Works out to the desktop DPI: 96 × (DPI / 96). Example: at 120 DPI, a page 595 points
        /// wide at zoom 1.00 renders 991 pixels wide.
        /// </summary>
        private static float Resolution
        {
            get { return PreviewDialog._ResolutionBase*DPIRatio; }
        }

        /// <summary>
        /// Reads LOGPIXELSX (index 88) of the desktop device context and releases the DC straight
        /// away. Each access queries it again, so every Point2Pixel call repeats these native
        /// calls.
        /// </summary>
        private static float DPIRatio
        {
            get
            {
                var desktop = SafeNativeMethods.GetDC(IntPtr.Zero);
                var nlogpixelsxValue = SafeNativeMethods.GetDeviceCaps(desktop, 88);
                SafeNativeMethods.ReleaseDC(IntPtr.Zero, desktop);

                return nlogpixelsxValue/PreviewDialog._ResolutionBase;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes only the designer components; documents and images are released in
        /// PreviewDialog_FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// ContentPanel scrolls automatically and holds DocBox with its two shadow panels.
        /// ButtonClose is the form's CancelButton, so Escape also goes through ButtonClose_Click.
        /// Activated and FormClosing drive the first-time layout and the cleanup.
        /// </summary>
        private void InitializeComponent()
        {
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.ButtonZoomIn = new System.Windows.Forms.Button();
            this.ButtonZoomOut = new System.Windows.Forms.Button();
            this.ButtonPageNext = new System.Windows.Forms.Button();
            this.ButtonPagePrev = new System.Windows.Forms.Button();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.DocBox = new System.Windows.Forms.PictureBox();
            this.DocBoxShadowH = new System.Windows.Forms.Panel();
            this.DocBoxShadowV = new System.Windows.Forms.Panel();
            this.HeaderPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DocBox)).BeginInit();
            this.SuspendLayout();
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HeaderPanel.Controls.Add(this.ButtonHelp);
            this.HeaderPanel.Controls.Add(this.ButtonClose);
            this.HeaderPanel.Controls.Add(this.ButtonZoomIn);
            this.HeaderPanel.Controls.Add(this.ButtonZoomOut);
            this.HeaderPanel.Controls.Add(this.ButtonPageNext);
            this.HeaderPanel.Controls.Add(this.ButtonPagePrev);
            this.HeaderPanel.Location = new System.Drawing.Point(2, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(580, 34);
            this.HeaderPanel.TabIndex = 0;
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Location = new System.Drawing.Point(500, 5);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(90, 23);
            this.ButtonHelp.TabIndex = 5;
            this.ButtonHelp.Text = "ヘルプ";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // ButtonClose
            // 
            this.ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonClose.Location = new System.Drawing.Point(399, 5);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(90, 23);
            this.ButtonClose.TabIndex = 4;
            this.ButtonClose.Text = "閉じる(&C)";
            this.ButtonClose.UseVisualStyleBackColor = true;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // ButtonZoomIn
            // 
            this.ButtonZoomIn.Location = new System.Drawing.Point(298, 5);
            this.ButtonZoomIn.Name = "ButtonZoomIn";
            this.ButtonZoomIn.Size = new System.Drawing.Size(90, 23);
            this.ButtonZoomIn.TabIndex = 3;
            this.ButtonZoomIn.Text = "拡大(&I)";
            this.ButtonZoomIn.UseVisualStyleBackColor = true;
            this.ButtonZoomIn.Click += new System.EventHandler(this.ButtonZoomIn_Click);
            // 
            // ButtonZoomOut
            // 
            this.ButtonZoomOut.Location = new System.Drawing.Point(202, 5);
            this.ButtonZoomOut.Name = "ButtonZoomOut";
            this.ButtonZoomOut.Size = new System.Drawing.Size(90, 23);
            this.ButtonZoomOut.TabIndex = 2;
            this.ButtonZoomOut.Text = "縮小(&O)";
            this.ButtonZoomOut.UseVisualStyleBackColor = true;
            this.ButtonZoomOut.Click += new System.EventHandler(this.ButtonZoomOut_Click);
            // 
            // ButtonPageNext
            // 
            this.ButtonPageNext.Location = new System.Drawing.Point(106, 5);
            this.ButtonPageNext.Name = "ButtonPageNext";
            this.ButtonPageNext.Size = new System.Drawing.Size(90, 23);
            this.ButtonPageNext.TabIndex = 1;
            this.ButtonPageNext.Text = "次ページ(&N)";
            this.ButtonPageNext.UseVisualStyleBackColor = true;
            this.ButtonPageNext.Click += new System.EventHandler(this.ButtonPageNext_Click);
            // 
            // ButtonPagePrev
            // 
            this.ButtonPagePrev.Location = new System.Drawing.Point(10, 5);
            this.ButtonPagePrev.Name = "ButtonPagePrev";
            this.ButtonPagePrev.Size = new System.Drawing.Size(90, 23);
            this.ButtonPagePrev.TabIndex = 0;
            this.ButtonPagePrev.Text = "前ページ(&P)";
            this.ButtonPagePrev.UseVisualStyleBackColor = true;
            this.ButtonPagePrev.Click += new System.EventHandler(this.ButtonPagePrev_Click);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentPanel.AutoScroll = true;
            this.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ContentPanel.Controls.Add(this.DocBox);
            this.ContentPanel.Controls.Add(this.DocBoxShadowH);
            this.ContentPanel.Controls.Add(this.DocBoxShadowV);
            this.ContentPanel.Location = new System.Drawing.Point(4, 35);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(580, 520);
            this.ContentPanel.TabIndex = 1;
            this.ContentPanel.Resize += new System.EventHandler(this.ContentPanel_Resize);
            // 
            // DocBox
            // 
            this.DocBox.BackColor = System.Drawing.Color.White;
            this.DocBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DocBox.Location = new System.Drawing.Point(0, 0);
            this.DocBox.Name = "DocBox";
            this.DocBox.Size = new System.Drawing.Size(512, 281);
            this.DocBox.TabIndex = 0;
            this.DocBox.TabStop = false;
            // 
            // DocBoxShadowH
            // 
            this.DocBoxShadowH.BackColor = System.Drawing.Color.DarkGray;
            this.DocBoxShadowH.Location = new System.Drawing.Point(273, 296);
            this.DocBoxShadowH.Name = "DocBoxShadowH";
            this.DocBoxShadowH.Size = new System.Drawing.Size(239, 19);
            this.DocBoxShadowH.TabIndex = 2;
            // 
            // DocBoxShadowV
            // 
            this.DocBoxShadowV.BackColor = System.Drawing.Color.DarkGray;
            this.DocBoxShadowV.Location = new System.Drawing.Point(518, 32);
            this.DocBoxShadowV.Name = "DocBoxShadowV";
            this.DocBoxShadowV.Size = new System.Drawing.Size(18, 283);
            this.DocBoxShadowV.TabIndex = 1;
            // 
            // PreviewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonClose;
            this.ClientSize = new System.Drawing.Size(584, 561);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.HeaderPanel);
            this.MinimizeBox = false;
            this.Name = "PreviewDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PreviewDialog";
            this.Activated += new System.EventHandler(this.PreviewDialog_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewDialog_FormClosing);
            this.HeaderPanel.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DocBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
