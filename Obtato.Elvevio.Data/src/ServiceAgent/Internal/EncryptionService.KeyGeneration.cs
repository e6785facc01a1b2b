using System.Security.Cryptography;
using System.Text;

namespace Obtato.Elvevio.Data.ServiceAgent.Internal
{
    internal partial class EncryptionService
    {
        /// <summary>
        /// Password により、Key 及び IV を生成する。
        /// ただし、生成した Byte 配列を Cache で保持している。
        /// (Same derivation as the sibling data layer's EncryptionManager.GenerateKey.)
        /// </summary>
        private static void GenerateKey(string password, int keySize, out byte[] key,
            int blockSize, out byte[] iv)
        {
            lock (CreatedKeyCache)
            {
                byte[][] keyAndIv;

                if (CreatedKeyCache.TryGetValue(password, out keyAndIv))
                {
                    key = keyAndIv[0];
                    iv = keyAndIv[1];

                    return;
                }

                // Rfc2898 を使用して、password から key と iv を生成する。
                using (Rfc2898DeriveBytes rfc2898 =
                    new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes("ObtatoSalt")))
                {
                    key = rfc2898.GetBytes(keySize / 8);
                    iv = rfc2898.GetBytes(blockSize / 8);

                    CreatedKeyCache.Add(password, new byte[][] { key, iv });
                }
            }
        }
    }
}
