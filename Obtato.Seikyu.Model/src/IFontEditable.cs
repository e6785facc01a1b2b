using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// フォントを編集可能なコントロールのインターフェイス。
    /// </summary>
    public interface IFontEditable : INotifyPropertyChanged
    {
        /// <summary>
        /// フォント名。
        /// </summary>
        string FontName { get; set; }

        /// <summary>
        /// フォントサイズ。
        /// </summary>
        double FontSize { get; set; }

        /// <summary>
        /// 太字か可否。
        /// </summary>
        bool IsBold { get; set; }

        /// <summary>
        /// イタリック体か可否。
        /// </summary>
        bool IsItalic { get; set; }

        /// <summary>
        /// 下線付きか可否。
        /// </summary>
        bool IsUnderline { get; set; }

        /// <summary>
        /// 文字色。
        /// </summary>
        ColorInfo Color { get; set; }

        /// <summary>
        /// テーマ色を使用するか可否。
        /// </summary>
        bool UseFontTheme { get; set; }

        /// <summary>
        /// 縦方向の配置。
        /// </summary>
        VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// 横方向の配置。
        /// </summary>
        HorizontalAlignment HorizontalAlignment { get; set; }
    }
}
