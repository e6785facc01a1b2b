/*
 * Persists recently created forms as an encrypted RecentlyCreatedFormSet document, read through
 * DecryptFile and written as the encrypted result of DataAccessHelper.ToStoreString, whether to a
 * file path or to a caller's TextWriter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class RecentlyCreatedFormParser : XmlParserBase, IXmlParser<RecentlyCreatedForm>
  {
    public List<RecentlyCreatedForm> Read(string filepath)
    {
      RecentlyCreatedFormSet myLogSet = DecryptFile<RecentlyCreatedFormSet>(filepath);

      return myLogSet.Recentlies.ToList();
    }

    public void Write(IEnumerable<RecentlyCreatedForm> models, string filepath)
    {
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        RecentlyCreatedFormSet myLogSet = new RecentlyCreatedFormSet(models);
        var str = DataAccessHelper.ToStoreString(myLogSet);
        sw.Write(Encrypt(str));
      }
    }

    public void Write(IEnumerable<RecentlyCreatedForm> models, TextWriter tw)
    {
      RecentlyCreatedFormSet myLogSet = new RecentlyCreatedFormSet(models);
      var str = DataAccessHelper.ToStoreString(myLogSet);
      // Produces the same text as the file overload, so output captured here can be saved to a
      // file and later loaded by Read.
      tw.Write(Encrypt(str));
    }
  }
}
