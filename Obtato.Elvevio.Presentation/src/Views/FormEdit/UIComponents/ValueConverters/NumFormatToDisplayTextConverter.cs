/*
 * Formats a bound nullable decimal for display using five formatting options from the same
 * multi-binding, and leaves the actual text to FormatHelper.NumFormatToDisplayString. When the
 * parameter names the Total or ThisBuy control type, values at or beyond plus or minus one
 * trillion are shown as a row of asterisks instead. A wrong count of values, or a value of the
 * wrong type, yields null rather than Binding.DoNothing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    /// <summary>
    /// 数値型フォーマットの値変換表示用コンバーター
    /// </summary>
    public class NumFormatToDisplayTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            decimal max = 1000000000000; // 最大値
            decimal min = -1000000000000; // 最小値
            // Expected order: the number (decimal or null), the three-digit delimiter flag,
            // prefix, suffix, negative format and show-zero flag. A wrong type at any position
            // rejects the whole set.
            if (values == null || values.Length < 6
                ||
                ((values[0] is decimal?) == false && values[0] != null) || (values[1] is bool) == false
                || (values[2] is NumberPrefix) == false || (values[3] is NumberSuffix) == false
                || (values[4] is NegateFormat) == false || (values[5] is bool) == false
                )
            {
                return null;
            }

            decimal? num = (decimal?)values[0];
            bool is3DigitDelimiter = (bool)values[1];
            NumberPrefix numberPrefix = (NumberPrefix)values[2];
            NumberSuffix numberSuffix = (NumberSuffix)values[3];
            NegateFormat negateFormat = (NegateFormat)values[4];
            bool hasZero = (bool)values[5];

            // 合計
            try
            {
                // A missing or unparsable parameter is swallowed by the empty catch, so such
                // values skip the range check and are formatted normally.
                LayoutControlType val = EnumHelper.Parse<LayoutControlType>(parameter.ToString());
                if (val == LayoutControlType.Total || val == LayoutControlType.ThisBuy)
                {
                    // Both bounds are inclusive, so 1000000000000 itself is masked. A null num
                    // compares false both ways and goes on to normal formatting.
                    if (num >= max || num <= min)
                    {
                        return "************";
                    }
                }
            }
            catch { }

            return FormatHelper.NumFormatToDisplayString(num,
                                                         is3DigitDelimiter,
                                                         numberPrefix,
                                                         numberSuffix,
                                                         negateFormat,
                                                         hasZero);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }
}
