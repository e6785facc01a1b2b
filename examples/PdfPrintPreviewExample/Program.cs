// Plays the host's print controller: hands the PDF files of a print job to the PDF print
// controller and opens its preview. Usage: PdfPrintPreviewExample.exe a.pdf [b.pdf ...]
// (under Mono: xvfb-run -a mono PdfPrintPreviewExample.exe a.pdf b.pdf). No native print
// controller exists here, so none is handed in.
using System;
using System.Windows.Forms;
using AppParts.Print.PdfPrintController;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: PdfPrintPreviewExample.exe a.pdf [b.pdf ...]");
            return 2;
        }

        var msg = PdfPrintEntry.ShowPreview(null, args, IntPtr.Zero);

        if (msg.IsShowNoDocumentMessage) Console.WriteLine("No document to preview.");
        if (msg.LatestException != null) Console.WriteLine("Preview ended with an error: " + msg.LatestException.Message);
        return msg.LatestException == null ? 0 : 1;
    }
}
