/*
 * Deserializes the Gyoshu XML file, read as Shift_JIS text, from a given path or by default from
 * GyoshuBunruiList.xml next to the executing assembly.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class GyoshuBunruiListXMLSerializer
    {
        public static Gyoshu Load(string xmlFilePath = null)
        {
            if (xmlFilePath == null)
            {
                xmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                xmlFilePath += @"\GyoshuBunruiList.xml";
            }

            object result;
            // A missing file or malformed XML throws from here; nothing is caught, so LoadXML's
            // caller sees the exception.
            using (var sr = new StreamReader(
                   xmlFilePath, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // XmlSerializerオブジェクトを作成
                XmlSerializer serializer = new XmlSerializer(typeof(Gyoshu));

                // XMLファイルから読み込み、逆シリアル化する
                result = (Gyoshu)serializer.Deserialize(sr);
            }

            return (Gyoshu)result;
        }
    }
}
