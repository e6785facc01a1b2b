/*
 * Builds display strings for form boxes from raw values and format settings. Strings only gain
 * prefix and suffix. Numbers get optional thousands separators, a yen sign or suffix, and a minus
 * sign or parentheses when negative. Dates are formatted either with the invariant culture or with
 * the Japanese calendar, whose era and year replace the year part of the pattern. Page numbers are
 * shifted by a start number and optionally wrapped in hyphens.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Resources;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// フォーマット用のヘルパーです。
    /// </summary>
    public static class FormatHelper
    {
        /// <summary>
        /// Date patterns that separate year, month and day with runs of spaces instead of separator
        /// characters; the second uses unpadded month and day.
        /// </summary>
        public const string DATEFORMAT_FOR_PRE_PRINT_yyyy_____MM______dd = "yyyy     MM      dd";
        public const string DATEFORMAT_FOR_PRE_PRINT_yyyy______M______d = "yyyy      M      d";

        #region 表示

        /// <summary>
        /// 文字列を書式に基づき表示用文字列へ変換します。
        /// </summary>
        /// <param name="data">変換対象文字列</param>
        /// <param name="prefix">Prefix 文字</param>
        /// <param name="suffix">Suffix 文字</param>
        /// <returns>表示用文字列</returns>
        public static string StringFormatToDisplayString(string data, string prefix, string suffix)
        {
            // Null or empty data returns an empty string, so the prefix and suffix are not shown
            // on their own.
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            return prefix + data + suffix;
        }

        /// <summary>
        /// 実数を書式に基づき表示用文字列へ変換します。
        /// </summary>
        /// <param name="src">変換する数値</param>
        /// <param name="isDisplayComma">カンマ表示の有無を表す値</param>
        /// <param name="numberPrefix">Prefix 文字</param>
        /// <param name="numberSuffix">Suffix 文字</param>
        /// <param name="numberNegate">負数表示形式</param>
        /// <param name="isDisplayZero">ゼロ表示の有無</param>
        /// <returns>表示用文字列</returns>
        public static string NumFormatToDisplayString(this decimal? src, bool isDisplayComma, NumberPrefix numberPrefix, NumberSuffix numberSuffix, NegateFormat numberNegate, bool isDisplayZero)
        {
            // A null value is treated as zero, so it is hidden or shown as 0 by the same
            // isDisplayZero rule.
            decimal? data = src ?? 0;

            if (data == 0 && !isDisplayZero)
            {
                return string.Empty;
            }

            // The absolute value is formatted here and the sign is added afterwards. For example,
            // -1234.5 with commas, yen sign, 円 suffix and Minus gives "\-1,234.5円", otherwise
            // "(\1,234.5円)".
            string value = (!isDisplayComma) ? Math.Abs(data.Value).ToString() : FormatComma(Math.Abs(data.Value));

            // The backslash is the yen sign as shown in Japanese fonts.
            string prefix = numberPrefix == NumberPrefix.YenSign ? "\\" : string.Empty;

            string suffix = (numberSuffix == NumberSuffix.Hyphen) ? "-"
                          : (numberSuffix == NumberSuffix.Yen) ? "円" : string.Empty;

            if (data.Value < 0)
            {
                if (numberNegate == NegateFormat.Minus)
                {
                    value = prefix + "-" + value + suffix;
                }
                else
                {
                    value = "(" + prefix + value + suffix + ")";
                }
            }
            else
            {
                value = prefix + value + suffix;
            }
            return value;
        }

        /// <summary>
        /// 数値に対して３桁区切りを用いたフォーマットを行います
        /// </summary>
        /// <param name="d">元の数値</param>
        /// <returns>フォーマット後の数値</returns>
        private static string FormatComma(decimal d)
        {
            // Only the integer part is grouped, so 1234.5 becomes "1,234"; the fraction is
            // appended unchanged below.
            string res = string.Format("{0:#,0.####}", Math.Truncate(Math.Abs(d)));
            if (res.IndexOf(".") >= 0)
            {
                res = res.Substring(0, res.IndexOf("."));
            }

            string decimalPart = string.Empty;
            // The fractional digits are copied as the decimal prints them, so its scale is kept:
            // 1.50m ends in ".50", not ".5".
            string val = d.ToString();
            int pos = val.IndexOf('.');
            if (pos != -1)
            {
                decimalPart = val.Substring(pos);
            }
            return res + decimalPart;
        }

        /// <summary>
        /// 日付を書式に基づき表示用文字列へ変換します。
        /// </summary>
        /// <param name="date">変換する日付</param>
        /// <param name="era">年号の種別</param>
        /// <param name="format">表示形式</param>
        /// <returns>表示用文字列</returns>
        public static string DateFormatToDisplayString(DateTime date, Era era, string format)
        {
            string ret = null;

            if (era == Era.Western)
            {
                ret = date.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (era == Era.Japanease)
            {
                // 和暦対応の場合は暦と年のフォーマットを先頭に付け、元のフォーマットから年を外したものと結合しています。
                string clearedformat = null;
                // A single M without MM selects a one-digit era year as well, so the year padding
                // follows the month padding.
                bool isSingle = format.Contains("M") && !format.Contains("MM");

                if (format.Contains("y"))
                {
                    // For "yyyy/MM/dd" this builds "ggyy/MM/dd": era name, two-digit era year,
                    // then the original pattern with every y removed.
                    clearedformat = "gg";
                    clearedformat += isSingle ? "y" : "yy";
                    clearedformat += format.Replace("y", "");
                }
                else
                {
                    clearedformat = format;
                }

                // Setting JapaneseCalendar makes "gg" print the era name and the year count within
                // that era.
                var ci = new CultureInfo("ja-JP", true);
                ci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                ret = DateTimeToString(date, clearedformat, ci);
                // The first year of an era can print as "元年"; it is replaced by a numeric year,
                // "01年" when the year is two-digit.
                ret = ret.Replace("元年", isSingle ? "1年" : "01年");

            }
            else
            {
                // Any era other than Western and Japanese is rejected.
                throw new NotSupportedException();
            }

            return ret;
        }

        public static string DateTimeToString(DateTime date, string format, IFormatProvider culture)
        {
            return date.ToString(format, culture);
        }

        public static string PageFormatToDisplayString(int pageIndex, int pageSize, NumberOfPagesFormat numberOfPagesFormat, int pageStartNumber)
        {
            // With pageStartNumber 1 and pageIndex 1 the result is 1, so pageIndex is 1-based
            // here.
            int currentPage = pageStartNumber + pageIndex - 1;

            switch (numberOfPagesFormat)
            {
                case NumberOfPagesFormat.Current:
                case NumberOfPagesFormat.CurrentSlashTotalWithHyphen:
                case NumberOfPagesFormat.CurrentSlashTotal:
                    // These three formats all produce only the current page number from this
                    // method.
                    return currentPage.ToString();
                case NumberOfPagesFormat.CurrentWithHyphen:
                    return "- " + currentPage.ToString() + " -";
            }

            // Any other format value yields an empty string.
            return string.Empty;
        }

        #endregion

    }
}
