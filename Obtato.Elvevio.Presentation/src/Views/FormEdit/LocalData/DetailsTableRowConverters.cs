/*
 * One-way WPF converters for the cells of a details table row. FormElementTemplateSelector picks a
 * control for an input item's view model by handing it to one of five shared cell converters. The
 * other converters turn domain alignments, margins, widths, empty strings and colour text into WPF
 * values, and fall back to a fixed default when the input is not of the expected type. Every
 * ConvertBack throws, so these converters suit only one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.LocalData
{
    /// <summary>
    /// 明細行のセルに置く入力項目のビューモデルから、表示するコントロールを作成するコンバータです。
    /// </summary>
    public class FormElementTemplateSelector : IValueConverter
    {
        /// <summary>
        /// Static, so all selector instances share one of each cell converter.
        /// </summary>
        private static readonly ItemFooterLabelToCellConverter _itemFooterConverter = new ItemFooterLabelToCellConverter();
        private static readonly LabelToCellConverter _labelConverter = new LabelToCellConverter();
        private static readonly StringTextBoxToCellConverter _stringConverter = new StringTextBoxToCellConverter();
        private static readonly NumTextBoxToCellConverter _numConverter = new NumTextBoxToCellConverter();
        private static readonly DateTextBoxToCellConverter _dateConverter = new DateTextBoxToCellConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Checked first: a detail item in an item-row footer cell goes to the footer converter
            // even if a later test would also match it.
            if (value is DetailInputFormItemViewModel detail && (detail.Parent as TableCellViewModel)?.IsInItemRowFooter == true)
            {
                return _itemFooterConverter.Convert(value, targetType, parameter, culture);
            }
            // The order of the remaining tests matters only for a view model that matches more
            // than one of them; the first match wins.
            if (value is StaticLabelViewModel || value is PageNumLabelViewModel || value is NumBindLabelViewModel)
            {
                return _labelConverter.Convert(value, targetType, parameter, culture);
            }
            if (value is StringInputItemBaseViewModel || value is DetailStringBindTextBoxViewModel)
            {
                return _stringConverter.Convert(value, targetType, parameter, culture);
            }
            if (value is NumInputItemBaseViewModel || value is DetailNumBindTextBoxViewModel)
            {
                return _numConverter.Convert(value, targetType, parameter, culture);
            }
            if (value is DateInputItemBaseViewModel || value is DetailDateBindTextBoxViewModel)
            {
                return _dateConverter.Convert(value, targetType, parameter, culture);
            }
            // Any other view model gets no control.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 項目の横位置を WPF の配置に変換するコンバータです。
    /// </summary>
    public class TableCellHorizalAlignSelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-enum value is drawn left-aligned.
            if (!(value is Domain.Model.HorizontalAlignment))
            {
                return HorizontalAlignment.Left;
            }
            // Any value without its own case, whatever its name, falls to default and is
            // left-aligned.
            switch ((Domain.Model.HorizontalAlignment)value)
            {
                case Domain.Model.HorizontalAlignment.Center:
                    return HorizontalAlignment.Center;
                case Domain.Model.HorizontalAlignment.Right:
                    return HorizontalAlignment.Right;
                // Justify has no WPF counterpart, so the content is stretched across the cell.
                case Domain.Model.HorizontalAlignment.Justify:
                    return HorizontalAlignment.Stretch;
                default:
                    return HorizontalAlignment.Left;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 項目の縦位置を WPF の配置に変換するコンバータです。
    /// </summary>
    public class TableCellVerticalAlignSelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-enum value is centred vertically, the same as the default case.
            if (!(value is Domain.Model.VerticalAlignment))
            {
                return VerticalAlignment.Center;
            }
            switch ((Domain.Model.VerticalAlignment)value)
            {
                case Domain.Model.VerticalAlignment.Top:
                    return VerticalAlignment.Top;
                case Domain.Model.VerticalAlignment.Bottom:
                    return VerticalAlignment.Bottom;
                case Domain.Model.VerticalAlignment.Justify:
                    return VerticalAlignment.Stretch;
                default:
                    return VerticalAlignment.Center;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 明細行のセル内の余白を返すコンバータです。余白の値(double/Thickness)以外は余白なしとします。
    /// </summary>
    public class TableCellMarginSelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An existing Thickness passes through; a double such as 4 gives 4 on every side.
            if (value is Thickness)
            {
                return value;
            }
            if (value is double)
            {
                return new Thickness((double)value);
            }
            // Anything else, including null or an int, gives no margin.
            return new Thickness(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 空の文字列を非表示に変換するコンバータです。
    /// </summary>
    public class StringNullOrEmptyToVisibilitySelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value counts as empty too, so it is collapsed.
            return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 幅が 0 のコントロールを表示しないためのコンバータです。
    /// 表示状態を求められた時は幅 0 を非表示に、数値を求められた時は幅 0 を未指定(NaN)にします。
    /// </summary>
    public class ControlWidthZeroTemplateSelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-double value, such as null or an int, is treated as width 0.
            var width = value is double ? (double)value : 0d;
            // The result type follows the target: Visibility for a Visibility property, otherwise
            // a width number.
            if (targetType == typeof(Visibility))
            {
                return width == 0 ? Visibility.Collapsed : Visibility.Visible;
            }
            // NaN is the WPF value for an unset width, so a 0 width sizes to content; e.g. 120
            // stays 120.
            return width == 0 ? double.NaN : width;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 色の文字列をブラシに変換するコンバータです。ブラシはそのまま返します。
    /// </summary>
    public class StringToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A string such as "Red" is parsed into a brush by a new BrushConverter on each call;
            // any non-string value, a brush or null, is returned unchanged.
            return value is string text ? new BrushConverter().ConvertFromString(text) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
