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
    internal sealed class ClientInfo
    {
        private const string DefaultErrorMessage = "クライアント情報の初期化に失敗しました。";

        private const string ComIDID = "ComID";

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
