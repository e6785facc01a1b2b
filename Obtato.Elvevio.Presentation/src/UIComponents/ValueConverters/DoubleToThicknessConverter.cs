/*
 * Combines four multi-binding values, in left, top, right, bottom order, into a Thickness; each
 * value is parsed from its string form.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Obtato.Elvevio.Presentation.UIComponents.ValueConverters {
    public class DoubleToThicknessConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Fewer than four values, or any value whose text does not parse as a double under the
            // current culture, gives Binding.DoNothing so the target keeps its value; any extra
            // values are ignored.
            if (values == null ||
                values.Length < 4 ||
                !double.TryParse(values[0].ToString(), out double left) ||
                !double.TryParse(values[1].ToString(), out double top) ||
                !double.TryParse(values[2].ToString(), out double right) ||
                !double.TryParse(values[3].ToString(), out double bottom)) {
                return Binding.DoNothing;
            }
            
            return new Thickness(left, top, right, bottom);
        }

        /// <summary>
        /// Only one-way bindings are supported, because converting back always throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException("Not implemented");
        }
    }
}
