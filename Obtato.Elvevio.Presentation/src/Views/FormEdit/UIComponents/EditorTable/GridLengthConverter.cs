/*
 * Converts a pixel size to a fixed GridLength for grid rows or columns, and back to its number.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// 幅・高さ(ピクセル値)と GridLength を相互に変換するコンバータです。
    /// </summary>
    public class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double length)
            {
                return new GridLength(length, GridUnitType.Pixel);
            }
            // A double such as 50 becomes 50 pixels; null or any other type gives an Auto length.
            return GridLength.Auto;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is GridLength gridLength)
            {
                // Returns Value whatever the unit type; DoNothing below leaves the source
                // unchanged for other values.
                return gridLength.Value;
            }
            return Binding.DoNothing;
        }
    }
}
