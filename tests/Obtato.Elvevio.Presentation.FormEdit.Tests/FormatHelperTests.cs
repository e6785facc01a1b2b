/*
 * Checks the display strings the form editor builds for numbers, dates and page numbers. Numbers
 * vary in comma grouping, currency prefix, suffix and negative style. Dates are shown with Western
 * or Japanese era years, and page numbers are counted from a start number.
 */
using System;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Xunit;

namespace Obtato.Elvevio.Presentation.FormEdit.Tests
{
    public class FormatHelperTests
    {
        /// <summary>
        /// A bracketed negative drops the minus and wraps prefix, digits and suffix together.
        /// Without commas, the minus stays in front and the hyphen suffix follows the digits,
        /// giving -1234-.
        /// </summary>
        [Theory]
        [InlineData(1234567.5, true, NumberPrefix.YenSign, NumberSuffix.None, NegateFormat.Minus, "\\1,234,567.5")]
        [InlineData(-1234, true, NumberPrefix.YenSign, NumberSuffix.Yen, NegateFormat.Bracket, "(\\1,234円)")]
        [InlineData(-1234, false, NumberPrefix.None, NumberSuffix.Hyphen, NegateFormat.Minus, "-1234-")]
        public void NumberDisplayStrings(double value, bool comma, NumberPrefix prefix, NumberSuffix suffix, NegateFormat negate, string expected)
        {
            // Attribute data cannot carry decimals, so each double is converted first.
            decimal? number = (decimal)value;
            Assert.Equal(expected, number.NumFormatToDisplayString(comma, prefix, suffix, negate, true));
        }

        /// <summary>
        /// Grouping must not round the fraction: all five decimal places survive while the integer
        /// part gains its commas.
        /// </summary>
        [Theory]
        [InlineData(1234.99999, NegateFormat.Minus, "1,234.99999")]
        [InlineData(-0.99999, NegateFormat.Bracket, "(0.99999)")]
        public void CommaFormatKeepsTheIntegerPartOfLongFractions(double value, NegateFormat negate, string expected)
        {
            decimal? number = (decimal)value;
            Assert.Equal(expected, number.NumFormatToDisplayString(true, NumberPrefix.None, NumberSuffix.None, negate, true));
        }

        [Fact]
        public void ZeroAndEmptyAreHiddenUnlessZeroIsShown()
        {
            // A null value prints as an empty string when zero is hidden and as 0 when zero is
            // shown.
            decimal? empty = null;
            Assert.Equal(string.Empty, empty.NumFormatToDisplayString(true, NumberPrefix.None, NumberSuffix.None, NegateFormat.Minus, false));
            Assert.Equal("0", empty.NumFormatToDisplayString(true, NumberPrefix.None, NumberSuffix.None, NegateFormat.Minus, true));
        }

        [Theory]
        [InlineData(Era.Western, "yyyy/MM/dd", "2019/05/01")]
        [InlineData(Era.Japanease, "yyyy/MM/dd", "令和01/05/01")]
        [InlineData(Era.Japanease, "yyyy/M/d", "令和1/5/1")]
        public void DateDisplayStrings(Era era, string format, string expected)
        {
            Assert.Equal(expected, FormatHelper.DateFormatToDisplayString(new DateTime(2019, 5, 1), era, format));
        }

        [Theory]
        [InlineData(NumberOfPagesFormat.Current, "5")]
        [InlineData(NumberOfPagesFormat.CurrentSlashTotal, "5")]
        [InlineData(NumberOfPagesFormat.CurrentWithHyphen, "- 5 -")]
        public void PageDisplayStringsCountFromTheStartNumber(NumberOfPagesFormat format, string expected)
        {
            // With these arguments every format shows page 5, so the slash format adds no total
            // here.
            Assert.Equal(expected, FormatHelper.PageFormatToDisplayString(2, 3, format, 4));
        }
    }
}
