/*
 * Registers a SQLite collation named JAPANESE_CI_AS that compares text with the current culture's
 * rules while ignoring case, kana type and character width, so SQL that names this collation sorts
 * and matches accordingly.
 */
using System.Data.SQLite;
using System.Globalization;

namespace Obtato.Seikyu.BizLogic.Data.Compatibility
{
    [SQLiteFunction(Name = "JAPANESE_CI_AS", FuncType = FunctionType.Collation)]
    internal class JapaneseCiAs : SQLiteFunction
    {
        public override int Compare(string param1, string param2)
        {
            const CompareOptions options = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType |
                                           CompareOptions.IgnoreWidth;
            // The result depends on the thread's current culture. Hiragana "あ" and katakana "ア"
            // compare equal, and so do half-width "ｱ" and full-width "ア".
            return CultureInfo.CurrentCulture.CompareInfo.Compare(param1, param2, options);
        }

        public static void ResisterFunction()
        {
            RegisterFunction(typeof(JapaneseCiAs));
        }
    }
}
