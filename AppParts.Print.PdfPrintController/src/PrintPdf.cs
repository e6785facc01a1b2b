/*
 * Sends a set of PDF files to a printer or, when the progress dialog asks for PDF output, copies
 * them to destination paths. For printing, a single PrintDocument job covers every file:
 * PdfPrintPage prints the current page of the open PdfDocument, then moves to the next page or
 * loads the next file that has a path, setting HasMorePages until nothing remains. Pages are drawn
 * as vectors or, for High and Binarize quality, as a bitmap capped at 720 DPI that Binarize also
 * thresholds to black and white. The owner dialog supplies the file paths, the cancellation and
 * the progress reporting throughout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using AppParts.Print.PdfPrintController.Properties;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using PdfiumViewer;

namespace AppParts.Print.PdfPrintController
{
    sealed class PrintPdf
    {
        #region Constants
        /// <summary>
        /// 印刷時のデフォルト解像度
        /// ※通常、"System.Windows.Forms.SystemInformation.TerminalServerDpi"のような環境値を使用するが、
        /// "プリンター機能を有しない.pdf出力ポート"などから出力する際は、
        /// "System.Windows.Forms.SystemInformation.TerminalServerDpi"が0になる可能性があるため、定数設定する。
        /// </summary>
        private const int _DefaultPrinterDpi = 400;

        /// <summary>
        /// 印刷時のイメージ解像度最大値
        /// </summary>
        private const float _MaxImageDpi = 720f;

        /// <summary>
        /// 都度ロード処理を行うPDFファイルのサイズ
        /// </summary>
        private const long _NormalProcFileSize = 20 * 1024 * 1024; // 20M Bytes

        /// <summary>
        /// 分割PDFに関するCG向けのページ数
        /// </summary>
        private const int _SplitPageNum = 10;
        #endregion Constants

        /// <summary>
        /// Progress dialog that supplies paths, settings and cancellation; PrintOut sets it, and
        /// every other method relies on it.
        /// </summary>
        private PrintProgressDialog _owner = null;

        private AdditionalPrintQuality _additionalQuality;
        private double _additionalQualityBinaryThreshold;
        private PdfDocument pdfDoc = null;
        /// <summary>
        /// Zero-based page within pdfDoc; it is reset to 0 whenever a new file is loaded.
        /// </summary>
        private int curPage = 0;

        /// <summary>
        /// Next file entry GetPdfFilePath will examine; after a path is returned it points one past
        /// that entry.
        /// </summary>
        private int _dtoIndex = 0;
        /// <summary>
        /// 印刷中のファイルパス情報
        /// </summary>
        private string _currentFilePath;

        /// <summary>
        /// ファイル分割フラグ
        /// </summary>
        private bool _isFileSplit = false;

        /// <summary>
        /// XDocument印刷時、YMを作り出すコントローラ等でのキャンセル可否
        /// </summary>
        public bool IsCanceledOnVirtualPrinter { get; private set; }

        #region 印刷
        /// <summary>
        /// 印刷する。
        /// </summary>
        public void PrintOut(PrintProgressDialog owner, AdditionalPrintQuality additionalQuality, double additionQualityBinaryThreshold)
        {
            this._owner = owner;

            this._additionalQuality = additionalQuality;
            this._additionalQualityBinaryThreshold = additionQualityBinaryThreshold;

            // IsOutputPdf selects copying the files as they are instead of printing them.
            if (!_owner.IsOutputPdf)    // プリンターなら
            {
                #region 印刷デバイス
                try
                {
                    ToPrintDevice(_owner.PageSetting);
                }
                catch (Exception)
                {
                    throw;
                }
                #endregion
            }
            else
            {
                #region ファイルストレージ
                try
                {
                    ToFileStorage();
                }
                catch (Exception)
                {
                    throw;
                }
                #endregion
            }
        }

        /// <summary>
        /// 印刷デバイスへと印刷します。
        /// </summary>
        private void ToPrintDevice(PageSettings pageSettings)
        {
            this._dtoIndex = 0;

            // 最初のPDFファイル取得
            this._currentFilePath = GetPdfFilePath();
            // No file entry had a path, so nothing is printed and the owner is told to show its
            // no-document message.
            if (string.IsNullOrEmpty(this._currentFilePath))
            {
                _owner.MsgMgr.IsShowNoDocumentMessage = true;
                return;
            }

            // ドキュメント読み込み
            this.pdfDoc = PdfDocument.Load(this._currentFilePath);
            this.curPage = 0;

            // 対象ファイルが大きいかどうか
            this.DecideToSplitFileOrNot();

            // 印刷設定
            PrintDocument doc = null;
            try
            {
                doc = new PrintDocument();
                doc.PrinterSettings = pageSettings.PrinterSettings;
                doc.DefaultPageSettings = pageSettings;
                doc.PrintController = new StandardPrintController();
                doc.DocumentName = _owner.DocumentName;
                // Print runs synchronously, raising PrintPage once per page until HasMorePages is
                // false or Cancel is set, and then raises EndPrint.
                doc.PrintPage += this.PdfPrintPage;
                doc.EndPrint += this.PdfEndPrint;
                doc.Print();
            }
            finally
            {
                // ドキュメント破棄
                DisposePdfDocument();

                if (doc != null)
                {
                    doc.Dispose();
                }
            }
        }

        /// <summary>
        /// 対象ファイルのサイズをチェックします。
        /// </summary>
        private void DecideToSplitFileOrNot()
        {
            FileInfo file = new FileInfo(_currentFilePath);
            // Files over 20 MB (20,971,520 bytes) are reopened every ten pages by
            // ClearResourceAndReopenDocument.
            this._isFileSplit = (file.Length > _NormalProcFileSize);
        }

        /// <summary>
        /// ドキュメントを破棄します。
        /// </summary>
        private void DisposePdfDocument()
        {
            if (this.pdfDoc != null)
            {
                this.pdfDoc.Dispose();
                this.pdfDoc = null;
            }
        }

        /// <summary>
        /// PDF印刷後処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PdfEndPrint(object sender, PrintEventArgs e)
        {
            // True only when the job ends with a document still open. Normal completion and this
            // class's own cancellation both dispose pdfDoc first, so a non-null document means the
            // job stopped some other way.
            this.IsCanceledOnVirtualPrinter = (this.pdfDoc != null);
            DisposePdfDocument();
        }

        /// <summary>
        /// PDF印刷行為
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PdfPrintPage(object sender, PrintPageEventArgs e)
        {
            // 印刷 Document
            PrintDocument doc = sender as PrintDocument;

            float dpiX = e.Graphics.DpiX;
            float dpiY = e.Graphics.DpiY;

            // A zero DPI on one axis takes the other axis's value, and two zeros fall back to 400.
            // Example: X 0 and Y 600 give 600 × 600, and both 0 give 400 × 400.
            dpiX = ((dpiX == 0) ? ((dpiY != 0) ? dpiY : _DefaultPrinterDpi) : dpiX);  // 印刷DPI
            dpiY = ((dpiY == 0) ? ((dpiX != 0) ? dpiX : _DefaultPrinterDpi) : dpiY);  // 印刷DPI

            // バー更新 アクセスログの関係で-1する
            _owner.ReportProgress((this._dtoIndex - 1));

            // ページサイズ
            SizeF pageSize = this.pdfDoc.PageSizes[this.curPage];

            // ページ描画サイズ
            int cx = (int)(pageSize.Width * dpiX / 72);
            // cx and cy are the page size in device pixels, points × DPI / 72; a page 612 points
            // wide at 600 DPI gives 5100. The progress reported above is _dtoIndex - 1, the entry
            // of the file being printed, because GetPdfFilePath leaves _dtoIndex one past it.
            int cy = (int)(pageSize.Height * dpiY / 72);

            // PrintableArea is in hundredths of an inch and describes portrait orientation, so its
            // X and Y are swapped for landscape.
            float leftMargin = doc.DefaultPageSettings.PrintableArea.X;
            float topMargin = doc.DefaultPageSettings.PrintableArea.Y;
            if (doc.DefaultPageSettings.Landscape)
            {
                // Landscapeで印刷する場合、Portrate扱いになっている。
                // 「DefailtPageSetting.PrintableAreaから取得できる値はPortrate（印刷方向を知らない）方向のものです。
                //   よって、用紙をLandscapeで印刷するかどうかの設定を知りたい場合にはDefailt.Landscapeの値を取得して判断して下さい。」
                // とある。
                float tmpMargin = leftMargin;
                leftMargin = topMargin;
                topMargin = tmpMargin;
            }

            // 余白分で印刷位置をずらす。
            int imageOffsetX = -(int)(leftMargin * dpiX / 100.0f);
            int imageOffsetY = -(int)(topMargin * dpiY / 100.0f);

            // 描画
            RenderDocument(e.Graphics, cx, cy, dpiX, dpiY, imageOffsetX, imageOffsetY);

            // Cancellation is checked only after the page has been drawn; disposing here leaves
            // pdfDoc null for PdfEndPrint.
            if (_owner.CancellationPending)
            {
                DisposePdfDocument();
                e.Cancel = true;
                return;
            }

            this.curPage++;
            // More pages remain in this file: the file may be reopened to free memory, and another
            // page is requested.
            if (this.curPage < this.pdfDoc.PageCount)
            {
                ClearResourceAndReopenDocument();

                e.HasMorePages = true;
            }
            else
            {
                // This file is finished: the next entry with a path is opened, or the job ends
                // when none is left.
                DisposePdfDocument();

                // 1PDFの印刷は終了。次のPDF情報
                this._currentFilePath = GetPdfFilePath();
                if (string.IsNullOrEmpty(this._currentFilePath))
                {
                    e.HasMorePages = false;
                    return;
                }

                // ドキュメントをリロード
                this.pdfDoc = PdfDocument.Load(this._currentFilePath);
                this.curPage = 0;
                this.DecideToSplitFileOrNot();

                e.HasMorePages = true;
            }
        }

        /// <summary>
        /// For a file flagged as large, on every tenth page (10, 20, ...) this disposes the
        /// document, forces a full collection including pending finalizers, and reopens the same
        /// file. curPage is kept, so printing resumes on the same page.
        /// </summary>
        private void ClearResourceAndReopenDocument()
        {
            // CG印刷低速現象への回避策
            if (this._isFileSplit && this.curPage % _SplitPageNum == 0)
            {
                this.DisposePdfDocument();

                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                this.pdfDoc = PdfDocument.Load(this._currentFilePath);
            }
        }

        private void RenderDocument(Graphics g, int cx, int cy, float dpiX, float dpiY, int imageOffsetX, int imageOffsetY)
        {
            // High and Binarize rasterize the page first; any other quality lets PdfiumViewer draw
            // straight into the printer Graphics at the full DPI.
            if (this._additionalQuality == AdditionalPrintQuality.High ||
                this._additionalQuality == AdditionalPrintQuality.Binarize)
            {
                // 印刷XRESが上限超えてた際対応
                float x = Math.Min(dpiX, _MaxImageDpi);
                float y = Math.Min(dpiY, _MaxImageDpi);

                // The bitmap shrinks when the printer DPI exceeds 720. Example: a width of 10200
                // pixels at 1200 DPI becomes 10200 × 720 / 1200 = 6120 pixels, which is stretched
                // back to cx on paper.
                int w = (dpiX > _MaxImageDpi) ? (int)((float)cx * _MaxImageDpi / dpiX) : cx;
                int h = (dpiY > _MaxImageDpi) ? (int)((float)cy * _MaxImageDpi / dpiY) : cy;

                using (var i = this.pdfDoc.Render(this.curPage, w, h, x, y, PdfRenderFlags.ForPrinting))
                {
                    if (this._additionalQuality == AdditionalPrintQuality.Binarize)
                    {
                        using (var bw = ThresholdImage(i, this._additionalQualityBinaryThreshold))
                        {
                            // Pixel units make the target rectangle match the device-pixel sizes
                            // cx and cy computed from the DPI.
                            g.PageUnit = GraphicsUnit.Pixel;
                            g.DrawImage(bw, new Rectangle(imageOffsetX, imageOffsetY, cx, cy));
                        }
                    }
                    else
                    {
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.DrawImage(i, new Rectangle(imageOffsetX, imageOffsetY, cx, cy));
                    }
                }
            }
            else
            {
                this.pdfDoc.Render(this.curPage, g, dpiX, dpiY, new System.Drawing.Rectangle(imageOffsetX, imageOffsetY, cx, cy), true);
            }
        }

        #region Static Member
        /// <summary>
        /// Decodes the image's encoded bytes as 8-bit grayscale and applies a binary threshold at
        /// fThresh × 255: pixels above it become 255 and all others 0, so fThresh is a fraction
        /// from 0 to 1, and 0.5 gives a cut-off of 127.5. The returned Bitmap is new, and the
        /// caller disposes it.
        /// </summary>
        private static Bitmap ThresholdImage(Image image, double fThresh)
        {
            using (var src = Mat.FromImageData(ImageToByteArray(image), ImreadModes.Grayscale))
            using (var dst = new Mat(image.Width, image.Height, MatType.CV_8UC1))
            {
                Cv2.Threshold(src, dst, fThresh*255, 255, ThresholdTypes.Binary);
                return dst.ToBitmap();
            }
        }

        /// <summary>
        /// ImageConverter produces the image's encoded file bytes, which Mat.FromImageData then
        /// decodes.
        /// </summary>
        private static byte[] ImageToByteArray(Image img)
        {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }
        #endregion Static Member

        /// <summary>
        /// 印刷対象の次のPdfファイルのパスを取得する。
        /// </summary>
        /// <returns></returns>
        private string GetPdfFilePath()
        {
            // Returns the first non-empty path from _dtoIndex onward, advancing past every entry
            // it examines. It returns an empty string once the entries run out, which PdfPrintPage
            // treats as the end of the job.
            string filePath = string.Empty;

            while (this._dtoIndex < _owner.GetDtoCount())
            {
                filePath = _owner.GetPdfFilePath(this._dtoIndex++);
                if (!string.IsNullOrEmpty(filePath))
                {
                    break;
                }
            }

            return filePath;
        }
        #endregion

        #region ファイルストレージ
        /// <summary>
        /// ファイルストレージに対して保存します。
        /// </summary>
        private void ToFileStorage()
        {
            CopyPdfFiles(_owner.DstPdfFiles);
        }
        #endregion

        /// <summary>
        /// データ格納に必要なファイルをコピーする。
        /// </summary>
        /// <param name="filePathList">Key : コピー元ファイルのインデックス; Value : コピー先ファイルパス</param>
        private void CopyPdfFiles(Dictionary<int, string> filePathList)
        {
            // no data の場合フラグを立てる
            bool isNoDocumentFlag = true;
            int index = 0;

            // Each key is a source file entry and each value its destination. Existing destination
            // files are overwritten, and progress advances for every entry, including those
            // without a source path.
            foreach (KeyValuePair<int, string> fileData in filePathList)
            {
                if (_owner.CancellationPending)
                {
                    // Cancellation returns before the no-document flag is set, so the flag keeps
                    // its earlier value.
                    return;
                }

                // 入力ファイル情報の取得
                string inFilePath = _owner.GetPdfFilePath(fileData.Key);

                // nodataでない
                if (!string.IsNullOrEmpty(inFilePath))
                {
                    File.Copy(inFilePath, fileData.Value, true);
                    isNoDocumentFlag = false;
                }

                _owner.ReportProgress(index++);
            }
            // 遅延処理だから。ここでフラグを立てておく
            _owner.MsgMgr.IsShowNoDocumentMessage = isNoDocumentFlag;
        }
    }
}
