/*
 * Formats a number like the six-value numeric converter, but takes a seventh bound value, the tax
 * counting mode, placed before the show-zero flag. When that mode is ExcludedDetailed, the fixed
 * note replaces the number entirely. Otherwise the six formatting values go to
 * FormatHelper.NumFormatToDisplayString. The parameter is not read, and large values are not
 * masked.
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
    /// 数値型フォーマットの値変換表示用コンバーター（請求時に合算考慮）
    /// </summary>
    public class NumFormatWithTaxCountingToDisplayTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// 明細での請求時に合算表記
        /// </summary>
        private const string ExcludedDetailedString = "請求時に合算";

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Positions: 0 number or null, 1 delimiter flag, 2 prefix, 3 suffix, 4 negative
            // format, 5 tax counting, 6 show-zero flag. Any wrong count or type returns null.
            if (values == null || values.Length < 7
                ||
                ((values[0] is decimal?) == false && values[0] != null) || (values[1] is bool) == false
                || (values[2] is NumberPrefix) == false || (values[3] is NumberSuffix) == false
                || (values[4] is NegateFormat) == false || (values[5] is TaxCounting) == false
                || (values[6] is bool) == false)
            {
                return null;
            }

            decimal? num = (decimal?)values[0];
            bool is3DigitDelimiter = (bool)values[1];
            NumberPrefix numberPrefix = (NumberPrefix)values[2];
            NumberSuffix numberSuffix = (NumberSuffix)values[3];
            NegateFormat negateFormat = (NegateFormat)values[4];
            TaxCounting taxCounting = (TaxCounting)values[5];
            bool hasZero = (bool)values[6];

            // This check comes before formatting, so even a null or zero amount shows the note in
            // this mode.
            if (taxCounting == TaxCounting.ExcludedDetailed) return ExcludedDetailedString;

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
