/*
 * Formats a bound string with a prefix and a suffix through
 * FormatHelper.StringFormatToDisplayString. If that gives null or empty text, the parameter is
 * read as a layout control type. The result is then empty for labels and the type's display name
 * in angle brackets for any other type, the same placeholder rule the form number converter uses.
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
    /// 文字列フォーマットの値変換表示用コンバーター
    /// </summary>
    public class StringFormatToDisplayTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // && binds tighter than ||, so the middle clause rejects only a non-null text that is
            // not a string. A null text is allowed and becomes "", while the prefix and suffix
            // must be actual strings.
            if (values == null || values.Length < 3
                || (values[0] is string) == false && values[0] != null
                || (values[1] is string) == false || (values[2] is string) == false)
            {
                return Binding.DoNothing;
            }

            string str = values[0]?.ToString() ?? "";
            string prefix = values[1]?.ToString() ?? "";
            string suffix = values[2]?.ToString() ?? "";
            string result = FormatHelper.StringFormatToDisplayString(str, prefix, suffix);
            if (string.IsNullOrEmpty(result))
            {
                try
                {
                    LayoutControlType type = EnumHelper.Parse<LayoutControlType>(parameter.ToString());
                    return LayoutControlTypeHelper.IsLabel(type) ? string.Empty : "<" + LayoutControlTypeHelper.ToDisplayString(type) + ">";
                }
                catch
                { return string.Empty; }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }
}
