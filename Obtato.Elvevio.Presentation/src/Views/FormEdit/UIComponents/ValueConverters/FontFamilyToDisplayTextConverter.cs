/*
 * Shows a font family by its ja-jp family name when the font has one, and otherwise by the
 * FontFamily's own string form. A value that is null or not a FontFamily leaves the target
 * unchanged, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    [ValueConversion(typeof(FontFamily), typeof(string))]
    public class FontFamilyToDisplayTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var fontFamily =  value as FontFamily; 
            if (fontFamily == null) return Binding.DoNothing;
            // FirstOrDefault returns null when FamilyNames has no ja-jp entry, and that null
            // triggers the ?? fallback.
            return fontFamily.FamilyNames.Where(fn => fn.Key == XmlLanguage.GetLanguage("ja-jp"))
                .Select(fn => fn.Value)
                .FirstOrDefault() ?? fontFamily.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
