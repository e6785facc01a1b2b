/*
 * Encrypts and decrypts strings with a password and returns each result as a string.
 */
using System.Security.Cryptography;

namespace Obtato.Elvevio.Data.ServiceAgent.Internal
{
    /// <summary>
    /// 暗号化処理を請け負うサービス
    /// </summary>
    public interface IEncryptionService
    {
        string EncryptString(string srcString, string password);
        string DecryptString(string srcString, string password);
    }
}
