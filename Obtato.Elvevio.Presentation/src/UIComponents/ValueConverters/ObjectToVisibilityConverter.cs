/*
 * Turns any binding value into a Visibility, collapsing the element for null and showing it for
 * everything else, and converts in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;


namespace Obtato.Elvevio.Presentation.UIComponents.ValueConverters {

    /// <summary>
    /// Declares the source and target types of the conversion for WPF tooling.
    /// </summary>
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class ObjectToVisibilityConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Only null collapses. An empty string or zero still gives Visible.
            if (value == null) {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Because ConvertBack throws, the converter suits only OneWay bindings.
            throw new NotImplementedException("Not implemented");
        }

    }
}
