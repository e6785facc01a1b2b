/*
 * Date helpers for values written to the database: clamping to a fixed range, and moving a value
 * to the last moment of its day.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    public static class DataUtility
    {
        private static readonly DateTime MinDateTime = new DateTime(1753, 1, 1);
        private static readonly DateTime MaxDateTime = new DateTime(9999, 12, 31);

        public static DateTime KeepDateWithinDbLimit(DateTime dt)
        {
            // Only the date part is compared: a value on the minimum day at 15:00 returns the
            // minimum at midnight, the same as any earlier value; in-range values come back with
            // their time unchanged.
            var date = dt.Date;
            if(date <= MinDateTime)
            {
                return MinDateTime;
            }
            if (date >= MaxDateTime)
            {
                return MaxDateTime;
            }
            return dt;
        }

        public static DateTime ToTheDaysLastTime(DateTime dt)
        {
            // Keeps the day and sets the time to 23:59:59.997; the result's Kind is Unspecified
            // whatever dt had.
            return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 997);
        }
    }
}
