/*
 * Decides whether a data folder is password protected by whether its verification file exists. It
 * checks a password by decrypting that file and comparing the result with a fixed text, and it
 * rewrites or deletes the file to change the password. Each accepted or switched password is kept
 * in Password. IsNecessaryPassword clears Password when a folder has no file, so the property
 * follows the last check or switch. SwitchPassword raises a progress event before writing and an
 * end event afterwards.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Slf;
using Unity;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Data.ServiceAgent.Internal;

namespace Obtato.Elvevio.Data.DataManagement
{
    /// <summary>
    /// Checks and switches the data password through the verification file of a data folder
    /// (same scheme as the sibling data layer's EncryptionManager).
    /// </summary>
    public class EncryptionManager : IEncryptionManager
    {
        private const string SYSDAT_FILE = "system.dat";
        private const string VERIFICATION_TEXT = "success";

        private const string ERROR_MESSAGE_DIRECTORY_NOT_FOUND =
            "作業フォルダーが見つかりませんでした。";
        private const string WARNING_MESSAGE_DECRYPTION_FAILED =
            "復号化に失敗しました。{0}";

        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public IEncryptionService EncryptionService { get; set; }

        public string Password { get; private set; }

        /// <summary>
        /// Read only by SwitchPassword, once at its start; when set, nothing is written and
        /// Password is left as it is.
        /// </summary>
        public bool IsCanceled { private get; set; }

        public event EventHandler<EncryptionPasswordSwitchProgressChangeEventArgs> PasswordSwitchProgressChange;

        public event EventHandler PasswordSwitchEnd;

        public bool IsNecessaryPassword()
        {
            return IsNecessaryPassword(ElvevioEnvironment.CurrentRootPath);
        }

        public bool IsNecessaryPassword(string targetDataDirectory)
        {
            try
            {
                if (!Directory.Exists(targetDataDirectory))
                {
                    // A missing folder is thrown here only to reach the catch below, which logs it
                    // and raises DataException.
                    throw new Exception();
                }

                bool result = File.Exists(Path.Combine(targetDataDirectory, SYSDAT_FILE));

                if (!result)
                {
                    Password = null;
                }

                return result;
            }
            catch (Exception)
            {
                Logger.Error(ERROR_MESSAGE_DIRECTORY_NOT_FOUND);
                throw new DataException(ERROR_MESSAGE_DIRECTORY_NOT_FOUND);
            }
        }

        public bool IsSuccessful(string password)
        {
            return IsSuccessful(password, ElvevioEnvironment.CurrentRootPath);
        }

        public bool IsSuccessful(string password, string targetDataDirectory)
        {
            // A folder without the file also returns false, so false does not by itself mean a
            // wrong password.
            if (!IsNecessaryPassword(targetDataDirectory))
            {
                return false;
            }

            string result = null;

            // Only decryption errors become false; errors from reading the file propagate.
            try
            {
                result = EncryptionService.DecryptString(
                    File.ReadAllText(Path.Combine(targetDataDirectory, SYSDAT_FILE)), password);
            }
            catch (CryptographicException e)
            {
                Logger.Warn(e, WARNING_MESSAGE_DECRYPTION_FAILED, e.Message);
                return false;
            }

            // Output that decrypts but differs from the text in any character, case included, is
            // rejected.
            if (result == VERIFICATION_TEXT)
            {
                Password = password;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the verification file of the current data folder for the new password; an empty
        /// password removes it.
        /// </summary>
        public void SwitchPassword(string password)
        {
            string file = Path.Combine(ElvevioEnvironment.CurrentRootPath, SYSDAT_FILE);
            if (!IsCanceled)
            {
                if (PasswordSwitchProgressChange != null)
                {
                    PasswordSwitchProgressChange(this, new EncryptionPasswordSwitchProgressChangeEventArgs());
                }

                // A null or empty password deletes the file, leaving the folder with no password
                // required. Otherwise the fixed text is encrypted under the new password.
                if (string.IsNullOrEmpty(password))
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllText(file, EncryptionService.EncryptString(VERIFICATION_TEXT, password));
                }
                Password = password;
            }

            // Raised even when IsCanceled caused the switch to be skipped.
            if (PasswordSwitchEnd != null)
            {
                PasswordSwitchEnd(this, EventArgs.Empty);
            }
        }
    }

    /// <summary> 暗号化/複合化の進捗イベントの引数 </summary>
    public class EncryptionPasswordSwitchProgressChangeEventArgs : EventArgs
    {
    }
}
