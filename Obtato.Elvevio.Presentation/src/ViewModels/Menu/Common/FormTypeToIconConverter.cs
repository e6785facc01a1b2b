/*
 * WPF value converter that maps a FormType to the icon image shown for it, building a BitmapImage
 * from an application-relative resource path. Several form types share one icon. A null value, or
 * a type with no mapping, produces no image.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.Menu.Common
{
    /// <summary>
    /// 各フォームの型を、Icon画像ファイルにマッピングするためのコンバータ
    /// </summary>
    [ValueConversion(typeof(FormType), typeof(BitmapImage))]
    public class FormTypeToIconConverter : IValueConverter
    {
        /// <summary>
        /// 型をIcon画像ファイルに変換する
        /// </summary>
        /// <param name="value">型</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value yields null, so the binding target gets no image and the cast below is
            // never reached.
            if (value == null)
                return null;

            // This unboxing cast throws InvalidCastException if the bound value is not a FormType.
            FormType formType = (FormType)value;

            string fileName = null;

            // Each case assigns only fileName; the image itself is built once, after the switch.
            switch (formType)
            {
                case FormType.Quote:
                    {
                        fileName = "ContentsViewQuote.ico";
                        break;
                    }
                case FormType.Delivery:
                    {
                        fileName = "ContentsViewDelivery.ico";
                        break;
                    }
                case FormType.Invoice:
                    {
                        fileName = "ContentsViewInvoice.ico";
                        break;
                    }
                // SalesTicket, Detailed and Total fall through to the same icon,
                // ContentsViewDetailed.ico.
                case FormType.SalesTicket:
                case FormType.Detailed:
                case FormType.Total:
                    {
                        fileName = "ContentsViewDetailed.ico";
                        break;
                    }
                case FormType.Reciept:
                    {
                        fileName = "ContentsViewReceipt.ico";
                        break;
                    }
                case FormType.Order:
                    {
                        fileName = "ContentsViewOrder.ico";
                        break;
                    }
                case FormType.OrderAcknowledgment:
                    {
                        fileName = "ContentsViewOrderAcknowledgment.ico";
                        break;
                    }
                case FormType.Waybill:
                    {
                        fileName = "ContentsViewWaybill.ico";
                        break;
                    }
            }

            // fileName stays null when formType matches no case, which leads to the null return
            // below.
            if (fileName != null)
            {
                // The path is relative to the application's resources; for example, FormType.Order
                // gives /Resources/Images/ContentsViewOrder.ico.
                string packUri = "/Resources/Images/";

                packUri += fileName;

                BitmapImage bitmap = new BitmapImage();
                // UriSource must be set between BeginInit and EndInit, and EndInit starts the load
                // from that URI.
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(packUri, UriKind.RelativeOrAbsolute);
                bitmap.EndInit();

                return bitmap;
            }

            return null;
        }

        /// <summary>
        /// ConvertToの逆動作は行わない（未実装）
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
