using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 操作ログを扱うサービスクラスのインターハースです。
    /// </summary>
    public partial interface IOpeLogService
    {
        /// <summary>
        /// アプリの起動時に本メソッドを呼び出してください。
        /// </summary>
        /// <remarks>
        /// ライセンス情報のKLSPIドライバ登録後に実行してください。
        /// </remarks>
        void BeginApplication();

        /// <summary>
        /// アプリケーションが終了する直前に実行してください。
        /// </summary>
        void OnSessionEnding();

        /// <summary>
        /// アプリケーションが終了する直直後に実行してください。
        /// </summary>
        void EndApplication();

        /// <summary>
        /// 表示名(言語変更対応用)から操作ログを記録します。
        /// </summary>
        /// <param name="name">操作識別名</param>
        /// <param name="value">操作識別付加値(サービスに依存)</param>
        void WriteOpeLogByName(string name, double value);

        /// <summary>
        /// メニュー項目から操作ログを記録します。
        /// </summary>
        /// <param name="menuItemType">メニュー項目種別</param>
        /// <param name="value">操作識別付加値(サービスに依存)</param>
        /// <param name="isAutoBackup">自動バックアップかどうか</param>
        void WriteOpeLogByMenuItemType(MenuItemType menuItemType, double value, bool isAutoBackup = false);

        /// <summary>
        /// フォーマットの変更から操作ログを記録します。
        /// </summary>
        /// <param name="beforeFormType">変更前フォーマット種別</param>
        /// <param name="afterFormType">変更後フォーマット種別</param>
        void WriteOpeLogByChangeFormType(FormType beforeFormType, FormType afterFormType);

        /// <summary>
        /// 会社情報の変更から操作ログを記録します。
        /// </summary>
        /// <remarks>
        /// 自社情報設定の、事業者状態から操作ログを記録します。<br />
        /// 会社情報登録数2以上は、事業者用ライセンスを使用した「法人」であるか、数えません。
        /// </remarks>
        /// <param name="inputStatus">会社情報入力状態</param>
        void WriteOpeLogByBusinessNumber(int inputStatus);

        /// <summary>
        /// 指定された企業名IDから操作ログを記録します。
        /// </summary>
        /// <param name="enterpriseName">企業名ID</param>
        void WriteOpeLogByEnterpriseNameId(string enterpriseName);

        /// <summary>
        /// 業種の選択から操作ログを記録します。
        /// </summary>
        /// <param name="daiBunruiCode">大分類の業種コード</param>
        /// <param name="chuBunruiCode">中分類の業種コード</param>
        void WriteOpeLogGyoshuCode(string daiBunruiCode, string chuBunruiCode);

        /// <summary>
        /// 与信管理サービスから操作ログを記録します。
        /// </summary>
        /// <param name="buttonId">押下されたボタンのID</param>
        void WriteOpeLogByYoshinKanriService(int buttonId);
    }
}
