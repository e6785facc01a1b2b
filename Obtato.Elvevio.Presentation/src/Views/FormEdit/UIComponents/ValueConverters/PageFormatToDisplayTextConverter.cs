/*
 * Renders page numbering text from the current page, the total page count and a
 * NumberOfPagesFormat, and passes them to FormatHelper.PageFormatToDisplayString with a fixed last
 * argument of 1. Both page values are accepted as anything whose string form parses as an int; any
 * other input leaves the target unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    /// <summary>
    /// ページ数フォーマットの値変換表示用コンバーター
    /// </summary>
    public class PageFormatToDisplayTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // currentPage and numberOfPages are declared by the out arguments inside this
            // condition and are definitely assigned only after it passes.
            if (values == null || values.Length < 3
                || values[0] == null || int.TryParse(values[0].ToString(), out int currentPage) == false
                || values[1] == null || int.TryParse(values[1].ToString(), out int numberOfPages) == false
                || values[2] is NumberOfPagesFormat == false)
            {
                return Binding.DoNothing;
            }

            var format = (NumberOfPagesFormat)values[2];
            return FormatHelper.PageFormatToDisplayString(currentPage, numberOfPages, format, 1);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }
}
