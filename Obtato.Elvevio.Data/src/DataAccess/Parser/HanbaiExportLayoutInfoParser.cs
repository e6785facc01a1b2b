/*
 * Handles HanbaiExportLayoutInfo files as plain, unencrypted XML: Write serializes a
 * HanbaiExportLayoutInfoSet with DataAccessHelper.ToStoreString and writes the text as is, and
 * Read parses it with DeserializeFile. Adding encryption on only one of the two sides would make
 * the files unreadable.
 */
using System.Collections.Generic;
using System.IO;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class HanbaiExportLayoutInfoParser
    : XmlParserBase, IXmlParser<HanbaiExportLayoutInfo>, IHanbaiExportLayoutInfoParser
  {
    public List<HanbaiExportLayoutInfo> Read(string filepath)
    {
      var models = DeserializeFile<HanbaiExportLayoutInfoSet>(filepath);
      // Returns the deserialized set's own list rather than a copy.
      return models.HanbaiExportLayoutInfos;
    }

    public void Write(IEnumerable<HanbaiExportLayoutInfo> models, string filepath)
    {
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        HanbaiExportLayoutInfoSet set = new HanbaiExportLayoutInfoSet(models);
        var str = DataAccessHelper.ToStoreString(set);
        sw.Write(str);
      }
    }

    public void Write(IEnumerable<HanbaiExportLayoutInfo> models, TextWriter writer)
    {
      HanbaiExportLayoutInfoSet set = new HanbaiExportLayoutInfoSet(models);
      var str = DataAccessHelper.ToStoreString(set);
      writer.Write(str);
    }
  }
}
