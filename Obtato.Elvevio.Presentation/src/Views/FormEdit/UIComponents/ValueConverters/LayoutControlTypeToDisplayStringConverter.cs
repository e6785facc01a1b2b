/*
 * Turns a LayoutControlType value into its display text for WPF bindings by calling the
 * ToDisplayString extension, and supports conversion in this one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    /// <summary>
    /// コントロール種別を表示文字列に変換するコンバータです。
    /// </summary>
    public class LayoutControlTypeToDisplayStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, or a boxed value of any other type, shows as an empty string instead of
            // throwing on the cast below.
            if (!(value is LayoutControlType))
            {
                return string.Empty;
            }
            return ((LayoutControlType)value).ToDisplayString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
