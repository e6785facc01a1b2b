/*
 * Loads a BitmapImage from a URI and reports any failure as null instead of throwing.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Resources;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// Uri から BitmapImage を作成します。
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static BitmapImage ToBitmapImage(this Uri url) 
        {
            BitmapImage image = null;
            try
            {
                image = new BitmapImage();
                image.BeginInit();
                image.UriSource = url;
                image.EndInit();
            }
            catch
            {
                // Any exception from initialization is swallowed here, including a null url, which
                // leaves EndInit with no source.
                return null;
            }
            return image;
        }
    }
}
