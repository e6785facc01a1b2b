/*
 * A text style's font, alignment and colour, with two switches, IsUseTextStyle and IsUseFontTheme,
 * kept beside those values.
 */
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 文字スタイルの設定
    /// </summary>
    public interface ITextStyle
    {
        /// <summary>
        /// A flag stored beside the style values; this interface sets no rule tying it to them.
        /// </summary>
        bool IsUseTextStyle { get; set; }

        FontFamily FontFamily { get; set; }

        double FontSize { get; set; }

        bool IsBold { get; set; }

        bool IsItalic { get; set; }

        bool IsUnderline { get; set; }

        VerticalAlignment VerticalAlignment { get; set; }

        HorizontalAlignment HorizontalAlignment { get; set; }

        Brush Foreground { get; set; }

        bool IsUseFontTheme { get; set; }
    }
}
