/*
 * Gives each PaidState member its Japanese label for display; a value that names no member throws
 * NotSupportedException whose message is the value's ToString().
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class PaidStateHelper
    {
        public static string ToDisplayString(this PaidState state)
        {
            switch (state)
            {
                case PaidState.Paid:
                    return "入金済";
                case PaidState.UnPaid:
                    return "未入金";
                case PaidState.NotIntended:
                    return "対象外";
                default:
                    throw new NotSupportedException(state.ToString());
            }
        }
    }
}
