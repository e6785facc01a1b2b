/*
 * Encrypts and decrypts strings with Rijndael, deriving the key and IV from a password with
 * Rfc2898DeriveBytes and a fixed salt, and caching each derived pair per password. Plaintext is
 * wrapped in five timestamp digits on each side before encryption, so the same input gives
 * differing ciphertexts, and decryption strips them again. The instance methods use the built-in
 * password, while the obsolete pair looks for system.dat in a folder and accepts a password only
 * if it decrypts that file to the expected text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Slf;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class EncryptionManager :
        IEncryptionManager
    {
        private const string DEFAULT_PASSWORD = "obtato_seikyu";
        private const string SYSDAT_FILE = "system.dat";
        private const string VERIFICATION_TEXT = "success";

        private const string ERROR_MESSAGE_DIRECTORY_NOT_FOUND =
            "作業フォルダーが見つかりませんでした。";
        private const string WARNING_MESSAGE_DECRYPTION_FAILED =
            "復号化に失敗しました。{0}";

        /// <summary>
        /// Maps a password to its {key, IV} pair; it is static and shared across instances, and
        /// GenerateKey reads and fills it only under a lock on it.
        /// </summary>
        private static Dictionary<string, byte[][]> _createdKeyCache = new Dictionary<string, byte[][]>();

        [Dependency]
        public ILogger Logger { get; set; }

        private string Password { get; set; }

        public string Encrypt(string text)
        {
            return EncryptString(text, DEFAULT_PASSWORD);
        }

        public string Decrypt(string text)
        {
            return DecryptString(text, DEFAULT_PASSWORD);
        }

        public static string EncryptString(string srcString, string password)
        {
            string encryptedText = null;

            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                // Rfc2898 を使用して、password から key と iv を生成する。
                byte[] key, iv;
                GenerateKey(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);

                rijndael.Key = key;
                rijndael.IV = iv;

                // Each number is reduced modulo 100000 and formatted 00000, so both are exactly
                // five digits; for example "abc" becomes "01234abc56789" before UTF-8 encoding and
                // encryption.
                var canonicalizeSource = string.Concat(
                    (((DateTime.Now.Ticks / 1000) % 100000)).ToString("00000"),
                    srcString,
                    (DateTime.Now.Ticks % 100000).ToString("00000"));
                byte[] source = Encoding.UTF8.GetBytes(canonicalizeSource);

                using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
                {
                    encryptedText =
                        Convert.ToBase64String(encryptor.TransformFinalBlock(source, 0, source.Length));
                }
            }

            return encryptedText;
        }

        /// <summary>
        /// Base64-decodes, decrypts with the key and IV derived from the same password, then
        /// removes the padding digits. A wrong password usually fails padding with
        /// CryptographicException, and invalid Base64 throws FormatException.
        /// </summary>
        public static string DecryptString(string srcString, string password)
        {
            string decryptedText = null;

            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                // Rfc2898 を使用して、password から key と iv を生成する。
                byte[] key, iv;
                GenerateKey(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);

                rijndael.Key = key;
                rijndael.IV = iv;

                byte[] source = Convert.FromBase64String(srcString);

                using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
                {
                    byte[] retval = decryptor.TransformFinalBlock(source, 0, source.Length);
                    decryptedText = Encoding.UTF8.GetString(retval);
                    // Keeps the middle: "01234abc56789" (13 characters) gives Substring(5, 3),
                    // which is "abc"; decrypted text under 10 characters makes Substring throw.
                    decryptedText = decryptedText.Substring(5, decryptedText.Length - 10);
                }
            }


            return decryptedText;
        }

        /// <summary>
        /// Password により、Key 及び IV を生成する。
        /// ただし、生成した Byte 配列を Cache で保持している。
        /// </summary>
        /// <param name="password">Key/IV 算出用文字列</param>
        /// <param name="keySize">Key 生成に必要なサイズ</param>
        /// <param name="key">出力　Key</param>
        /// <param name="blockSize">IV 生成に必要なサイズ</param>
        /// <param name="iv">出力　IV</param>
        private static void GenerateKey(string password, int keySize, out byte[] key,
            int blockSize, out byte[] iv)
        {
            // Keyed by password alone, so a cached pair comes back whatever sizes are passed; both
            // callers pass a default RijndaelManaged's 256-bit key and 128-bit block sizes.
            lock (_createdKeyCache)
            {
                byte[][] keyAndIv;

                if (_createdKeyCache.TryGetValue(password, out keyAndIv))
                {
                    key = keyAndIv[0];
                    iv = keyAndIv[1];

                    return;
                }

                // Rfc2898 を使用して、password から key と iv を生成する。
                using (Rfc2898DeriveBytes rfc2898 =
                    new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes("ObtatoSalt")))
                {
                    // Sizes are converted from bits to bytes and read from one derived stream in
                    // order, 32 key bytes then 16 IV bytes; swapping these calls changes both
                    // values and breaks existing ciphertext.
                    key = rfc2898.GetBytes(keySize / 8);
                    iv = rfc2898.GetBytes(blockSize / 8);

                    _createdKeyCache.Add(password, new byte[][] { key, iv });
                }
            }
        }

        // ※ 13 以降は不要
        public EncryptionManager()
        {
            Password = DEFAULT_PASSWORD;
        }

        [Obsolete("11 のみで使用する。13 以降は、DBの[設定]のパスワードで確認してください。")]
        public bool IsNecessaryPassword(string targetDataDirectory)
        {
            // Any failure here, including the deliberate throw for a missing folder, is logged and
            // rethrown as DataException.
            try
            {
                if (!Directory.Exists(targetDataDirectory))
                {
                    throw new Exception();
                }

                bool result = File.Exists(Path.Combine(targetDataDirectory, SYSDAT_FILE));

                if (!result)
                {
                    Password = DEFAULT_PASSWORD;
                }

                return result;
            }
            catch (Exception)
            {
                Logger.Error(ERROR_MESSAGE_DIRECTORY_NOT_FOUND);
                throw new DataException(ERROR_MESSAGE_DIRECTORY_NOT_FOUND);
            }
        }

        [Obsolete("11 のみで使用する。13 以降は、DBの[設定]のパスワードで確認してください。")]
        public bool IsSuccessful(string password, string targetDataDirectory)
        {
            // A folder without system.dat returns false before the password is tried; a missing
            // folder throws DataException from this call.
            if (!IsNecessaryPassword(targetDataDirectory))
            {
                return false;
            }

            string result = null;

            // Only CryptographicException is caught, so file content that is not valid Base64
            // propagates to the caller.
            try
            {
                result = DecryptString(
                    File.ReadAllText(Path.Combine(targetDataDirectory, SYSDAT_FILE)), password);
            }
            catch (CryptographicException e)
            {
                Logger.Warn(e, WARNING_MESSAGE_DECRYPTION_FAILED, e.Message);
                return false;
            }

            // A wrong key can still decrypt to some text, so the exact verification string is
            // required before the password is kept.
            if (result == VERIFICATION_TEXT)
            {
                Password = password;
                return true;
            }

            return false;
        }


    }
}
