/*
 * Turns a CalendarUnit into the Japanese suffix shown after a number, so a count of 3 with Month
 * reads as 3ヶ月.
 */
using System;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// CalendarUnitヘルパークラス
    /// </summary>
    public static class CalendarUnitHelper
    {
        /// <summary>
        /// CalendarUnit列挙型の表示文字列を返します
        /// </summary>
        public static string ToDisplayString(this CalendarUnit unit)
        {
            switch (unit)
            {
                case CalendarUnit.Day:
                    return "日";

                case CalendarUnit.Month:
                    return "ヶ月";

                case CalendarUnit.Year:
                    return "年";
                    
                // Values other than Day, Month and Year, such as an int cast to the enum, throw
                // NotSupportedException carrying the value.
                default:
                    throw new NotSupportedException(unit.ToString());
            }
        }
    }
}
