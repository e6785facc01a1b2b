using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace AppParts.Print.PdfPrintController
{
    /// <summary>
    /// Entry the host's print controller calls: preview, or print / PDF output, of the PDF files
    /// of one print job. Each returns what the dialog left for the host to tell the user.
    /// </summary>
    public static class PdfPrintEntry
    {
        /// <summary>
        /// Shows the preview of the files, paging across them. nativePrintController may be zero.
        /// </summary>
        public static MessageManager ShowPreview(IWin32Window owner, IList<string> pdfFiles, IntPtr nativePrintController)
        {
            using (var dialog = new PreviewDialog())
            {
                dialog.Show(owner, new PdfFileManager(pdfFiles), nativePrintController);
                return dialog.MsgMgr;
            }
        }

        /// <summary>
        /// Prints the files in one job to the printer of pageSettings or, where dstPdfFiles is given
        /// (key: index in pdfFiles, value: destination path), copies them to PDF output files.
        /// </summary>
        public static MessageManager PrintOut(IWin32Window owner, IList<string> pdfFiles, string documentName, PageSettings pageSettings,
                                              Dictionary<int, string> dstPdfFiles, AdditionalPrintQuality additionalQuality, double binaryThreshold)
        {
            using (var dialog = new PrintProgressDialog(new PdfFileManager(pdfFiles), documentName, pageSettings, dstPdfFiles))
            {
                dialog.Run(owner, additionalQuality, binaryThreshold);
                return dialog.MsgMgr;
            }
        }
    }
}
