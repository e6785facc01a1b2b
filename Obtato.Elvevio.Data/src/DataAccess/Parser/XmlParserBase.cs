/*
 * Shared base for the XML parsers. Encrypt and Decrypt turn text into and out of its stored form
 * with the same password string; DecryptFile reads a whole file, decrypts it and deserializes the
 * result as XML, while DeserializeFile does the same for plain files without decryption.
 * DecryptFile writes a debug log entry, so it needs Logger injected before use.
 */
using System.IO;
using System.Text;
using Slf;
using Unity;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.ServiceAgent.Internal;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
  internal abstract class XmlParserBase
  {
    protected static string Encrypt(string decData)
    {
      EncryptionService encryptionAgent = new EncryptionService();
      string encData = encryptionAgent.EncryptString(decData, "ENCRYPTION_PASSWORD_PLACEHOLDER");
      return encData;
    }

    protected static string Decrypt(string encData)
    {
      EncryptionService encryptionAgent = new EncryptionService();
      string decryptedData = encryptionAgent.DecryptString(encData, "ENCRYPTION_PASSWORD_PLACEHOLDER");
      return decryptedData;
    }

    /// <summary>
    /// Logger must be set before calling, for example by Unity property injection through the
    /// Dependency attribute; otherwise the Debug call throws before the file is read.
    /// </summary>
    protected T DecryptFile<T>(string filepath) where T : class
    {
      Logger.Debug("「{0}」ファイルの読み込み", filepath);

      string decryptedData = null;
      using (StreamReader sr = new StreamReader(filepath))
      {
        decryptedData = Decrypt(sr.ReadToEnd());
      }

      var serializer = new ElvevioSerializerManager(typeof(T));

      // The decrypted text is encoded back to UTF-8 bytes because the serializer reads from a
      // stream rather than from a string.
      using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(decryptedData)))
      {
        return serializer.Deserialize(stream) as T;
      }
    }

    /// <summary>
    /// Reads a plain, unencrypted XML file.
    /// </summary>
    protected static T DeserializeFile<T>(string filepath) where T : class
    {
      string xmlText = null;
      using (StreamReader sr = new StreamReader(filepath))
      {
        xmlText = sr.ReadToEnd();
      }

      var serializer = new ElvevioSerializerManager(typeof(T));

      using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlText)))
      {
        return serializer.Deserialize(stream) as T;
      }
    }

    [Dependency]
    public IEncryptionManager Encryption { get; set; }

    [Dependency]
    public ILogger Logger { get; set; }
  }
}
