/*
 * Gives the Japanese label for each TaxCounting mode; TaxCounting.Undefined (999) has no case, so
 * it throws NotSupportedException with the message "Undefined", as does any value that names no
 * member.
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class TaxCountingHelper
    {
        public static string ToDisplayString(this TaxCounting tax)
        {
            switch (tax)
            {
                case TaxCounting.Included:
                    return "内税";
                case TaxCounting.Excluded:
                    return "外税";
                case TaxCounting.ExcludedDetailed:
                    return "外税(請求明細書作成時に計算)";
                case TaxCounting.IncludedDetailed:
                    return "内税(請求明細書作成時に計算)";
                default:
                    throw new NotSupportedException(tax.ToString());
            }
        }
    }
}
