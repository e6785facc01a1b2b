/*
 * Works out a unit price to display for a Product or ProductInfo from whichever of its
 * tax-exclusive and tax-inclusive prices is set, following the tax counting mode. Both public
 * overloads pass the two prices to the private overload. IsMatchPrice formats a price two ways and
 * hands each text to IsMatchString. IsMatchString runs a culture-aware substring search that
 * ignores case, kana type and width.
 */
namespace Obtato.Seikyu.Model
{
    using System;

    using Obtato.Seikyu.Model.Helpers;
    using System.Globalization;

    public static class ProductHelper
    {
        public static decimal? CalucDisplayPrice(this Product p, TaxCounting taxCounting, FractionHandling taxFractionHandling, decimal taxRate)
        {
            return CalucDisplayPrice(p.EachWithoutTax, p.EachWithTax, taxCounting, taxFractionHandling, taxRate);
        }

        public static decimal? CalucDisplayPrice(this ProductInfo p, TaxCounting taxCounting, FractionHandling taxFractionHandling, decimal taxRate)
        {
            return CalucDisplayPrice(p.EachWithoutTax, p.EachWithTax, taxCounting, taxFractionHandling, taxRate);

        }


        /// <summary>
        /// The stored price matching the mode is returned unchanged; only when it is null is the
        /// other price converted, with taxRate read as a percentage.
        /// </summary>
        private static decimal?  CalucDisplayPrice(decimal? eachWithoutTax, decimal? eachWithTax, TaxCounting taxCounting, FractionHandling taxFractionHandling, decimal taxRate)
        {

            switch (taxCounting)
            {
                case TaxCounting.Excluded:
                case TaxCounting.ExcludedDetailed:
                    if (eachWithoutTax != null)
                    {
                        return eachWithoutTax.Value;
                    }
                    else if (eachWithTax != null)
                    {
                        // The G29 text of the source price has no trailing zeros;
                        // NumberHelper.NumberDecimalPlaces reads that text, and its result sets
                        // the rounding precision of the derived value.
                        var decimalPlaces = NumberHelper.NumberDecimalPlaces(eachWithTax.Value.ToString("G29"));
                        // Tax part = price with tax − price with tax / (1 + rate/100), rounded by
                        // taxFractionHandling; the rate passes through double. A zero rate gives a
                        // divisor of 1, so the tax part is 0. Example: 1080 at rate 10 gives 1080
                        // / 1.1 = 981.818…, so the tax part is 98.18…; if that rounds down to 98,
                        // the result is 982.
                        var calued = NumberHelper.Round(taxFractionHandling, eachWithTax.Value - eachWithTax.Value / (decimal)(1 + (double)(taxRate == decimal.Zero ? decimal.Zero : taxRate / 100)), decimalPlaces);
                        // The tax is rounded here, not the net price, so the net is the price with
                        // tax minus the rounded tax.
                        return eachWithTax.Value - calued;
                    }
                    break;
                case TaxCounting.Included:
                case TaxCounting.IncludedDetailed:
                    if (eachWithTax != null)
                    {
                        return eachWithTax.Value;
                    }
                    else if (eachWithoutTax != null)
                    {
                        var decimalPlaces = NumberHelper.NumberDecimalPlaces(eachWithoutTax.Value.ToString("G29"));
                        // Net × (1 + rate/100), rounded to the net price's own decimal places; for
                        // example, 1000 at rate 10 gives 1100.
                        return NumberHelper.Round(taxFractionHandling, eachWithoutTax.Value * (decimal)(1 + (double)(taxRate == decimal.Zero ? decimal.Zero : taxRate / 100)), decimalPlaces);

                    }
                    break;
            }
            // Reached when both prices are null, or when taxCounting is none of the four listed
            // modes.
            return null;
        }

        /// <summary>
        /// An empty search string matches any price, including null. The grouped text (e.g.
        /// "1,234.5") is tried first, then the ungrouped text ("1234.5"), so "1,234" and "1234"
        /// both match. Separators come from the current culture. A null price formats as an empty
        /// string, which matches no non-empty search.
        /// </summary>
        public static bool IsMatchPrice(this decimal? dec, string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return true;
            }
            var isMatch = IsMatchString(string.Format("{0:#,##0.####}", dec), searchString);
            if (!isMatch)
            {
                isMatch = IsMatchString(string.Format("{0:#.####}", dec), searchString);
            }
            return isMatch;

        }

        public static bool IsMatchString(this string str, string searchString)
        {
            var ci = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
            var co = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;

            // Null on either side counts as empty; an empty search string is found at index 0, so
            // it matches any text.
            return 0 <= ci.IndexOf(str ?? string.Empty, searchString ?? string.Empty, co);


        }


    }

}
