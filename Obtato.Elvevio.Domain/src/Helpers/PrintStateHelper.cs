/*
 * Maps each PrintState to its Japanese label, printed or unprinted; any other value throws
 * NotSupportedException with its name or number in the message.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// <c>PrintState</c>に対する拡張メソッドを提供するクラスです。
    /// </summary>
    public static class PrintStateHelper
    {
        /// <summary>
        /// 印刷状態を文字列に変換するメソッドです。
        /// </summary>
        /// <param name="state">印刷状態。</param>
        /// <returns>文字列。</returns>
        public static string ToDisplayString(this PrintState state)
        {
            switch (state)
            {
                case PrintState.Printed:
                    return "印刷済";
                case PrintState.UnPrinted:
                    return "未印刷";
                default:
                    throw new NotSupportedException(state.ToString());
            }
        }
    }
}
