/*
 * Turns a TaxCounting value into the Japanese label shown to users, through an extension method on
 * the enum.
 */
using System;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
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

                default:
                    // A cast outside the three members, such as (TaxCounting)7, throws here with
                    // the message "7" from ToString.
                    throw new NotSupportedException(tax.ToString());
            }
        }
    }
}
