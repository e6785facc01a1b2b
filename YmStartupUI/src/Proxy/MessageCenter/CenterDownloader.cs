using System;
using System.Reflection;

namespace Obtato.YmActivate.Proxy.MessageCenter
{
    /// <summary>
    /// センター連携を制御する機能を提供します。
    /// </summary>
#if !DEBUG
    [Obfuscation(Exclude = true)]
#endif
    public sealed class CenterDownloader : IDisposable
    {
        private ProxyEntryPoint entryPoint;
        private Action<int, string> Callback;

        /// <summary>
        /// CenterDownloader クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="productModulePath">弥生20周年以降対象製品実行ファイルのフルパス。</param>
        public CenterDownloader(string productModulePath)
        {
            this.entryPoint = new ProxyEntryPoint(productModulePath);
        }

        /// <summary>
        /// プロダクト ID。
        /// </summary>
        public int ProductID
        {
            get
            {
                if (this.entryPoint != null)
                {
                    return this.entryPoint.GetProductID();
                }

                return -1;
            }
        }

        /// <summary>
        /// 顧客番号
        /// </summary>
        public int CustomerNumber
        {
            get
            {
                if (this.entryPoint != null)
                {
                    return this.entryPoint.GetCustomerNumber();
                }

                return -1;
            }
        }

        /// <summary>
        /// センターとの連携を開始します。
        /// </summary>
        /// <param name="faqFilePath">サーバからダウンロードした <c>FAQ</c> 一覧ファイルの一時ファイルパスを受け取る変数。</param>
        /// <param name="newsFilePath">サーバからダウンロードした <c>News</c> 一覧ファイルの一時ファイルパスを受け取る変数。</param>
        /// <param name="isNeedRefreshCustomerNo">サーバから <c>顧客番号</c> を取得する必要がある場合は <c>true</c>、それ以外は <c>false</c>。</param>
        /// <param name="customerNoAlternative"> <c>isNeedRefreshCustomerNo</c> が <c>true</c> の場合かつサーバに <c>顧客番号</c> が却下された場合に代用する <c>顧客番号</c> を指定します。</param>
        /// <param name="callback">センター連携結果のコールバック関数。</param>
        /// <returns>
        /// 連携を開始できた場合は <c>true</c>、それ以外は <c>false</c>。
        /// <see langword="false" /> が返される可能性がある状況として、二重起動、異常終了した前回の連携から復旧する必要がある、などの状況が挙げられます。
        /// 詳細はログを参照してください。
        /// </returns>
        public bool Start(string faqFilePath, string newsFilePath, bool isNeedRefreshCustomerNo, int customerNoAlternative, Action<int, string> callback)
        {
            this.Callback = callback;
            return this.entryPoint.StartCenterDownloadWithCallback(null, null, faqFilePath, newsFilePath, isNeedRefreshCustomerNo, customerNoAlternative, this.CenterDownloaded);
        }
        
#region IDispose 実装

        /// <summary>
        /// <see cref="CenterDownloader" /> のインスタンスによって使用されている
        /// すべてのリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            if (this.entryPoint != null)
            {
                this.entryPoint.Dispose();
                this.entryPoint = null;
            }
        }

#endregion

        private void CenterDownloaded(int status)
        {
            if (this.Callback == null)
            {
                return;
            }


            var latestCustomerNo = this.entryPoint.LastCustomerNumber;

            this.Callback(status, latestCustomerNo);
        }
    }
}
