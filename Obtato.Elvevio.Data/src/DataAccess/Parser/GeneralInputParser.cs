/*
 * Reads and writes GeneralInput items as one encrypted XML file holding a GeneralInputSet; the
 * string returned by DataAccessHelper.ToStoreString is what gets encrypted, and DecryptFile
 * expects that same text back after decryption.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class GeneralInputParser : XmlParserBase, IXmlParser<GeneralInput>
  {
    public List<GeneralInput> Read(string filepath)
    {
      GeneralInputSet generalInputSet = DecryptFile<GeneralInputSet>(filepath);
      // A file whose root element is not the GeneralInputSet root fails in deserialization instead
      // of giving an empty list.
      return generalInputSet.GeneralInputs.ToList();
    }

    public void Write(IEnumerable<GeneralInput> models, string filepath)
    {
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        GeneralInputSet generalInputSet = new GeneralInputSet(models);
        var str = DataAccessHelper.ToStoreString(generalInputSet);
        sw.Write(Encrypt(str));
      }
    }

    public void Write(IEnumerable<GeneralInput> models, TextWriter tw)
    {
      GeneralInputSet generalInputSet = new GeneralInputSet(models);
      var str = DataAccessHelper.ToStoreString(generalInputSet);
      tw.Write(Encrypt(str));
    }
  }
}
