/*
 * Text, font, alignment and colour of an input item, plus the IsInContainer flag, as one property
 * set.
 */
using System.Windows.Media;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// テーブルのセルや左寄せパネルに入れられる入力項目
    /// </summary>
    public interface IInputtable
    {
        bool IsInContainer { get; set; }

        string DisplayString { get; set; }

        FontFamily FontFamily { get; set; }

        double FontSize { get; set; }

        bool IsBold { get; set; }

        bool IsItalic { get; set; }

        bool IsUnderline { get; set; }

        VerticalAlignment VerticalAlignment { get; set; }

        HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// A WPF Brush, so the colour is held as a brush rather than as text.
        /// </summary>
        Brush Foreground { get; set; }
    }
}
