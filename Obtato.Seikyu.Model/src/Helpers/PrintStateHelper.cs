/*
 * Labels each PrintState member in Japanese, Printed as 印刷済 and UnPrinted as 未印刷; any other value
 * throws NotSupportedException that names it.
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class PrintStateHelper
    {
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
