/*
 * Holds the receipt output options as strings plus a font setting per PrintItem; an
 * IReceiptOutputSettingSerializer saves and loads it, and POutHigeCollectionSerializer writes its
 * FontSetting map.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 領収書出力設定 (values are kept as the text of the dialog's controls)
    /// </summary>
    public class ReceiptSetting
    {
        public ReceiptSetting()
        {
            // Every item starts with unchecked boxes and the default font, so a file missing an
            // item keeps these.
            this.FontSetting = new Dictionary<PrintItem, Set>();
            // Enum.GetValues yields every PrintItem member, so after construction each member has
            // a key and indexing FontSetting by any member does not throw, unless the map is
            // replaced through its setter.
            foreach (PrintItem item in System.Enum.GetValues(typeof(PrintItem)))
            {
                this.FontSetting[item] = new Set(false, false, SystemFonts.DefaultFont);
            }
        }

        /// <summary>
        /// The string options have no initializer and stay null until set, so a reader must handle
        /// null for any option never assigned.
        /// </summary>
        public string TorihikisakiSelectChecked { get; set; }
        public string blankGyoTorihikisakiname { get; set; }
        public string NyukinKizitsu { get; set; }
        public string NyukinKizituCheck { get; set; }
        public string NyuiminSimei { get; set; }
        public string NyuiminSimeiCheck { get; set; }
        public string KounyuSyouhin { get; set; }
        public string KounyuSyouhinCheck { get; set; }
        public string printchobi { get; set; }
        public string ShosiPrint { get; set; }
        public string Textbiko { get; set; }
        public string Hyomenbiko { get; set; }
        public string Goraishobun { get; set; }
        public string YukoKigen { get; set; }
        public string TestPrint { get; set; }
        public string Bikouran2 { get; set; }
        public string PrintManual { get; set; }
        public string dtNyukin { get; set; }
        public string dtNyukinCheck { get; set; }
        public string NyukinIrai { get; set; }
        public string NyukinIraiCheck { get; set; }
        public string KakeUriage { get; set; }
        public string KakeUriageCheck { get; set; }
        public string NyukinMemo { get; set; }
        public string NyukinMemoCheck { get; set; }
        public string RecordPrint { get; set; }
        public string Hyoudai { get; set; }
        public string Midasi { get; set; }
        /// <summary> 空白行出力位置 </summary>
        public string blankGyo { get; set; }

        /// <summary> フォント出力設定 </summary>
        public Dictionary<PrintItem, Set> FontSetting { get; set; }
    }
}
