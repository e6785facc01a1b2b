/*
 * Maps each PaidState to its Japanese label and throws NotSupportedException, with the value in
 * the message, for anything else, such as an integer cast to PaidState that matches no member.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// PaidStateに対する拡張メソッドを提供するクラスです。
    /// </summary>
    public static class PaidStateHelper
    {
        /// <summary>
        /// 入金状況を文字列に変換するメソッドです。
        /// </summary>
        /// <param name="state">入金状況。</param>
        /// <returns>文字列。</returns>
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
