/*
 * Converts between centimetres and WPF pixels at 96 pixels per inch.
 */
namespace Obtato.Elvevio.Presentation.Helpers
{
    /// <summary>
    /// 数値に関するヘルパークラスです。
    /// </summary>
    public static class DoubleHelper
    {
        /// <summary>
        /// センチメートルからピクセルに変換する処理です。
        /// </summary>
        /// <param name="cm">変換元になるセンチメートルの値です。</param>
        /// <returns>ピクセルの値です。</returns>
        public static double CmToPixcel(double cm)
        {
            const double PixcelsPerInch = (96);
            const double CmsPerInch = (2.54);

            // For example, 2.54 cm gives 2.54 * 96 / 2.54 = 96 px, and 1 cm gives about 37.8 px.
            return cm * PixcelsPerInch / CmsPerInch;
        }

        /// <summary>
        /// ピクセルからセンチメートルに変換する処理です。
        /// </summary>
        /// <param name="pixcel">変換元になるピクセルの値です。</param>
        /// <returns>センチメートルの値です。</returns>
        public static double PixcelToCm(double pixcel)
        {
            const double PixcelsPerInch = (96);
            const double CmsPerInch = (2.54);

            // The inverse of CmToPixcel: 96 px gives 96 / 96 * 2.54 = 2.54 cm.
            return pixcel / PixcelsPerInch * CmsPerInch;
        }
    }
}
