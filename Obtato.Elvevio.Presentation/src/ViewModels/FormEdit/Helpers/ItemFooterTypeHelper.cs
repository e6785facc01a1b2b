/*
 * Maps item footer types to the Japanese labels shown for them; Empty maps to an empty string.
 */
using Domain = Obtato.Elvevio.Domain;
using System;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// <see cref="Domain.Model.ItemFooterType"/> へのヘルパーです。
    /// </summary>
    public static class ItemFooterTypeHelper
    {
        /// <summary>
        /// 表示用の文字列を返します。
        /// </summary>
        public static string ToDisplayString(this Domain.Model.ItemFooterType itemFooterType)
        {
            switch (itemFooterType)
            {
                case Domain.Model.ItemFooterType.Empty:
                    return string.Empty;

                case Domain.Model.ItemFooterType.TotalWithoutTax:
                    return "税抜額";

                case Domain.Model.ItemFooterType.ConsumptionTax:
                    return "消費税額";

                case Domain.Model.ItemFooterType.Gensenzei:
                    return "源泉徴収税額";

                default:
                    // Footer types without a label are rejected, so a new enum value needs its own
                    // case here.
                    throw new NotSupportedException();
            }
        }
    }
}
