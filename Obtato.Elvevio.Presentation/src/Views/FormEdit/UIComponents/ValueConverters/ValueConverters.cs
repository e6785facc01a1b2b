/*
 * One-way WPF binding converters for the form editor's layout view. They turn a bool into a border
 * type name, scale an element's width for display, scale a margin around a 50-unit offset, and
 * turn a date or empty text into display text. Inputs that fail the checks give a fixed result: a
 * default name, Binding.DoNothing or an empty string. Both text converters share a fallback: the
 * parameter is parsed as a LayoutControlType, labels get an empty string, and other types get
 * their display name in angle brackets. Every ConvertBack throws NotImplementedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters
{
    /// <summary>
    /// ブーリアン値をバインディング対象の枠種別名に変換するコンバータです。
    /// </summary>
    public class BoolToBorderNameConverter : IValueConverter
    {
        /// <summary>
        /// ブーリアン値をバインディング対象の枠種別名に変換します。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="targetType">結果出力先の型</param>
        /// <param name="parameter">引数</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>変換結果</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that isn't a bool, including null, gets the plain border name. Only true
            // gives the table border name.
            if (!(value is bool))
            {
                //ブーリアンでない場合は「罫線」とします。
                return "罫線";
            }

            return ((bool)value == true) ? "テーブル罫線" : "罫線";
        }

        /// <summary>
        /// <see cref="IValueConverter"/>が実装できない旨の例外を発生させます。
        /// </summary>
        /// <param name="value">変換対象値</param>
        /// <param name="targetType">変換先の型</param>
        /// <param name="parameter">引数文字列</param>
        /// <param name="culture">カルチャ</param>
        /// <returns>変換後の値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 表示サイズに変換するコンバータクラスです。
    /// </summary>
    public class ControlScaleToWidthConverter : IMultiValueConverter
    {
        /// <summary>
        /// 値を変換します
        /// </summary>
        /// <param name="values">値配列</param>
        /// <param name="targetType">対象の型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>変換された値</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] must be a FrameworkElement, and the text of values[1] must parse as a
            // double in the current culture. Otherwise Binding.DoNothing leaves the target value
            // as it is.
            if (values == null || values.Length < 2
                || !(values[0] is FrameworkElement) || (!double.TryParse(values[1].ToString(), out double scale)))
            {
                return Binding.DoNothing;
            }

            var ctr = values[0] as FrameworkElement;

            // Only the width is scaled, and the margins are added unscaled. Example: Width 100 at
            // scale 1.5 with margins 10 and 5 gives 165.
            return ctr.Width * scale + ctr.Margin.Left + ctr.Margin.Right;

        }

        /// <summary>
        /// 値を逆変換します
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="targetTypes">対象の指定配列</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>逆変換された値配列</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }

    /// <summary>
    /// Marginのサイズに変換するコンバータクラスです。
    /// </summary>
    public class ControlScaleToMarginConverter : IMultiValueConverter
    {
        /// <summary>
        /// 値を変換します
        /// </summary>
        /// <param name="values">値配列</param>
        /// <param name="targetType">対象の型</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>変換された値</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2
                || !(values[0] is Thickness) || (!double.TryParse(values[1].ToString(), out double scale)))
            {
                return Binding.DoNothing;
            }

            // Thickness is a struct, so the unboxed copy is changed and returned while the bound
            // source value stays untouched.
            var margin = (Thickness)values[0];
            // Each side is scaled around 50, so a side of exactly 50 doesn't move. At scale 2, 70
            // becomes 90 and 30 becomes 10.
            margin.Left = (margin.Left - 50) * scale + 50;
            margin.Top = (margin.Top - 50) * scale + 50;
            margin.Right = (margin.Right - 50) * scale + 50;
            margin.Bottom = (margin.Bottom - 50) * scale + 50;

            return margin;
        }

        /// <summary>
        /// 値を逆変換します
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="targetTypes">対象の指定配列</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>逆変換された値配列</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }

    /// <summary>
    /// 日付を表示用文字列に変換するコンバータクラスです。
    /// </summary>
    public class DateFormatToDisplayTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// 日付フォーマットを表示用文字列に変換します。
        /// 指定されたアイテムタイプに基づいて文字列を生成します。
        /// </summary>
        /// <param name="values">値配列(DateTime, 日付フォーマット, 和暦データ)</param>
        /// <param name="targetType">対象の型</param>
        /// <param name="parameter">アイテムタイプ(LayoutControlTypeを文字列変換した値)</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>変換された値</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] may be null or a DateTime, since a boxed DateTime passes the DateTime?
            // test. values[1] may be any non-null format, and values[2] must be an Era. Any other
            // input gives the empty string.
            if (values == null || values.Length < 3
                || ((!(values[0] is DateTime?) && values[0] != null) || values[1] == null || !(values[2] is Era)))
            {
                // 無効なパラメータの場合は空文字列を返す
                return string.Empty;
            }

            var dt = (DateTime?)values[0];
            string format = values[1].ToString();
            Era era = (Era)values[2];
            // A null date skips formatting and falls through to the placeholder, as does a format
            // result that is null or empty.
            string displayString = dt == null ? string.Empty : FormatHelper.DateFormatToDisplayString(dt.Value, era, format);
            if (string.IsNullOrEmpty(displayString))
            {
                // <>付きの項目名を返す
                try
                {
                    // Any exception here is caught and gives an empty string, including the one
                    // from a null parameter.
                    var layoutControlType = EnumHelper.Parse<LayoutControlType>(parameter.ToString());
                    // Labels get no placeholder, while other types show their display name in
                    // angle brackets.
                    return (LayoutControlTypeHelper.IsLabel(layoutControlType)) ?
                        string.Empty : "<" + LayoutControlTypeHelper.ToDisplayString(layoutControlType) + ">";
                }
                catch
                {
                    return string.Empty;
                }
            }
            else
            {
                return displayString;
            }
        }

        /// <summary>
        /// 値を逆変換します
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="targetTypes">対象の指定配列</param>
        /// <param name="parameter">パラメータ</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>逆変換された値配列</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Not implemented");
        }
    }

    /// <summary>
    /// 文字列が空の場合、表示用文字列に変換するコンバータクラスです。
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class DisplayStringToDisplayTextConverter : IValueConverter
    {
        /// <summary>
        /// データが存在しない場合、表示用文字列を返します。
        /// それ以外はデータをそのまま返します。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="targetType">結果出力先の型</param>
        /// <param name="parameter">指定項目</param>
        /// <param name="culture">カルチャ情報</param>
        /// <returns>変換結果</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, or any value whose text is empty, gets the placeholder. Any other value is
            // returned as the original object, not as its string.
            if (value == null || value.ToString() == string.Empty)
            {
                // <>付きの項目名を返す
                try
                {
                    // Uses the same fallback as DateFormatToDisplayTextConverter. A null parameter
                    // or any parse exception gives an empty string, labels also get an empty
                    // string, and other types get their display name in angle brackets.
                    var layoutControlType = EnumHelper.Parse<LayoutControlType>(parameter.ToString());
                    return (LayoutControlTypeHelper.IsLabel(layoutControlType)) ?
                        string.Empty : "<" + LayoutControlTypeHelper.ToDisplayString(layoutControlType) + ">";
                }
                catch
                {
                    return string.Empty;
                }
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// <see cref="IValueConverter"/>が実装できない旨の例外を発生させます。
        /// </summary>
        /// <param name="value">変換対象値</param>
        /// <param name="targetType">変換先の型</param>
        /// <param name="parameter">引数文字列</param>
        /// <param name="culture">カルチャ</param>
        /// <returns>変換後の値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
