/*
 * Maps each FormType to the form object that holds it and to its Japanese display label.
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class FormTypeHelper
    {
        public static FormBase CreateIForm(this FormType formType,Guid id)
        {
            // Quote and DeliveryInvoice share one form class and are told apart by FormType;
            // AddressLabel, Total and any other value throw NotSupportedException.
            switch (formType)
            {
                case FormType.Quote:
                case FormType.DeliveryInvoice:
                    return new FormQuoteDeliveryInvoice(id) { FormType = formType };
                case FormType.Detailed:
                    return new FormDetailed(id) { FormType = formType };
                case FormType.Reciept:
                    return new FormRecipt(id) { FormType = formType };
                default:
                    throw new NotSupportedException(formType.ToString());
            }
        }
        public static string ToDisplayString(this FormType formType)
        {
            // Every type listed here has a label, including AddressLabel and Total, which
            // CreateIForm cannot build.
            switch (formType)
            {
                case FormType.Quote: return "見積書";
                case FormType.DeliveryInvoice: return "納品書・請求書";
                case FormType.Detailed: return "請求明細書";
                case FormType.Reciept: return "領収証";
                case FormType.AddressLabel: return "宛名ラベル";
                case FormType.Total: return "合計請求書";
                default: throw new NotSupportedException(formType.ToString());
            }
        }
    }
}
