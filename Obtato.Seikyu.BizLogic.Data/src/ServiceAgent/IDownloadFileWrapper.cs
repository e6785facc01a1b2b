using cappcs = Obtato.YmActivateProxy.Managed;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ヘルプダウンロードファイルのサービス
    /// 「税務申告」「給与計算」と共有
    /// </summary>
    public interface IDownloadFileWrapper
    {
        /// <summary>
        /// ヘルプダウンロードファイルの処理を開始する
        /// </summary>
        /// <param name="faqFilePath">FAQファイル</param>
        /// <param name="newsFilePath">ニュースファイル</param>
        /// <param name="customerNoAlternative">代替用お客様番号</param>
        /// <param name="isNeedRefreshCustomerNo">ログインに使用するお客様番号の更新が必要ならtrue</param>
        /// <param name="callback">コールバック</param>
        void StartCenterDownload(
            string faqFilePath,
            string newsFilePath,
            int customerNoAlternative,
            bool isNeedRefreshCustomerNo,
            System.Action<int> callback);

        /// <summary>
        /// ヘルプダウンロードファイルの取得する前の処理
        /// </summary>
        /// <returns>ヘルプダウンロードファイルの取得する前の処理</returns>
        cappcs.CenterDownloadStatus GetLastStatusOnCenterDownLoad();

        /// <summary>
        /// 設定ファイルからautoReload属性（trueorfalse）を読み込む。
        /// </summary>
        /// <returns>設定ファイルからautoReload属性（trueorfalse）</returns>
        bool GetAutoReload();

        /// <summary>
        /// 設定ファイルのawc/setting/customer/@idの数字（九桁）
        /// </summary>
        /// <returns>設定ファイルのawc/setting/customer/@idの数字（九桁）</returns>
        string GetCustomerNumber();
    }
}
