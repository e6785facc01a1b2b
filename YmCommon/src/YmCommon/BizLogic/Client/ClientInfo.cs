using System;
using System.Security.Principal;
using System.Security.AccessControl;
using Obtato.YmUtil.Toolkit;
using Obtato.MessageCenter.Client.Log;

namespace Obtato.YmCommon.BizLogic.Client
{
    /// <summary>
    /// クライアント端末固有の情報にアクセスするための機能を提供します。
    /// </summary>
    public sealed class ClientInfo
    {
        private const string DefaultErrorMessage = "クライアント情報の初期化に失敗しました。";

        private const string ComIDID = "ComID";

        private static readonly ClientInfo instance = new ClientInfo();

        /// <summary>
        /// Computer ID file opened by Initialize.
        /// </summary>
        private ComIDFile comIDFile;

        private ClientInfo()
        {
        }

        /// <summary>
        /// The one client information of this terminal.
        /// </summary>
        public static ClientInfo Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// True while the system date is found to be wrong (set by the date checks).
        /// </summary>
        public bool HasSystemDateError { get; internal set; }

        /// <summary>
        /// Opens the computer ID file of the support directory, creating the ID (today's date and a
        /// random number) when there is none yet.
        /// </summary>
        public void Initialize()
        {
            string directory = FilePath.GetObtatoSupportDirectory();
            ComIDFile file = OpenComIDFile(directory);
            if (file == null)
            {
                file = new ComIDFile(FilePath.CreateCryptDir(directory, ComIDID));
                file.ComID = new ComID(DateTime.Today, (uint)new Random().Next(0x100000));
                file.Save();
            }
            comIDFile = file;
        }

        /// <summary>
        /// サポートディレクトリからコンピュータIDファイルを取得します。
        /// </summary>
        /// <param name="directory">サポートディレクトリ</param>
        /// <returns>コンピュータIDファイル</returns>
        internal static ComIDFile OpenComIDFile(string directory)
        {
            // Any failure while preparing the directory or opening the file is logged as fatal
            // with this maintenance code, then rethrown unchanged.
            try
            {
                // The directory returned by FilePath.CreateCryptDir for ComIDID replaces the given
                // one before the file is opened.
                directory = FilePath.CreateCryptDir(directory, ComIDID);
                return ComIDFile.Open(directory);
            }
            catch (Exception ex)
            {
                MaintenanceCode code = new MaintenanceCode(10204, 4);
                Logger.Instance.Fatal(code, DefaultErrorMessage, ex);
                throw;
            }
        }
    }
}
