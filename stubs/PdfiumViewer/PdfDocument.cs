// Stand-in for PdfiumViewer (not served by NuGet): the PdfDocument members the print preview and
// print code call. Page count and page sizes are read from the PDF file itself (its page tree:
// MediaBox/CropBox and Rotate, inherited from parent nodes). Rendering is handed on to the served
// Docnet.Core package (PDFium). Where Docnet's native PDFium cannot be loaded on this machine,
// pages are drawn blank (white) at the right size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Docnet.Core;
using Docnet.Core.Models;

namespace PdfiumViewer
{
    /// <summary>
    /// Only None and ForPrinting exist in this stub, while PdfiumViewer's PdfRenderFlags also has
    /// flags such as Annotations and Grayscale.
    /// </summary>
    [Flags]
    public enum PdfRenderFlags
    {
        None = 0,
        ForPrinting = 0x800,
    }

    public class PdfDocument : IDisposable
    {
        private static bool _rendererMissing;
        private byte[] _bytes;

        public int PageCount { get { return PageSizes.Count; } }

        /// <summary>Page sizes in points (1/72 inch), as shown (rotation applied).</summary>
        public IList<SizeF> PageSizes { get; private set; }

        private PdfDocument(byte[] bytes, IList<SizeF> pageSizes)
        {
            _bytes = bytes;
            PageSizes = pageSizes;
        }

        public static PdfDocument Load(string path)
        {
            var bytes = File.ReadAllBytes(path);
            var sizes = PdfPageTree.ReadPageSizes(bytes);
            if (sizes.Count == 0)
            {
                // The page tree is not in plain objects (compressed object streams): ask PDFium.
                sizes = ReadPageSizesWithRenderer(bytes);
            }
            if (sizes.Count == 0) throw new IOException("No pages found in " + path);
            return new PdfDocument(bytes, sizes);
        }

        public Image Render(int page, int width, int height, float dpiX, float dpiY, bool forPrinting)
        {
            return Render(page, width, height, dpiX, dpiY, forPrinting ? PdfRenderFlags.ForPrinting : PdfRenderFlags.None);
        }

        public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            CheckPage(page);
            var bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1), PixelFormat.Format32bppArgb);
            bitmap.SetResolution(dpiX, dpiY);
            using (var g = Graphics.FromImage(bitmap))
            {
                DrawPage(page, g, new Rectangle(0, 0, bitmap.Width, bitmap.Height), flags);
            }
            return bitmap;
        }

        /// <summary>Draws the page into bounds, given in device pixels like PDFium's own HDC rendering.</summary>
        public void Render(int page, Graphics graphics, float dpiX, float dpiY, Rectangle bounds, bool forPrinting)
        {
            CheckPage(page);
            var state = graphics.Save();
            try
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
                DrawPage(page, graphics, bounds, forPrinting ? PdfRenderFlags.ForPrinting : PdfRenderFlags.None);
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// Only the byte copy is dropped here, and later Render calls then throw
        /// ObjectDisposedException from CheckPage. PdfiumViewer instead closes its native PDFium
        /// document.
        /// </summary>
        public void Dispose()
        {
            _bytes = null;
        }

        private void CheckPage(int page)
        {
            if (_bytes == null) throw new ObjectDisposedException(GetType().Name);
            if (page < 0 || page >= PageCount) throw new ArgumentOutOfRangeException("page");
        }

        private void DrawPage(int page, Graphics g, Rectangle bounds, PdfRenderFlags flags)
        {
            g.FillRectangle(Brushes.White, bounds);
            using (var rendered = RenderWithDocnet(page, bounds.Size, flags))
            {
                if (rendered == null) return;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(rendered, bounds);
            }
        }

        /// <summary>Renders the page with PDFium at a scale that covers size; null where PDFium is missing.</summary>
        private Bitmap RenderWithDocnet(int page, Size size, PdfRenderFlags flags)
        {
            if (_rendererMissing) return null;
            var pageSize = PageSizes[page];
            double scale = Math.Max(size.Width / pageSize.Width, size.Height / pageSize.Height);
            var docnetFlags = (flags & PdfRenderFlags.ForPrinting) != 0 ? RenderFlags.RenderForPrinting : (RenderFlags)0;
            try
            {
                using (var doc = DocLib.Instance.GetDocReader(_bytes, new PageDimensions(scale)))
                using (var reader = doc.GetPageReader(page))
                {
                    int w = reader.GetPageWidth(), h = reader.GetPageHeight();
                    // Annotations are always requested here, whatever flags holds, because this
                    // stub has no Annotations flag to choose them with.
                    var bgra = reader.GetImage(docnetFlags | RenderFlags.RenderAnnotations);
                    var bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
                    var data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                    for (int y = 0; y < h; y++)
                    {
                        Marshal.Copy(bgra, y * w * 4, data.Scan0 + y * data.Stride, w * 4);
                    }
                    bitmap.UnlockBits(data);
                    return bitmap;
                }
            }
            catch (Exception e) when (IsRendererMissing(e))
            {
                // The flag is static, so after one failed load every page of every document is
                // left white at its size. PdfiumViewer itself cannot open or render a document
                // without its native PDFium library.
                _rendererMissing = true;
                return null;
            }
        }

        private static IList<SizeF> ReadPageSizesWithRenderer(byte[] bytes)
        {
            var sizes = new List<SizeF>();
            try
            {
                using (var doc = DocLib.Instance.GetDocReader(bytes, new PageDimensions(1.0)))
                {
                    for (int i = 0; i < doc.GetPageCount(); i++)
                    {
                        using (var reader = doc.GetPageReader(i))
                        {
                            sizes.Add(new SizeF(reader.GetPageWidth(), reader.GetPageHeight()));
                        }
                    }
                }
            }
            catch (Exception e) when (IsRendererMissing(e))
            {
                _rendererMissing = true;
            }
            return sizes;
        }

        private static bool IsRendererMissing(Exception e)
        {
            return e is DllNotFoundException || e is EntryPointNotFoundException || e is BadImageFormatException ||
                   (e is TypeInitializationException && IsRendererMissing(e.InnerException ?? e));
        }
    }

    /// <summary>Reads the page tree of a PDF whose objects are stored plainly (not in object streams).</summary>
    internal static class PdfPageTree
    {
        private static readonly Regex ObjectPattern = new Regex(@"(\d+)\s+(\d+)\s+obj\b(.*?)\bendobj", RegexOptions.Singleline);
        private static readonly Regex RefPattern = new Regex(@"(\d+)\s+(\d+)\s+R\b");
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static IList<SizeF> ReadPageSizes(byte[] bytes)
        {
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            // Later definitions (incremental updates) replace earlier ones.
            var objects = new Dictionary<int, string>();
            foreach (Match m in ObjectPattern.Matches(text))
            {
                objects[int.Parse(m.Groups[1].Value, Invariant)] = StripStream(m.Groups[3].Value);
            }

            var sizes = new List<SizeF>();
            var catalog = objects.Values.LastOrDefault(o => Regex.IsMatch(o, @"/Type\s*/Catalog\b"));
            var root = catalog == null ? null : Reference(catalog, "Pages");
            if (root != null)
            {
                Walk(objects, root.Value, null, null, 0, sizes, new HashSet<int>());
            }
            return sizes;
        }

        private static void Walk(Dictionary<int, string> objects, int id, float[] mediaBox, float[] cropBox, int rotate,
                                 List<SizeF> sizes, HashSet<int> seen)
        {
            string obj;
            if (!seen.Add(id) || !objects.TryGetValue(id, out obj)) return;

            mediaBox = Box(objects, obj, "MediaBox") ?? mediaBox;
            cropBox = Box(objects, obj, "CropBox") ?? cropBox;
            var rot = Regex.Match(obj, @"/Rotate\s+(-?\d+)");
            if (rot.Success) rotate = int.Parse(rot.Groups[1].Value, Invariant);

            var kids = Regex.Match(obj, @"/Kids\s*\[([^\]]*)\]");
            if (Regex.IsMatch(obj, @"/Type\s*/Pages\b") || (kids.Success && !Regex.IsMatch(obj, @"/Type\s*/Page\b")))
            {
                foreach (Match r in RefPattern.Matches(kids.Groups[1].Value))
                {
                    Walk(objects, int.Parse(r.Groups[1].Value, Invariant), mediaBox, cropBox, rotate, sizes, seen);
                }
                return;
            }

            // Letter size is PDF's default where no box is given.
            var box = Intersect(mediaBox ?? new float[] { 0, 0, 612, 792 }, cropBox);
            float w = Math.Abs(box[2] - box[0]), h = Math.Abs(box[3] - box[1]);
            sizes.Add(((rotate % 180) + 180) % 180 == 90 ? new SizeF(h, w) : new SizeF(w, h));
        }

        private static float[] Box(Dictionary<int, string> objects, string obj, string name)
        {
            var m = Regex.Match(obj, "/" + name + @"\s*(\[[^\]]*\]|\d+\s+\d+\s+R)");
            if (!m.Success) return null;
            var value = m.Groups[1].Value;
            if (!value.StartsWith("["))
            {
                string target;
                if (!objects.TryGetValue(int.Parse(RefPattern.Match(value).Groups[1].Value, Invariant), out target)) return null;
                value = target;
            }
            var numbers = Regex.Matches(value, @"-?\d*\.?\d+").Cast<Match>()
                               .Select(n => float.Parse(n.Value, Invariant)).ToArray();
            return numbers.Length >= 4 ? numbers.Take(4).ToArray() : null;
        }

        private static float[] Intersect(float[] media, float[] crop)
        {
            if (crop == null) return media;
            return new[]
            {
                Math.Max(Math.Min(media[0], media[2]), Math.Min(crop[0], crop[2])),
                Math.Max(Math.Min(media[1], media[3]), Math.Min(crop[1], crop[3])),
                Math.Min(Math.Max(media[0], media[2]), Math.Max(crop[0], crop[2])),
                Math.Min(Math.Max(media[1], media[3]), Math.Max(crop[1], crop[3])),
            };
        }

        private static int? Reference(string obj, string key)
        {
            var m = Regex.Match(obj, "/" + key + @"\s+(\d+)\s+\d+\s+R\b");
            return m.Success ? int.Parse(m.Groups[1].Value, Invariant) : (int?)null;
        }

        private static string StripStream(string obj)
        {
            // Only the dictionary matters; stream data could hold anything.
            int i = obj.IndexOf("stream", StringComparison.Ordinal);
            return i < 0 ? obj : obj.Substring(0, i);
        }
    }
}
