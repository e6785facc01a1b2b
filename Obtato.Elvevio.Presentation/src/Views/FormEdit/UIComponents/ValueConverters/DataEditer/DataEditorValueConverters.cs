/*
 * Small converters for the data editor: an integer offset, first-page and last-page tests over a
 * PageViewModel and its page count, and a text visibility test. The page and text converters
 * return bool, not Visibility, and each falls back to a fixed answer when its inputs are missing
 * or of the wrong type.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// 整数値にパラメータの値を加算するコンバータです。
    /// </summary>
    public class IntValueAddConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int))
            {
                return value;
            }
            // The parameter is converted with the invariant culture; e.g. value 3 and parameter
            // "2" give 5, and no parameter adds 0.
            return (int)value + System.Convert.ToInt32(parameter ?? 0, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 値[0]のページが先頭ページかどうかを返すコンバータです。(値[1]はページ数)
    /// </summary>
    public class DataEditorFormIsFirstPageConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only values[0] is read; without a page the answer is true.
            var page = values.Length > 0 ? values[0] as PageViewModel : null;
            if (page == null)
            {
                return true;
            }
            return page.PageIndex == 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 値[0]のページが最終ページかどうかを返すコンバータです。(値[1]はページ数)
    /// </summary>
    public class DataEditorFormIsLastPageConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var page = values.Length > 0 ? values[0] as PageViewModel : null;
            // Without a page, or without an int count at values[1], the answer is true.
            if (page == null || values.Length < 2 || !(values[1] is int))
            {
                return true;
            }
            // E.g. with 5 pages, PageIndex 4 is the last; a count of 0 matches no index from 0 up.
            return page.PageIndex == (int)values[1] - 1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 値[0]の文字列を表示するかどうかを返すコンバータです。
    /// 値が空の項目は、テーブルの編集中(値[1])だけ表示します。
    /// </summary>
    public class IsVisibleTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value uses its ToString, so 0 becomes "0" and counts as text.
            var text = values.Length > 0 ? values[0] as string ?? values[0]?.ToString() : null;
            var isEditing = values.Length > 1 && values[1] is bool && (bool)values[1];
            // Editing shows the item even when its text is empty.
            return isEditing || !string.IsNullOrEmpty(text);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
