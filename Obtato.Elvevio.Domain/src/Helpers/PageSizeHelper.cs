/*
 * Converts a PageSize into fixed width and height values as a System.Windows.Size, and into a
 * Japanese display label. Custom has a label but no fixed dimensions.
 */
using System;
using System.Windows;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// 用紙サイズに関する機能を提供するヘルパクラスです。
    /// </summary>
    public static class PageSizeHelper
    {
        /// <summary>
        /// 用紙サイズの長さを取得するメソッドです。
        /// </summary>
        /// <param name="size">用紙サイズ。</param>
        /// <returns>長さ。</returns>
        public static Size ToSize(this PageSize size)
        {
            // Each rotated member swaps width and height. For example, A4 is 793.7 by 1122.52 and
            // A4Rotated is 1122.52 by 793.70.
            switch (size)
            {
                case PageSize.A4:
                    return new Size(793.7, 1122.52);
                case PageSize.A4Rotated:
                    return new Size(1122.52, 793.70);
                case PageSize.B5Transverse:
                    // B5Transverse is wider than it is tall, and B5JisRotected has the same two
                    // values in portrait order.
                    return new Size(971.34, 687.87);
                case PageSize.B5JisRotected:
                    return new Size(687.87, 971.34);
                default:
                    // Custom and any undefined value land here and get a 0 by 0 size instead of an
                    // exception, unlike ToDisplayString.
                    return new Size(0, 0);
            }
        }

        /// <summary>
        /// 各用紙の文字列を取得するメソッドです。
        /// </summary>
        /// <param name="size">用紙サイズ。</param>
        /// <returns>文字列。</returns>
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
                default:
                    // Any value outside the five labeled sizes throws, with no message.
                    throw new NotSupportedException();
            }
        }
    }
}
