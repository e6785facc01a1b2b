/*
 * Saves and loads products as one encrypted XML document. Writing goes from the products to a
 * ProductSet, then to a string via DataAccessHelper.ToStoreString, then through Encrypt; reading
 * runs DecryptFile to get the ProductSet back and copies its Products into a fresh list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  /// <summary>
  /// 商品情報の読込・書込みを行います。
  /// </summary>
  internal class ProductParser : XmlParserBase, IXmlParser<Product>
  {
    /// <summary>
    /// ファイルから商品情報の読み込みを行います。
    /// </summary>
    /// <param name="filepath">対象ファイルパス</param>
    /// <returns>読み込んだ商品情報</returns>
    public List<Product> Read(string filepath)
    {
      ProductSet productSet = DecryptFile<ProductSet>(filepath);
      return productSet.Products.ToList();
    }

    /// <summary>
    /// 商品情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">商品情報</param>
    /// <param name="filepath">対象ファイルパス</param>
    public void Write(IEnumerable<Product> models, string filepath)
    {
      // Opening the StreamWriter already empties an existing file, so a throw in the later steps
      // leaves nothing in it.
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        ProductSet productSet = new ProductSet(models);
        var str = DataAccessHelper.ToStoreString(productSet);
        sw.Write(Encrypt(str));
      }
    }

    /// <summary>
    /// 商品情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">商品情報</param>
    public void Write(IEnumerable<Product> models, TextWriter tw)
    {
      ProductSet productSet = new ProductSet(models);
      var str = DataAccessHelper.ToStoreString(productSet);
      // Writes only the encrypted text; flushing and disposing tw are left to the caller.
      tw.Write(Encrypt(str));
    }
  }
}
