/*
 * Decimal helpers: Round applies a FractionHandling mode to a value's magnitude, the digits
 * overload scales around that, EqualExactly compares both value and written scale, and
 * NumberDecimalPlaces counts the digits after '.'.
 */
using System;
using System.Globalization;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class NumberHelper
    {
        #region 端数処理

        /// <summary>
        /// Rounds the absolute value and then restores the sign, so negatives round the same way as
        /// positives: RoundDown -2.7 → -2, RoundUp -2.1 → -3, RoundOff -2.5 → -3; Undefined throws
        /// NotSupportedException.
        /// </summary>
        public static decimal Round(this FractionHandling fraction, decimal dec)
        {
            bool negative = dec < 0;
            decimal num = (negative) ? Math.Abs(dec) : dec;
            decimal rounded;

            switch (fraction)
            {
                case FractionHandling.RoundDown:
                    rounded = Math.Floor(num);
                    break;
                case FractionHandling.RoundUp:
                    rounded = Math.Ceiling(num);
                    break;
                case FractionHandling.RoundOff:
                    rounded = Math.Round(num, MidpointRounding.AwayFromZero);
                    break;
                default:
                    throw new NotSupportedException();
            }

            return (negative) ? rounded * -1 : rounded;
        }

        public static decimal Round(this FractionHandling fraction,
            decimal dec, int digits)
        {
            // Scales, rounds, then scales back: RoundOff 1.235 with digits 2 → 123.5 → 124 → 1.24.
            // A very large dec can overflow decimal on the multiply.
            decimal digit = (decimal)Math.Pow(10, digits);
            dec *= digit;

            return fraction.Round(dec) / digit;
        }

        public static bool EqualExactly(this decimal d1, decimal d2)
        {
            // Equal values can still differ in scale: 1.0 and 1.00 pass this check, but their
            // invariant strings differ, so the result is false.
            if (d1 != d2)
            {
                return false;
            }

            string str1 = d1.ToString(CultureInfo.InvariantCulture);
            string str2 = d2.ToString(CultureInfo.InvariantCulture);
            return str1 == str2;
        }

        public static bool EqualExactly(this decimal? d1, decimal? d2)
        {
            // This lifted comparison already returns false when exactly one side is null; when
            // both are null, the next check returns true.
            if (d1 != d2)
            {
                return false;
            }

            if (d1 == null)
            {
                return d2 == null;
            }

            if (d2 == null)
            {
                return false;
            }

            string str1 = ((decimal)d1).ToString(CultureInfo.InvariantCulture);
            string str2 = ((decimal)d2).ToString(CultureInfo.InvariantCulture);
            return str1 == str2;
        }

        public static int NumberDecimalPlaces(string str)
        {
            // Only '.' counts: "12.345" → 3, while "12" and "1.2.3" → 0.
            string[] splits = str.Split('.');
            if (splits.Length == 2)
            {
                return splits[1].Length;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
