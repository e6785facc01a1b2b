/*
 * Loads and stores SalesPersonSealWithFrecency entries as an encrypted XML file whose root is a
 * SalesPersonSealWithFrecencySet. Read decrypts the whole file via DecryptFile and returns a copy
 * of the set's Seals list; each Write overload serializes a new set with
 * DataAccessHelper.ToStoreString and encrypts the text before writing it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  /// <summary>
  /// 担当者情報の読込・書込みを行います。
  /// </summary>
  internal class SalesPersonSealWithFrecencyParser  : XmlParserBase, IXmlParser<SalesPersonSealWithFrecency>
  {
    /// <summary>
    /// ファイルから担当者情報の読み込みを行います。
    /// </summary>
    /// <param name="filepath">対象ファイルパス</param>
    /// <returns>読み込んだ担当者情報</returns>
    public List<SalesPersonSealWithFrecency> Read(string filepath)
    {
      // A missing file throws from the StreamReader inside DecryptFile; nothing here supplies an
      // empty list instead.
      var sets = DecryptFile<SalesPersonSealWithFrecencySet>(filepath);
      return sets.Seals.ToList();
    }

    /// <summary>
    /// 担当者情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">担当者情報</param>
    /// <param name="filepath">対象ファイルパス</param>
    public void Write(IEnumerable<SalesPersonSealWithFrecency> models, string filepath)
    {
      // The path is opened for overwrite first, so a failure while serializing or encrypting
      // leaves the file empty.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        SalesPersonSealWithFrecencySet set = new SalesPersonSealWithFrecencySet(models);
        var str = DataAccessHelper.ToStoreString(set);
        sw.Write(Encrypt(str));
      }
    }

    /// <summary>
    /// 担当者情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">担当者情報</param>
    public void Write(IEnumerable<SalesPersonSealWithFrecency> models, TextWriter tw)
    {
      SalesPersonSealWithFrecencySet set = new SalesPersonSealWithFrecencySet(models);
      var str = DataAccessHelper.ToStoreString(set);
      tw.Write(Encrypt(str));
    }
  }
}
