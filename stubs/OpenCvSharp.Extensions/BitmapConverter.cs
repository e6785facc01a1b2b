// Stand-in for OpenCvSharp's Bitmap extensions (OpenCvSharp.Extensions.BitmapConverter.ToBitmap),
// which the served OpenCvSharp4 package does not contain: copies an 8-bit Mat of 1, 3 or 4
// channels into a System.Drawing.Bitmap of the same size.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        public static Bitmap ToBitmap(this Mat src)
        {
            if (src == null) throw new ArgumentNullException("src");
            if (src.Depth() != MatType.CV_8U) throw new ArgumentException("Only 8-bit images are supported.", "src");

            PixelFormat format;
            switch (src.Channels())
            {
                case 1: format = PixelFormat.Format8bppIndexed; break;
                case 3: format = PixelFormat.Format24bppRgb; break;
                case 4: format = PixelFormat.Format32bppArgb; break;
                default: throw new ArgumentException("Only 1, 3 or 4 channels are supported.", "src");
            }

            var bitmap = new Bitmap(src.Cols, src.Rows, format);
            if (format == PixelFormat.Format8bppIndexed)
            {
                var palette = bitmap.Palette;
                for (int i = 0; i < 256; i++) palette.Entries[i] = Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
            }

            var data = bitmap.LockBits(new Rectangle(0, 0, src.Cols, src.Rows), ImageLockMode.WriteOnly, format);
            try
            {
                int rowBytes = src.Cols * src.Channels();
                var row = new byte[rowBytes];
                for (int y = 0; y < src.Rows; y++)
                {
                    Marshal.Copy(src.Ptr(y), row, 0, rowBytes);
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, rowBytes);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }
    }
}
