/*
 * Converts a WPF brush into the domain ColorInfo by copying the ARGB channels of a solid color
 * brush. Null, non-solid brushes and the shared Transparent brush all give null, the reverse of
 * ColorInfoHelper.ToBrush.
 */
using System.Windows.Media;
using Domain = Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// ブラシに関するヘルパーです。
    /// </summary>
    public static class BrushHelper
    {
        /// <summary>
        /// ブラシを色情報に変換します。
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        public static Domain.Model.ColorInfo ToColorInfo(this System.Windows.Media.Brush brush)
        {
            var solidColorBrush = brush as SolidColorBrush;
            // This is a reference comparison, so a separately created fully transparent
            // SolidColorBrush still yields a ColorInfo with A = 0.
            if (solidColorBrush == null || solidColorBrush == Brushes.Transparent)
            {
                return null;
            }

            return new Domain.Model.ColorInfo()
            {
                A = solidColorBrush.Color.A,
                R = solidColorBrush.Color.R,
                G = solidColorBrush.Color.G,
                B = solidColorBrush.Color.B,
            };
        }
    }
}
