/*
 * Keeps favorites in one encrypted XML file: Write wraps them in a FavoriteSet, serializes it with
 * DataAccessHelper.ToStoreString and encrypts the text, and Read undoes both steps through
 * DecryptFile.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal class FavoriteParser : XmlParserBase, IXmlParser<Favorite>
  {
    public List<Favorite> Read(string filepath)
    {
      FavoriteSet favoriteSet = DecryptFile<FavoriteSet>(filepath);
      return favoriteSet.Favorites.ToList();
    }

    public void Write(IEnumerable<Favorite> models, string filepath)
    {
      // Creates the file or replaces its contents.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        FavoriteSet myLogSet = new FavoriteSet(models);
        var str = DataAccessHelper.ToStoreString(myLogSet);
        sw.Write(Encrypt(str));
      }
    }

    public void Write(IEnumerable<Favorite> models, TextWriter tw)
    {
      FavoriteSet myLogSet = new FavoriteSet(models);
      var str = DataAccessHelper.ToStoreString(myLogSet);
      // The caller owns tw; it is neither flushed nor closed here.
      tw.Write(Encrypt(str));
    }
  }
}
