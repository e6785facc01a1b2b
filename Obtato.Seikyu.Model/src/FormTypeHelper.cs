/*
 * Extension method mapping a FormType to the relative URI of its small detail-view icon.
 */
using System;


namespace Obtato.Seikyu.Model
{
    public static class FormTypeHelper
    {
     
        public static Uri GetMinimumIconUri(this FormType formType)
        {
            // Stays null for form types that have no icon.
            Uri uri = null;

            switch (formType)
            {
                case FormType.Detailed:
                    uri = new Uri("/Resources/Images/DetailViewDetailed.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.DeliveryInvoice:
                    uri = new Uri("/Resources/Images/DetailViewInvoice.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.Quote:
                    uri = new Uri("/Resources/Images/DetailViewQuote.ico", UriKind.RelativeOrAbsolute);
                    break;
                case FormType.Reciept:
                    uri = new Uri("/Resources/Images/DetailViewReceipt.ico", UriKind.RelativeOrAbsolute);
                    break;
                // AddressLabel and Total fall through with no icon, so callers receive null rather
                // than an exception.
                case FormType.AddressLabel:
                case FormType.Total:
                    break;
                default:
                    // Any value not listed, such as an out-of-range cast integer, throws
                    // NotSupportedException naming it.
                    throw new NotSupportedException(string.Format("NotSupported FormType:{0}", formType.ToString()));
            }

            return uri;
        }
    }
}
