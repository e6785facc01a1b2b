/*
 * Turns a domain ColorInfo into a frozen WPF SolidColorBrush, mapping null to the shared
 * Transparent brush, which BrushHelper.ToColorInfo maps back to null.
 */
using System.Windows.Media;
using Domain = Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// 色情報に関するヘルパーです。
    /// </summary>
    public static class ColorInfoHelper
    {
        /// <summary>
        /// 色情報をブラシに変換します。
        /// </summary>
        /// <param name="color">色情報です。</param>
        /// <returns>ブラシです。</returns>
        public static Brush ToBrush(this Domain.Model.ColorInfo color)
        {
            if (color == null)
            {
                return Brushes.Transparent;
            }

            var brush = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            // Freezing makes the brush immutable, so it can be shared and used across threads.
            brush.Freeze();
            return brush;
        }
    }
}
