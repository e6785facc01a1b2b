/*
 * Persists IForm items as an encrypted IFormSet document, using the same encrypt-on-write and
 * DecryptFile-on-read path as the other encrypted parsers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class FormParser : XmlParserBase, IXmlParser<IForm>
  {
    public List<IForm> Read(string filepath)
    {
      IFormSet myLogSet = DecryptFile<IFormSet>(filepath);
      // ToList gives the caller its own list, separate from the deserialized set.
      return myLogSet.IForms.ToList();
    }

    public void Write(IEnumerable<IForm> models, string filepath)
    {
      // The file is opened for overwrite before serializing, so an exception from ToStoreString or
      // Encrypt leaves it empty.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        IFormSet myLogSet = new IFormSet(models);
        var str = DataAccessHelper.ToStoreString(myLogSet);
        sw.Write(Encrypt(str));
      }
    }

    public void Write(IEnumerable<IForm> models, TextWriter tw)
    {
      IFormSet myLogSet = new IFormSet(models);
      var str = DataAccessHelper.ToStoreString(myLogSet);
      tw.Write(Encrypt(str));
    }
  }
}
