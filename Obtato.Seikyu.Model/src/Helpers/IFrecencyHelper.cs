/*
 * Caps a usage count at one million and checks that a rating lies between 1 and 5 inclusive.
 */
using System;
using System.Linq;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class IFrecencyHelper
    {
        public static int TameUsedCount(this IFrecency frecency)
        {
            return Math.Min(frecency.UsedCount, 1_000_000);
        }
        public static bool ValidateRating(this IFrecencyWithRating frecency)
        {
            return 1 <= frecency.Rating && frecency.Rating <= 5;
        }
    }
}
