/*
 * Maps FormType values to the form object created for them and to their Japanese display labels.
 * All three branches of the factory return a FormHanbaiClassic that records the requested type, so
 * the grouped cases differ only in grouping. The label list covers more types than the factory
 * does.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// <c>FormType</c>に対する処理を提供するヘルパクラスです。
    /// </summary>
    public static class FormTypeHelper
    {
        /// <summary>
        /// 伝票の種類を指定して、対応する帳票のインスタンスを作成します。
        /// </summary>
        /// <param name="formType">帳票の種類。</param>
        /// <param name="id">インスタンスの識別子。</param>
        /// <returns>帳票。</returns>
        public static IForm CreateIForm(this FormType formType, Guid id)
        {
            // AddressLabel and Payment have labels below but reach default here, so creating a
            // form for either one throws NotSupportedException.
            switch (formType)
            {
                case FormType.Quote:
                case FormType.TotalQuote:
                case FormType.OrderAcknowledgment:
                case FormType.Order:
                case FormType.Waybill:
                case FormType.SalesTicket:
                case FormType.Delivery:
                case FormType.Invoice:
                    // The form type is passed in so that this one class can stand for each type in
                    // the group.
                    return new FormHanbaiClassic(id, formType);
                case FormType.Detailed:
                case FormType.Total:
                    return new FormHanbaiClassic(id, formType);
                case FormType.Reciept:
                    return new FormHanbaiClassic(id, formType);
                default:
                    // The message is the enum's ToString, which is the member name, or the number
                    // for a value that has no name.
                    throw new NotSupportedException(formType.ToString());
            }
        }

        /// <summary>
        /// 帳票の種類を文字列に変換するメソッドです。
        /// </summary>
        /// <param name="formType">帳票の種類。</param>
        /// <returns>文字列。</returns>
        public static string ToDisplayString(this FormType formType)
        {
            // Each label below is the Japanese name of its form type.
            switch (formType)
            {
                case FormType.Quote:
                    return "見積書";
                case FormType.TotalQuote:
                    return "合計見積書";
                case FormType.OrderAcknowledgment:
                    return "注文請書";
                case FormType.Order:
                    return "注文書";
                case FormType.Waybill:
                    return "送り状";
                case FormType.SalesTicket:
                    return "売上伝票";
                case FormType.Delivery:
                    return "納品書";
                case FormType.Invoice:
                    return "請求書";
                case FormType.Detailed:
                    return "請求明細書";
                case FormType.Reciept:
                    return "領収証";
                case FormType.AddressLabel:
                    return "宛名ラベル";
                case FormType.Total:
                    return "合計請求書";
                case FormType.Payment:
                    return "支払明細書";
                default:
                    // A value with no label, such as an integer cast to FormType that matches no
                    // member, throws here instead of returning an empty string.
                    throw new NotSupportedException(formType.ToString());
            }
        }
	}
}
