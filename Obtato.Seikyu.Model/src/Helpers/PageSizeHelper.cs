/*
 * Maps PageSize values to a WPF Size and to a Japanese display label; each page size and its
 * rotated or transverse partner return the same two dimensions, swapped.
 */
using System.Windows;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class PageSizeHelper
    {
        /// <summary>
        /// Sizeへ変換する
        /// </summary>
        /// <param name="size">変換対象</param>
        /// <returns>Size</returns>
        public static Size ToSize(this PageSize size)
        {
            switch (size)
            {
                case PageSize.A4:
                    return new Size(793.7, 1122.52);
                case PageSize.A4Rotated:
                    return new Size(1122.52, 793.7);
                // B5Transverse (B5横) is the wide B5 and B5JisRotected (B5縦) is the tall one.
                case PageSize.B5Transverse:
                    return new Size(971.34, 687.87);
                case PageSize.B5JisRotected:
                    return new Size(687.87, 971.34);
                // Custom, and any value that names no member, land here and get a 0×0 size instead
                // of an exception.
                default:
                    return new Size(0.0, 0.0);
            }
        }

        /// <summary>
        /// 表示用の文字列へ変換する
        /// </summary>
        /// <param name="size">変換対象</param>
        /// <returns>表示用文字列</returns>
        public static string ToDisplayString(this PageSize size)
        {
            switch (size)
            {
                case PageSize.A4:
                    return "A4縦";
                case PageSize.A4Rotated:
                    return "A4横";
                case PageSize.B5Transverse:
                    return "B5横";
                case PageSize.B5JisRotected:
                    return "B5縦";
                case PageSize.Custom:
                    return "ユーザー定義";
                // Unlike ToSize, a value that names no member throws here.
                default:
                    throw new System.NotSupportedException();
            }
        }
    }
}
