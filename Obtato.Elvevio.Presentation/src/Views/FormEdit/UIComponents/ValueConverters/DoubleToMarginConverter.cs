/*
 * Turns a bound number into a WPF Thickness by taking the Thickness passed as the converter
 * parameter and filling only its NaN sides with that number, so sides the parameter already sets
 * stay as given. A parameter that is not a Thickness, or a value that does not parse, leaves the
 * target unchanged, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    public class DoubleToMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(parameter is Thickness)) return Binding.DoNothing;
            // Thickness is a struct, so unboxing gives a copy; the shared parameter instance is
            // not changed between calls.
            var thickness = (Thickness)parameter;
            double val = 0;

            if (!double.TryParse(value.ToString(), out val)) return Binding.DoNothing;
            if (double.IsNaN(thickness.Top))
                thickness.Top = val;
            if (double.IsNaN(thickness.Left))
                thickness.Left = val;
            if (double.IsNaN(thickness.Right))
                thickness.Right = val;
            if (double.IsNaN(thickness.Bottom))
                thickness.Bottom = val;
            return thickness;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
