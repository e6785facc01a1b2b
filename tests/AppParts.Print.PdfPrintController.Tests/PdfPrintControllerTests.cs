/*
 * Tests PdfPrintEntry's preview and output entry points against small PDFs that MakePdf writes
 * into a temp folder made for each test. The preview tests go through RunPreview, which starts a
 * WinForms timer before calling ShowPreview. On each tick the timer finds the visible preview form
 * and runs one step that reads or clicks its named controls. Once a step returns false the form is
 * closed, which lets ShowPreview return its message. The output tests call PrintOut directly and
 * compare the output files byte for byte with the inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AppParts.Print.PdfPrintController;
using Xunit;

namespace AppParts.Print.PdfPrintController.Tests
{
    // Run under Xvfb (xvfb-run -a dotnet test ...): the dialogs are real WinForms windows.
    public class PdfPrintControllerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own folder; the
        /// constructor creates it and Dispose deletes it recursively, together with any output
        /// files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pdfprint-" + Guid.NewGuid().ToString("N"));

        public PdfPrintControllerTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>Writes a PDF with one page per size (points), each with a filled square.</summary>
        private string MakePdf(string name, params Size[] pages)
        {
            // Objects are numbered from 1 in list order: 1 is the catalog, 2 the page tree, 3..2+n
            // the pages and 3+n..2+2n their content streams. With two pages, Kids is "[3 0 R 4 0
            // R]" and the pages point at contents 5 and 6.
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (3 + i) + " 0 R")) + "] /Count " + pages.Length + " >>" };
            for (int i = 0; i < pages.Length; i++)
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + pages[i].Width + " " + pages[i].Height + "] /Contents " + (3 + pages.Length + i) + " 0 R >>");
            foreach (var p in pages)
            {
                // Fills a black rectangle at (20,20) that is half the page size, using integer
                // division; 300x400 gives "20 20 150 200 re f".
                var s = "0 0 0 rg 20 20 " + p.Width / 2 + " " + p.Height / 2 + " re f";
                // /Length is the character count, which equals the byte count because the file is
                // written as ASCII.
                objs.Add("<< /Length " + s.Length + " >>\nstream\n" + s + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            // Each object's offset is recorded before it is appended, since the xref table must
            // give where each "n 0 obj" starts.
            for (int i = 0; i < objs.Count; i++) { offsets.Add(pdf.Length); pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = pdf.Length;
            // The subsection starts at object 0 and counts objs+1 entries, because entry 0 is the
            // fixed free-list head.
            pdf.Append("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            // Ten-digit offset, five-digit generation and "n" make the fixed 20-byte in-use entry,
            // including the space before the newline.
            foreach (var o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            // startxref gives the offset of the "xref" keyword, recorded before the table was
            // appended.
            pdf.Append("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        /// <summary>Runs one step per timer tick on the open preview (the loop goes idle between clicks), then closes it.</summary>
        private static MessageManager RunPreview(IList<string> files, Func<Form, bool> step)
        {
            // This is the WinForms timer, so Tick runs on the UI thread's message loop and keeps
            // firing while the preview dialog is showing.
            var timer = new Timer { Interval = 50 };
            Exception failure = null;
            timer.Tick += (s, e) =>
            {
                // Ticks that come before the preview is visible find no form and do nothing, so
                // the step only ever sees the open preview.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "プレビュー");
                if (form == null) return;
                bool more;
                // An exception from the step is kept rather than thrown into the message loop, and
                // is rethrown after ShowPreview returns.
                try { more = step(form); } catch (Exception ex) { failure = ex; more = false; }
                // The timer is stopped before the form is closed so that no later tick runs a step
                // against a closing form.
                if (!more) { timer.Stop(); form.Close(); }
            };
            timer.Start();
            try
            {
                var msg = PdfPrintEntry.ShowPreview(null, files, IntPtr.Zero);
                if (failure != null) throw failure;
                return msg;
            }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Searches nested controls too; Single throws when the name matches no control or more
        /// than one.
        /// </summary>
        private static Control Find(Form form, string name) { return form.Controls.Find(name, true).Single(); }

        /// <summary>
        /// Converts PDF points (1/72 inch) to screen pixels at a zoom, truncating; at 96 DPI, 595
        /// points at zoom 1 give 595*96/72 = 793.3, so 793.
        /// </summary>
        private static int Pixels(float points, float zoom)
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero)) return (int)(points * zoom * g.DpiX / 72.0f);
        }

        [Fact]
        public void PreviewPagesAcrossFilesAtTheirOwnSizes()
        {
            // The empty entry between the two files adds no page, so three pages in all are
            // expected: 595x842, 842x595 and 300x400.
            var files = new[] { MakePdf("a.pdf", new Size(595, 842), new Size(842, 595)), "", MakePdf("b.pdf", new Size(300, 400)) };
            var widths = new List<int>();
            bool prevEnabledAtEnd = false;

            var msg = RunPreview(files, form =>
            {
                widths.Add(Find(form, "DocBox").Width);
                var next = (Button)Find(form, "ButtonPageNext");
                // Each tick records the shown page's width before checking Next, so the last page
                // is recorded once and the run stops there. Three ticks give three widths.
                if (!next.Enabled) { prevEnabledAtEnd = Find(form, "ButtonPagePrev").Enabled; return false; }
                next.PerformClick();
                return true;
            });

            Assert.Null(msg.LatestException);
            // Each page is laid out at its own MediaBox width, including the landscape page and
            // the page from the second file.
            Assert.Equal(new[] { Pixels(595, 1f), Pixels(842, 1f), Pixels(300, 1f) }, widths);
            Assert.True(prevEnabledAtEnd);
        }

        [Fact]
        public void ZoomStopsAtItsLimits()
        {
            var files = new[] { MakePdf("a.pdf", new Size(300, 400)) };
            var seen = new List<int>();
            var enabledAtLimit = new List<bool>();
            int clicks = 0;

            RunPreview(files, form =>
            {
                var zoomIn = (Button)Find(form, "ButtonZoomIn");
                var zoomOut = (Button)Find(form, "ButtonZoomOut");
                // Twelve clicks in each direction are taken as enough to reach each zoom limit;
                // the width is read after the 12th and 24th clicks, and the 25th tick ends the
                // run.
                if (clicks < 12) { zoomIn.PerformClick(); }
                else if (clicks < 24) { zoomOut.PerformClick(); }
                else return false;
                clicks++;
                if (clicks == 12 || clicks == 24) seen.Add(Find(form, "DocBox").Width);
                if (clicks == 12) enabledAtLimit.Add(zoomIn.Enabled);
                if (clicks == 24) enabledAtLimit.Add(zoomOut.Enabled);
                return true;
            });

            // The zoom range is 0.33 to 3.0: at the limits the 300-point page measures Pixels(300,
            // 3.0f) and Pixels(300, 0.33f), and the button for that direction is disabled.
            Assert.Equal(new[] { Pixels(300, 3.0f), Pixels(300, 0.33f) }, seen);
            Assert.Equal(new[] { false, false }, enabledAtLimit);
        }

        [Fact]
        public void HelpOpensThePreviewTopic()
        {
            // Only lines added after this count are searched, so entries left in the record by
            // earlier runs cannot satisfy the assertion.
            var before = File.Exists(Obtato.CommonApp.CCProxy.ShownPages.RecordPath) ? File.ReadAllLines(Obtato.CommonApp.CCProxy.ShownPages.RecordPath).Length : 0;
            bool clicked = false;

            var msg = RunPreview(new[] { MakePdf("a.pdf", new Size(300, 400)) }, form =>
            {
                if (clicked) return false;
                ((Button)Find(form, "ButtonHelp")).PerformClick();
                // The assignment sets the flag and returns true, so one more tick comes; that tick
                // returns false and closes the form.
                return clicked = true;
            });

            Assert.Null(msg.LatestException);
            // Other test assemblies may add lines to the same record meanwhile.
            Assert.Contains("help 590000 ", File.ReadAllLines(Obtato.CommonApp.CCProxy.ShownPages.RecordPath).Skip(before));
        }

        [Fact]
        public void PreviewWithNoDocumentIsNotShown()
        {
            // No timer is started here, so this call returns without any step closing a form; with
            // only an empty and a null entry there is no document to show.
            var msg = PdfPrintEntry.ShowPreview(null, new[] { "", null }, IntPtr.Zero);

            Assert.True(msg.IsShowNoDocumentMessage);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible);
        }

        [Fact]
        public void PdfOutputCopiesEachFileWithData()
        {
            var a = MakePdf("a.pdf", new Size(595, 842));
            var b = MakePdf("b.pdf", new Size(300, 400), new Size(300, 400));
            var dst = new Dictionary<int, string> { { 0, Path.Combine(_dir, "out0.pdf") }, { 1, Path.Combine(_dir, "out1.pdf") }, { 2, Path.Combine(_dir, "out2.pdf") } };

            // The dictionary maps positions in the file list to output paths; position 1 is empty
            // and gets no output.
            var msg = PdfPrintEntry.PrintOut(null, new[] { a, "", b }, "doc", null, dst, AdditionalPrintQuality.Normal, 0.5);

            Assert.Null(msg.LatestException);
            Assert.False(msg.IsShowNoDocumentMessage);
            // Each PDF with data is written out unchanged: the output bytes equal the input bytes.
            Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(dst[0]));
            Assert.False(File.Exists(dst[1]));
            Assert.Equal(File.ReadAllBytes(b), File.ReadAllBytes(dst[2]));
        }

        [Fact]
        public void PdfOutputWithNoDataSaysNoDocument()
        {
            // With only an empty entry, PrintOut reports that there is no document and writes no
            // output file.
            var msg = PdfPrintEntry.PrintOut(null, new[] { "" }, "doc", null, new Dictionary<int, string> { { 0, Path.Combine(_dir, "out.pdf") } },
                                             AdditionalPrintQuality.Normal, 0.5);

            Assert.True(msg.IsShowNoDocumentMessage);
            Assert.False(File.Exists(Path.Combine(_dir, "out.pdf")));
        }
    }
}
