using System;
using System.Drawing;
using System.Globalization;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 保存された文字列からフォントを組み立てる
    /// </summary>
    public class SplitterHelper
    {
        /// <summary>
        /// name, size ("9" or "10.5") and style (FontStyle names, e.g. "Bold, Italic") as written
        /// from Font.Name, Font.Size and Font.Style.
        /// </summary>
        public Font CreateFontSetting(string name, string size, string style)
        {
            var fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), style);
            return new Font(name, float.Parse(size, CultureInfo.InvariantCulture), fontStyle);
        }
    }
}
