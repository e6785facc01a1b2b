/*
 * Turns a per-item font setting map into a FontSetting element with one Font child per entry.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// フォント出力設定を XML にする (same Font elements as the receipt settings file)
    /// </summary>
    public static class POutHigeCollectionSerializer
    {
        public static XElement Serialize(Dictionary<PrintItem, Set> fontSetting)
        {
            var result = new XElement("FontSetting");
            foreach (var pair in fontSetting)
            {
                // Item holds the PrintItem member name, ComboBox2 the float size written
                // invariantly (10.5 becomes "10.5"), and ComboBox3 the FontStyle text such as
                // "Bold, Italic".
                result.Add(new XElement("Font",
                    new XAttribute("CheckBox1", pair.Value.Chk1),
                    new XAttribute("CheckBox2", pair.Value.Chk2),
                    new XAttribute("ComboBox", pair.Value.font.Name),
                    new XAttribute("ComboBox2", pair.Value.font.Size),
                    new XAttribute("ComboBox3", pair.Value.font.Style),
                    new XAttribute("Item", pair.Key)));
            }
            return result;
        }
    }
}
