using System.Collections.Generic;
using System.Text;
using Obtato.Elvevio.Domain.Model;
using System.IO;
using System.Linq;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  /// <summary>
  /// レイアウト情報の読込・書込みを行います。
  /// </summary>
  internal class LayoutParser : XmlParserBase, IXmlParser<ILayout>
  {
    /// <summary>
    /// ファイルからレイアウト情報の読み込みを行います。
    /// </summary>
    /// <param name="filepath">対象ファイルパス</param>
    /// <returns>読み込んだレイアウト情報</returns>
    public List<ILayout> Read(string filepath)
    {
      // The layout file is read as plain XML, with no decryption step.
      var layouts = DeserializeFile<LayoutSet>(filepath);
      return layouts.Layouts.ToList();
    }

    /// <summary>
    /// レイアウト情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">レイアウト情報</param>
    /// <param name="filepath">対象ファイルパス</param>
    public void Write(IEnumerable<ILayout> models, string filepath)
    {
      // Writes plain XML, matching the unencrypted read in Read.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        LayoutSet set = new LayoutSet(models);
        var str = DataAccessHelper.ToStoreString(set);
        sw.Write(str);
      }
    }

    /// <summary>
    /// レイアウト情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">レイアウト情報</param>
    public void Write(IEnumerable<ILayout> models, TextWriter tw)
    {
      // Plain XML like the file overload, so Read can read it back.
      LayoutSet set = new LayoutSet(models);
      var str = DataAccessHelper.ToStoreString(set);
      tw.Write(str);
    }

    /// <summary>
    /// Builds a single layout from XML text that is already decrypted. Only the first layout in the
    /// set is returned. If the set has no layouts, the result is null.
    /// </summary>
    internal static ILayout CreateLayout(string rowData)
    {
      var serializer = new ElvevioSerializerManager(typeof(LayoutSet));

      // The text is encoded as UTF-8 before parsing, so any encoding stated in the XML declaration
      // should agree with UTF-8.
      using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(rowData)))
      {
        var layoutSet = serializer.Deserialize(stream) as LayoutSet;
        return layoutSet.Layouts.FirstOrDefault();
      }
    }
  }
}
