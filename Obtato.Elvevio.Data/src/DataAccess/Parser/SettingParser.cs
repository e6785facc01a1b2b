/*
 * Keeps settings in an encrypted XML file built from a SettingSet. The write path is set, then
 * DataAccessHelper.ToStoreString, then Encrypt, then the writer; the read path is DecryptFile,
 * then a copy of Settings into a new list. Both paths depend on Encrypt and Decrypt in
 * XmlParserBase using the same password string.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  /// <summary>
  /// 設定情報の読込・書込みを行います。
  /// </summary>
  internal class SettingParser : XmlParserBase, IXmlParser<Setting>
  {
    /// <summary>
    /// ファイルから設定情報の読み込みを行います。
    /// </summary>
    /// <param name="filepath">対象ファイルパス</param>
    /// <returns>読み込んだ設定情報</returns>
    public List<Setting> Read(string filepath)
    {
      SettingSet settingSet = DecryptFile<SettingSet>(filepath);
      return settingSet.Settings.ToList();
    }

    /// <summary>
    /// 設定情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">設定情報</param>
    /// <param name="filepath">対象ファイルパス</param>
    public void Write(IEnumerable<Setting> models, string filepath)
    {
      using (StreamWriter sw = new StreamWriter(filepath))
      {
        SettingSet settingSet = new SettingSet(models);
        var str = DataAccessHelper.ToStoreString(settingSet);
        sw.Write(Encrypt(str));
      }
    }

    /// <summary>
    /// 設定情報ファイルへの書込みを行います。
    /// </summary>
    /// <param name="models">設定情報</param>
    public void Write(IEnumerable<Setting> models, TextWriter tw)
    {
      SettingSet settingSet = new SettingSet(models);
      var str = DataAccessHelper.ToStoreString(settingSet);
      // tw stays open after this call; the caller flushes and disposes it.
      tw.Write(Encrypt(str));
    }
  }
}
