/*
 * Persists registered image info as encrypted XML: each Write builds an ImageInfoSet, turns it
 * into a string with DataAccessHelper.ToStoreString and encrypts it before writing, and Read
 * decrypts the file through DecryptFile and copies the set's items into a new list. The file and
 * TextWriter overloads emit identical text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  /// <summary>
  /// 登録画像情報の読込・書込みを行います。
  /// </summary>
  internal class ImageInfoParser : XmlParserBase, IXmlParser<ImageInfo>
  {
    /// <summary>
    /// ファイルから登録画像情報の読み込みを行います。
    /// </summary>
    /// <param name="filepath">対象ファイルパス</param>
    /// <returns>読み込んだ登録画像情報</returns>
    public List<ImageInfo> Read(string filepath)
    {
      ImageInfoSet imageInfoSet = DecryptFile<ImageInfoSet>(filepath);
      return imageInfoSet.ImageInfos.ToList();
    }

    /// <summary>
    /// 登録画像情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">登録画像情報</param>
    /// <param name="filepath">対象ファイルパス</param>
    public void Write(IEnumerable<ImageInfo> models, string filepath)
    {
      // The file is truncated as soon as the writer opens, before serialization, so an exception
      // from ToStoreString or Encrypt leaves it empty.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        ImageInfoSet imageInfoSet = new ImageInfoSet(models);
        var str = DataAccessHelper.ToStoreString(imageInfoSet);
        sw.Write(Encrypt(str));
      }
    }

    /// <summary>
    /// 登録画像情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">登録画像情報</param>
    public void Write(IEnumerable<ImageInfo> models, TextWriter tw)
    {
      ImageInfoSet imageInfoSet = new ImageInfoSet(models);
      var str = DataAccessHelper.ToStoreString(imageInfoSet);
      tw.Write(Encrypt(str));
    }
  }
}
