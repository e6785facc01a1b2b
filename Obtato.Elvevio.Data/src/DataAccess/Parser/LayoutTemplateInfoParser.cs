/*
 * Stores LayoutTemplateInfo items encrypted inside a LayoutInfoSet document, using DecryptFile to
 * read and Encrypt to write. Parse instead takes XML text that is already plain and deserializes
 * it the same way, without a file or a decryption step.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class LayoutTemplateInfoParser : XmlParserBase, IXmlParser<LayoutTemplateInfo>
  {
    public List<LayoutTemplateInfo> Read(string filepath)
    {
      var layouts = DecryptFile<LayoutInfoSet>(filepath);
      return layouts.LayoutInfos.ToList();
    }

    public void Write(IEnumerable<LayoutTemplateInfo> models, string filepath)
    {
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        LayoutInfoSet set = new LayoutInfoSet(models);
        var str = DataAccessHelper.ToStoreString(set);
        sw.Write(Encrypt(str));
      }
    }

    public void Write(IEnumerable<LayoutTemplateInfo> models, TextWriter tw)
    {
      LayoutInfoSet set = new LayoutInfoSet(models);
      var str = DataAccessHelper.ToStoreString(set);
      tw.Write(Encrypt(str));
    }

    /// <summary>
    /// Encodes rowData as UTF-8 for the deserializer; a null string throws, and text that is not a
    /// LayoutInfoSet document fails in deserialization. Encrypted output from Write has to be
    /// decrypted before it can be passed here.
    /// </summary>
    public static List<LayoutTemplateInfo> Parse(string rowData)
    {
      var serializer = new ElvevioSerializerManager(typeof(LayoutInfoSet));

      using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(rowData)))
      {
        var format = serializer.Deserialize(stream) as LayoutInfoSet;
        return format.LayoutInfos.ToList();
      }
    }
  }
}
