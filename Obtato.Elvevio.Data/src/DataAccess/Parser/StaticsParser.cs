/*
 * Reads and writes Statics items as an encrypted StaticsSet XML file, through DecryptFile on the
 * way in and DataAccessHelper.ToStoreString plus Encrypt on the way out.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class StaticsParser : XmlParserBase, IXmlParser<Statics>
  {
    public List<Statics> Read(string filepath)
    {
      StaticsSet staticsSet = DecryptFile<StaticsSet>(filepath);
      return staticsSet.Staticses.ToList();
    }

    public void Write(IEnumerable<Statics> models, string filepath)
    {
      // Replaces any existing file; the writer is disposed, closing the file, at the end of the
      // block even when an exception is thrown.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        StaticsSet staticsSet = new StaticsSet(models);
        var str = DataAccessHelper.ToStoreString(staticsSet);
        sw.Write(Encrypt(str));
      }
    }

    public void Write(IEnumerable<Statics> models, TextWriter tw)
    {
      StaticsSet staticsSet = new StaticsSet(models);
      var str = DataAccessHelper.ToStoreString(staticsSet);
      tw.Write(Encrypt(str));
    }
  }
}
