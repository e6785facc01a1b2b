/*
 * Builds the displayed form number from three bound values: the number, a prefix and a suffix,
 * with the number padded to eight digits. When the first value is missing or not an integer, the
 * parameter is read as a layout control type. That gives empty text for labels and the type's
 * display name in angle brackets for any other type.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    /// <summary>
    /// 帳票番号の値変換表示用コンバーター
    /// </summary>
    public class FormNoToDisplayTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 3) return Binding.DoNothing;
            int formNo;
            if (!int.TryParse(values[0]?.ToString(), out formNo))
            {
                // Any failure here, including a null parameter throwing on ToString, ends in the
                // catch and yields empty text.
                try
                {
                    LayoutControlType type = EnumHelper.Parse<LayoutControlType>(parameter.ToString());
                    return LayoutControlTypeHelper.IsLabel(type) ? string.Empty : "<" + LayoutControlTypeHelper.ToDisplayString(type) + ">";
                }
                catch
                { return string.Empty; }
            }   
            string prefix = values[1]?.ToString() ?? "";
            string suffix = values[2]?.ToString() ?? "";

            // Example: formNo 123, prefix "No." and suffix "-A" give "No.00000123-A"; the custom
            // format pads numbers but does not cut ones longer than eight digits.
            return prefix + String.Format("{0:00000000}", formNo) + suffix;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }
}
