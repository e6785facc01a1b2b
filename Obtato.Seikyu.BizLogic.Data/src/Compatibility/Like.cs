/*
 * Supplies a SQLite scalar function named Like that reports whether a value contains a pattern,
 * using the same culture-aware, case-, kana- and width-insensitive matching as the JAPANESE_CI_AS
 * collation.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Obtato.Seikyu.BizLogic.Data.Compatibility
{
    [SQLiteFunction(FuncType = FunctionType.Scalar, Name = "Like")]
    internal class Like : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            try
            {
                // A NULL on either side yields false, never a match.
                if (Convert.IsDBNull(args[0]) || Convert.IsDBNull(args[1]))
                {
                    return false;
                }

                // The surrounding percent signs are stripped only when both are present: "%abc%"
                // becomes "abc", while "abc%" and inner "%" or "_" stay and are searched for as
                // literal text.
                var pattern = Regex.Replace(args[0].ToString(), "^%(.*)%$", "$1");
                var value = args[1].ToString();
                const CompareOptions options = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;
                // Argument order follows SQLite, which passes the pattern first, so pattern is
                // searched for inside value.
                return CultureInfo.CurrentCulture.CompareInfo.IndexOf(value, pattern, options) >= 0;
            }
            catch
            {
                // Any exception during conversion or comparison makes the function return SQL
                // NULL.
                return null;
            }
        }


        public static void ResisterFunction()
        {
            RegisterFunction(typeof(Like));
        }
    }
}
