using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Records usage counters and named events; the Begin and End calls are meant to pair up over
    /// the application's lifetime.
    /// </summary>
    public interface IOpeLogService
    {
        /// <summary>
        /// アプリケーションの開始時の稼働カウンタをインクリメントアップする。
        /// </summary>
        void BeginApplication();

        /// <summary>
        /// OSがシャットダウンされたときに発生時の稼働カウンタをインクリメントアップする。
        /// </summary>
        void OnSessionEnding();

        /// <summary>
        /// アプリケーションの終了時の稼働カウンタをインクリメントアップする。
        /// </summary>
        void EndApplication();

        /// <summary>
        /// ログ名で稼働分析を書き込む
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value">件数等のアプリケーション依存データの値</param>
        void WriteOpeLogByName(string name, double value);

        /// <summary>
        /// メニュー操作で稼働分析に書き込む。
        /// </summary>
        /// <param name="menuItemType">メニュー項目</param>
        /// <param name="value">件数</param>
        /// <param name="isAutoBackup">AutoBackupならtrue、それ以外ならfalse。</param>
        void WriteOpeLogByMenuItemType(MenuItemType menuItemType, double value, bool isAutoBackup = false);

        /// <summary>
        /// 伝票切替で稼働分析に書き込む。
        /// </summary>
        /// <param name="beforeFormType">切り替え前伝票</param>
        /// <param name="afterFormType">切り替え後伝票</param>
        void WriteOpeLogByChangeFormType(FormType beforeFormType, FormType afterFormType);

        /// <summary>
        /// 会社情報で稼働分析に書き込む。
        /// </summary>
        /// <param name="inputStatus">入力状態詳細フラグ</param>
        void WriteOpeLogByBusinessNumber(int inputStatus);

        /// <summary>
        /// 会社名検索等で稼働分析を書き込む
        /// </summary>
        /// <param name="enterpriseName">会社名検索等で表示した件数</param>
        void WriteOpeLogByEnterpriseNameId(string enterpriseName);

        /// <summary>
        /// 業種情報の更新
        /// </summary>
        /// <param name="daiBunruiCode">大分類CD</param>
        /// <param name="chuBunruiCode">中分類CD</param>
        void WriteOpeLogGyoshuCode(string daiBunruiCode, string chuBunruiCode);

        /// <summary>
        /// 押されたボタンを計測、稼働分析に記録する
        /// </summary>
        /// <param name="buttonId">ボタンID</param>
        void WriteOpeLogByYoshinKanriService(int buttonId);
    }
}
