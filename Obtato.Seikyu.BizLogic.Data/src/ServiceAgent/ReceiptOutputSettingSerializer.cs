/*
 * Saves the receipt output settings as XML, loads them back, and compares two settings objects.
 * Serialize writes every string property as a child element of ReceiptOutputSetting, then one Font
 * element per print item keyed by an Item attribute, then BlankLine. Deserialize reads the same
 * element names by XPath, rebuilds the fonts in ReadFontSetting by matching the Item attribute to
 * the PrintItem name, and finds BlankLine by name. IsChanged compares the same properties except
 * TorihikisakiSelectChecked. ReadFontSetting is the only method that catches exceptions, and it
 * skips unreadable font entries one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 領収書出力機能XML保存ファイルのシリアライザ・デシリアライザ
    /// </summary>
    public partial class ReceiptOutputSettingSerializer : IReceiptOutputSettingSerializer
    {
        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="receiptsetting">領収書発行取引先・日付</param>
        /// <param name="filePath">書き込みファイルパス</param>
        public void Serialize(ReceiptSetting receiptsetting, string filePath)
        {
            // Element names must match the XPath names in Deserialize exactly, including case such
            // as blankGyoTorihikisakiname and printchobi, or that value is lost on load. A null
            // property becomes an empty element and is read back as an empty string, not null.
            // Each Font element takes Chk1, Chk2 and the font's Name, Size and Style from
            // FontSetting. A null font for any of the eight items throws NullReferenceException
            // before Save runs, so no file is written.
            var document = new XDocument(
                new XElement("ReceiptSettings",
                    new XAttribute("Version", "1.0"),
                    new XElement("ReceiptOutputSetting", filePath,
                        new XElement("TorihikisakiSelectChecked", receiptsetting.TorihikisakiSelectChecked),
                        new XElement("blankGyoTorihikisakiname", receiptsetting.blankGyoTorihikisakiname),
                        new XElement("NyukinKizitsu", receiptsetting.NyukinKizitsu),
                        new XElement("NyukinKizituCheck", receiptsetting.NyukinKizituCheck),
                        new XElement("NyuiminSimei", receiptsetting.NyuiminSimei),
                        new XElement("NyuiminSimeiCheck", receiptsetting.NyuiminSimeiCheck),
                        new XElement("KounyuSyouhin", receiptsetting.KounyuSyouhin),
                        new XElement("KounyuSyouhinCheck", receiptsetting.KounyuSyouhinCheck),
                        new XElement("printchobi", receiptsetting.printchobi),
                        new XElement("ShosiPrint", receiptsetting.ShosiPrint),
                        new XElement("Textbiko", receiptsetting.Textbiko),
                        new XElement("Hyomenbiko", receiptsetting.Hyomenbiko),
                        new XElement("Goraishobun", receiptsetting.Goraishobun),
                        new XElement("YukoKigen", receiptsetting.YukoKigen),
                        new XElement("TestPrint", receiptsetting.TestPrint),
                        new XElement("Bikouran2", receiptsetting.Bikouran2),
                        new XElement("PrintManual", receiptsetting.PrintManual),
                        new XElement("dtNyukin", receiptsetting.dtNyukin),
                        new XElement("dtNyukinCheck", receiptsetting.dtNyukinCheck),
                        new XElement("NyukinIrai", receiptsetting.NyukinIrai),
                        new XElement("NyukinIraiCheck", receiptsetting.NyukinIraiCheck),
                        new XElement("KakeUriage", receiptsetting.KakeUriage),
                        new XElement("KakeUriageCheck", receiptsetting.KakeUriageCheck),
                        new XElement("NyukinMemo", receiptsetting.NyukinMemo),
                        new XElement("NyukinMemoCheck", receiptsetting.NyukinMemoCheck),
                        new XElement("RecordPrint", receiptsetting.RecordPrint),
                        new XElement("Hyoudai", receiptsetting.Hyoudai),
                        new XElement("Midasi", receiptsetting.Midasi),

                        // フォント出力設定
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.TorihikisakiName].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.TorihikisakiName].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.TorihikisakiName].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.TorihikisakiName].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.TorihikisakiName].font.Style),
                            new XAttribute("Item", "TorihikisakiName")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.Textbiko].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.Textbiko].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.Textbiko].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.Textbiko].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.Textbiko].font.Style),
                            new XAttribute("Item", "Textbiko")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.KounyuBiko].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.KounyuBiko].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.KounyuBiko].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.KounyuBiko].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.KounyuBiko].font.Style),
                            new XAttribute("Item", "KounyuBiko")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.NyukinBiko].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.NyukinBiko].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.NyukinBiko].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.NyukinBiko].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.NyukinBiko].font.Style),
                            new XAttribute("Item", "NyukinBiko")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.kigen].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.kigen].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.kigen].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.kigen].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.kigen].font.Style),
                            new XAttribute("Item", "kigen")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.EigyoTantouMemo].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.EigyoTantouMemo].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.EigyoTantouMemo].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.EigyoTantouMemo].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.EigyoTantouMemo].font.Style),
                            new XAttribute("Item", "EigyoTantouMemo")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.NyukinMemo].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.NyukinMemo].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.NyukinMemo].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.NyukinMemo].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.NyukinMemo].font.Style),
                            new XAttribute("Item", "NyukinMemo")),
                        new XElement("Font",
                            new XAttribute("CheckBox1", receiptsetting.FontSetting[PrintItem.Hyomenbiko].Chk1),
                            new XAttribute("CheckBox2", receiptsetting.FontSetting[PrintItem.Hyomenbiko].Chk2),
                            new XAttribute("ComboBox", receiptsetting.FontSetting[PrintItem.Hyomenbiko].font.Name),
                            new XAttribute("ComboBox2", receiptsetting.FontSetting[PrintItem.Hyomenbiko].font.Size),
                            new XAttribute("ComboBox3", receiptsetting.FontSetting[PrintItem.Hyomenbiko].font.Style),
                            new XAttribute("Item", "Hyomenbiko")),

                        new XElement("BlankLine", receiptsetting.blankGyo)
                    )
                )
            );

            // ファイル書き出し
            document.Save(filePath);
        }

        /// <summary>
        /// デシリアライズ
        /// </summary>
        /// <param name="err1">エラーコード</param>
        /// <param name="filePath">ファイルのパス</param>
        /// <returns>領収書出力設定ファイル情報</returns>
        public ReceiptSetting Deserialize(out int err1, string filePath)
        {
            // The settings object starts from its constructor values. Only the fields read below
            // and the font entries that parse are overwritten.
            var receiptsetting = new ReceiptSetting();

            // Load failures, such as a missing file or malformed XML, propagate to the caller,
            // since Deserialize catches nothing outside the per-font handler.
            var document = XDocument.Load(filePath);
            // This is the same path as the tree Serialize writes, and each lookup below takes the
            // first matching element.
            var root = "/ReceiptSettings/ReceiptOutputSetting";

            // A missing element gives null through the string cast, and an empty one gives an
            // empty string. Values are kept as text with no conversion, so a hand-edited file can
            // hold any string here.
            receiptsetting.TorihikisakiSelectChecked = (string)document.XPathSelectElement(root + "/TorihikisakiSelectChecked");
            receiptsetting.blankGyoTorihikisakiname = (string)document.XPathSelectElement(root + "/blankGyoTorihikisakiname");
            receiptsetting.NyukinKizitsu = (string)document.XPathSelectElement(root + "/NyukinKizitsu");
            receiptsetting.NyukinKizituCheck = (string)document.XPathSelectElement(root + "/NyukinKizituCheck");
            receiptsetting.NyuiminSimei = (string)document.XPathSelectElement(root + "/NyuiminSimei");
            receiptsetting.NyuiminSimeiCheck = (string)document.XPathSelectElement(root + "/NyuiminSimeiCheck");
            receiptsetting.KounyuSyouhin = (string)document.XPathSelectElement(root + "/KounyuSyouhin");
            receiptsetting.KounyuSyouhinCheck = (string)document.XPathSelectElement(root + "/KounyuSyouhinCheck");
            receiptsetting.printchobi = (string)document.XPathSelectElement(root + "/printchobi");
            receiptsetting.ShosiPrint = (string)document.XPathSelectElement(root + "/ShosiPrint");
            receiptsetting.Textbiko = (string)document.XPathSelectElement(root + "/Textbiko");
            receiptsetting.Hyomenbiko = (string)document.XPathSelectElement(root + "/Hyomenbiko");
            receiptsetting.Goraishobun = (string)document.XPathSelectElement(root + "/Goraishobun");
            receiptsetting.YukoKigen = (string)document.XPathSelectElement(root + "/YukoKigen");
            receiptsetting.TestPrint = (string)document.XPathSelectElement(root + "/TestPrint");
            receiptsetting.Bikouran2 = (string)document.XPathSelectElement(root + "/Bikouran2");
            receiptsetting.PrintManual = (string)document.XPathSelectElement(root + "/PrintManual");
            receiptsetting.dtNyukin = (string)document.XPathSelectElement(root + "/dtNyukin");
            receiptsetting.dtNyukinCheck = (string)document.XPathSelectElement(root + "/dtNyukinCheck");
            receiptsetting.NyukinIrai = (string)document.XPathSelectElement(root + "/NyukinIrai");
            receiptsetting.NyukinIraiCheck = (string)document.XPathSelectElement(root + "/NyukinIraiCheck");
            receiptsetting.KakeUriage = (string)document.XPathSelectElement(root + "/KakeUriage");
            receiptsetting.KakeUriageCheck = (string)document.XPathSelectElement(root + "/KakeUriageCheck");
            receiptsetting.NyukinMemo = (string)document.XPathSelectElement(root + "/NyukinMemo");
            receiptsetting.NyukinMemoCheck = (string)document.XPathSelectElement(root + "/NyukinMemoCheck");
            receiptsetting.RecordPrint = (string)document.XPathSelectElement(root + "/RecordPrint");
            receiptsetting.Hyoudai = (string)document.XPathSelectElement(root + "/Hyoudai");
            receiptsetting.Midasi = (string)document.XPathSelectElement(root + "/Midasi");

            // フォント出力設定
            ReadFontSetting(document, receiptsetting);

            // 空白行出力位置
            var children = document.XPathSelectElement(root).Elements().ToList();
            // BlankLine is looked up by name among the direct children, so its position after the
            // Font elements does not matter. If the root element is missing, Elements() is called
            // on null and throws NullReferenceException.
            var index = children.FindIndex(x => x.Name == "BlankLine");
            // With no BlankLine child, FindIndex returns -1 and this indexer throws
            // ArgumentOutOfRangeException, so the file cannot be loaded.
            receiptsetting.blankGyo = (string)children[index];

            // err1 is set to 0 on every path that returns, and failures leave by exception
            // instead.
            err1 = 0;

            // Each string field now holds the file text, an empty string for an empty element, or
            // null for an absent element.
            return receiptsetting;
        }

        /// <summary>
        /// 値が変わったかどうか
        /// </summary>
        /// <param name="save">保存時の値</param>
        /// <param name="current">現在の値</param>
        /// <returns>保存時から値が変わったかどうか</returns>
        public bool IsChanged(ReceiptSetting save, ReceiptSetting current)
        {
            // Returns true at the first compared string that differs. Strings compare by value, so
            // null and an empty string count as different: a new object with null fields differs
            // from one loaded from a file with empty elements. The font comparison comes last and
            // runs only when every string field matches. It compares the text
            // POutHigeCollectionSerializer.Serialize produces for the two FontSetting collections.
            return
                save.blankGyoTorihikisakiname != current.blankGyoTorihikisakiname ||
                save.NyukinKizitsu != current.NyukinKizitsu ||
                save.NyukinKizituCheck != current.NyukinKizituCheck ||
                save.NyuiminSimei != current.NyuiminSimei ||
                save.NyuiminSimeiCheck != current.NyuiminSimeiCheck ||
                save.KounyuSyouhin != current.KounyuSyouhin ||
                save.KounyuSyouhinCheck != current.KounyuSyouhinCheck ||
                save.printchobi != current.printchobi ||
                save.ShosiPrint != current.ShosiPrint ||
                save.Textbiko != current.Textbiko ||
                save.Hyomenbiko != current.Hyomenbiko ||
                save.Goraishobun != current.Goraishobun ||
                save.YukoKigen != current.YukoKigen ||
                save.blankGyo != current.blankGyo ||
                save.TestPrint != current.TestPrint ||
                save.Bikouran2 != current.Bikouran2 ||
                save.PrintManual != current.PrintManual ||
                save.dtNyukin != current.dtNyukin ||
                save.dtNyukinCheck != current.dtNyukinCheck ||
                save.NyukinIrai != current.NyukinIrai ||
                save.NyukinIraiCheck != current.NyukinIraiCheck ||
                save.KakeUriage != current.KakeUriage ||
                save.KakeUriageCheck != current.KakeUriageCheck ||
                save.NyukinMemo != current.NyukinMemo ||
                save.NyukinMemoCheck != current.NyukinMemoCheck ||
                save.RecordPrint != current.RecordPrint ||
                save.Hyoudai != current.Hyoudai ||
                save.Midasi != current.Midasi ||
                POutHigeCollectionSerializer.Serialize(save.FontSetting).ToString() != POutHigeCollectionSerializer.Serialize(current.FontSetting).ToString();
        }

        /// <summary>
        /// フォント出力設定情報の読み込み
        /// </summary>
        /// <param name="document">読み込み対象ドキュメント</param>
        /// <param name="information">詳細設定情報</param>
        private void ReadFontSetting(XDocument document, ReceiptSetting information)
        {
            // This must stay equal to the path used in Deserialize.
            var root = "/ReceiptSettings/ReceiptOutputSetting";
            // These are the same eight items that Serialize writes. An item left out of this list
            // is never read, even if its Font element is present.
            var prints = new List<PrintItem>()
            {
                PrintItem.TorihikisakiName,
                PrintItem.Textbiko,
                PrintItem.KounyuBiko,
                PrintItem.NyukinBiko,
                PrintItem.kigen,
                PrintItem.EigyoTantouMemo,
                PrintItem.NyukinMemo,
                PrintItem.Hyomenbiko,
            };

            // One helper instance is reused for every item's font conversion.
            var splitter = new SplitterHelper();
            foreach (var p in prints)
            {
                // A failure for one item, such as a missing Font element making font null, is
                // swallowed so the remaining items are still read. That item's FontSetting entry
                // keeps what it held before.
                try
                {
                    // p converts to its enum member name, so PrintItem.Textbiko gives
                    // Font[@Item='Textbiko'], matching the Item attribute written by Serialize.
                    var font = document.XPathSelectElement(root + "/Font[@Item='" + p + "']");
                    // A missing CheckBox attribute gives null, which becomes false below. Text
                    // that is not a valid boolean throws, and the item is skipped.
                    var chk1 = (bool?)font.Attribute("CheckBox1");
                    var chk2 = (bool?)font.Attribute("CheckBox2");
                    var name = (string)font.Attribute("ComboBox");
                    // Size and style are read as raw text and handed to
                    // SplitterHelper.CreateFontSetting together with the name.
                    var sizeWk = (string)font.Attribute("ComboBox2");
                    var style = (string)font.Attribute("ComboBox3");
                    // The entry is replaced only after every attribute has been read and the font
                    // built, so a partly read item never changes FontSetting.
                    information.FontSetting[p] = new Set(chk1 ?? default(bool), chk2 ?? default(bool), splitter.CreateFontSetting(name, sizeWk, style));
                }
                catch
                {
                }
            }
        }
    }
}
