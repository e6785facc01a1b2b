/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV that GenerateKey produces from
 * the password and the algorithm's key and block sizes.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Obtato.Elvevio.Data.ServiceAgent.Internal
{
    internal partial class EncryptionService : IEncryptionService
    {
        private static Dictionary<string, byte[][]> CreatedKeyCache = new Dictionary<string, byte[][]>();

        public string EncryptString(string srcString, string password)
        {
            string encryptedString = null;
            
            using (RijndaelManaged encMethod = new RijndaelManaged())
            {
                byte[] key = null;
                byte[] iv = null;

                GenerateKey(password, encMethod.KeySize, out key, encMethod.BlockSize, out iv);
                encMethod.Key = key;
                encMethod.IV = iv;

                // Wraps the text in two five-digit numbers taken from the clock. Each number is at
                // most 99999 and is formatted "00000", so each part is always exactly five
                // characters; for example, 42 becomes "00042". Encrypting the same text twice
                // therefore usually gives different output.
                string str = (((DateTime.Now.Ticks / 1000) % 100000).ToString("00000")) + srcString + ((DateTime.Now.Ticks % 100000).ToString("00000"));
                

                byte[] encByteStr = Encoding.UTF8.GetBytes(str);
                using (ICryptoTransform encryptor = encMethod.CreateEncryptor())
                {
                    // The output is Base64, which DecryptString decodes before decrypting.
                    encryptedString = Convert.ToBase64String(encryptor.TransformFinalBlock(encByteStr, 0, encByteStr.Length));
                }
            }
          
            return encryptedString;

        }

        public string DecryptString(string srcString, string password)
        {
            string decryptedString = null;
           
            using (RijndaelManaged encMethod = new RijndaelManaged())
            {
                byte[] key = null;
                byte[] iv = null;

                GenerateKey(password, encMethod.KeySize, out key, encMethod.BlockSize, out iv);
                encMethod.Key = key;
                encMethod.IV = iv;

                byte[] srcByte = Convert.FromBase64String(srcString);
                using (ICryptoTransform encryptor = encMethod.CreateDecryptor())
                {
                    byte[] decryptedStr = encryptor.TransformFinalBlock(srcByte, 0, srcByte.Length);
                    decryptedString = Encoding.UTF8.GetString(decryptedStr);

                    // Drops the five-character prefix and suffix added by EncryptString. With a
                    // wrong password or foreign input, TransformFinalBlock or this Substring can
                    // throw, and nothing here catches it.
                    decryptedString = decryptedString.Substring(5, decryptedString.Length - 10);
                }
            }

            return decryptedString;
        }
    }
}
