/*
 * Writes operation-log entries through StartupProxy as a Type/Target pair followed by a flush.
 * Each public method turns one kind of user action into a key and a string value. Screen names are
 * mapped to identifiers through a static dictionary, and company names are hashed. Logging is
 * gated by a static flag shared by all instances, so nothing is written before BeginApplication
 * sets it or after OnSessionEnding clears it.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.Model.Helpers;
using Obtato.YmActivateProxy.Managed;
using Slf;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 操作ログを扱うサービスクラスです。
    /// </summary>
    /// <remarks>
    /// 以下に記載された方針に沿った操作ログ取得対象となります。<br />
    /// [管理][内部統制][Avolusion][ログ]操作ログ取得箇所実装方針 -配置場所-<br />
    /// </remarks>
    public class OpeLogService : IOpeLogService
    {
        /// <summary>
        /// 画面名に関わらず共通する画面名です。
        /// </summary>
        public const string WINDOW_NAME_EDITLAYOUT = "レイアウト編集";
        /// <summary>
        /// These window names are also keys in identifiers, so passing them to WriteOpeLogByName
        /// logs their screen identifiers.
        /// </summary>
        public const string WINDOW_NAME_ATENASERVICE_INVOICE = "送り状の書き出し";
        public const string WINDOW_NAME_ATENASERVICE_ADDRESSBOOK = "住所録の書き出し";

        /// <summary>
        /// 画面識別名を登録する識別キー名です。
        /// </summary>
        private const string KEY_DISPLAY = "Display";

        /// <summary>
        /// 値が存在しない操作ログで使用する値です。
        /// </summary>
        public const double VALUE_BEGIN = 1;

        /// <summary>
        /// ロガー
        /// </summary>
        [Unity.Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// オペレーションログが有効かどうか
        /// </summary>
        static bool _opeLogEnabled;

        /// <summary>
        /// 操作ログを設定する処理を実施します。
        /// </summary>
        /// <param name="key">設定するログのキー</param>
        /// <param name="value">設定するログの値</param>
        private static void WriteOpeLog(string key, string value)
        {
            // Every public write path ends here, so this check suppresses all output while the
            // flag is false.
            if (!_opeLogEnabled)
            {
                return;
            }
            // The key goes under Type and the value under Target. The flush comes last, so both
            // strings are set before it runs.
            StartupProxy.WriteOpeLogString17("Type", key);
            StartupProxy.WriteOpeLogString17("Target", value);
            StartupProxy.WriteOpeLogFlush17();
        }

        /// <summary>
        /// 識別名に対応する識別IDのDictionaryです。
        /// </summary>
        static Dictionary<string, string> identifiers = new Dictionary<string, string>{
			{ "メニュー", "S01001" },
			{ "見積書", "S02001" },
			{ "納品書・請求書", "S02002" },
			{ "領収証", "S02003" },
			{ "帳票テンプレート", "S02004" },
			{ "帳票一覧", "S02005" },
			{ "お気に入り検索", "S02006" },
			{ "請求明細書", "S02007" },
			{ "合計請求書", "S02008" },
			{ "得意先台帳", "S03001" },
			{ "商品台帳", "S03002" },
			{ "設定", "S03003" },
			{ "CSVインポート", "S03004" },
			{ "新規作成", "S04001" },
			{ "データの復元", "S04002" },
			{ "データの選択", "S04003" },
			{ "バックアップ", "S04004" },
			{ "バージョン情報", "S04005" },
			{ "弥生ドライブを開く", "S04006" },
			{ "レイアウト編集", "S05001" },
			{ "宛名ラベル", "S06001" },
			{ "住所録の書き出し", "S06002" },
			{ "送り状の書き出し", "S06003" }};

        /// <summary>
        /// アプリの起動時に本メソッドを呼び出してください。
        /// </summary>
        /// <remarks>
        /// ライセンス情報のKLSPIドライバ登録後に実行してください。
        /// </remarks>
        public void BeginApplication()
        {
            // The flag is static, so enabling it here affects every OpeLogService instance.
            _opeLogEnabled = true;
        }

        /// <summary>
        /// アプリケーションが終了する直前に実行してください。
        /// </summary>
        public void OnSessionEnding()
        {
            // Clearing the flag makes every later write call a no-op, including calls made through
            // other instances.
            _opeLogEnabled = false;
        }

        /// <summary>
        /// アプリケーションが終了する直直後に実行してください。
        /// </summary>
        public void EndApplication()
        {
            if (!_opeLogEnabled)
            {
                return;
            }
        }

        /// <summary>
        /// 表示名(言語変更対応用)から操作ログを記録します。
        /// </summary>
        /// <param name="name">操作識別名</param>
        /// <param name="value">操作識別付加値(サービスに依存)</param>
        public void WriteOpeLogByName(string name, double value)
        {
            // Strips a trailing " - <digits>" suffix, so "見積書 - 2" becomes "見積書" and maps to
            // S02001. Because the digit part may be empty, a trailing " - " alone is also removed.
            string nameNotIndex = Regex.Replace(name, @" - [0-9]*$", "");
            var identity = string.Empty;
            switch (nameNotIndex)
            {
                // Names that return here write nothing, even while logging is enabled.
                case "メニュー":
                case "宛名ラベル":
                    return;
                default:
                    // A name missing from the dictionary still writes an entry, with an empty
                    // string as Target.
                    identity = identifiers.TryGetValue(nameNotIndex, out var identifier) ? identifier : string.Empty;
                    break;
            }
            // 操作ログに取得結果を書き込みます
            WriteOpeLog(KEY_DISPLAY, identity);
        }

        /// <summary>
        /// メニュー項目から操作ログを記録します。
        /// </summary>
        /// <param name="menuItemType">メニュー項目種別</param>
        /// <param name="value">操作識別付加値(サービスに依存)</param>
        /// <param name="isAutoBackup">自動バックアップかどうか</param>
        public void WriteOpeLogByMenuItemType(MenuItemType menuItemType, double value, bool isAutoBackup = false)
        {
            // Automatic backups write nothing. Manual ones go through the display-name lookup like
            // any screen.
            if (isAutoBackup)
            {
                return;
            }

            // The menu item is logged with an identifier only if its display text, after suffix
            // stripping, is a key in identifiers. Otherwise an empty Target is written.
            WriteOpeLogByName(MenuItemTypeHelper.ToDisplayString(menuItemType), value);
        }

        /// <summary>
        /// フォーマットの変更から操作ログを記録します。
        /// </summary>
        /// <param name="beforeFormType">変更前フォーマット種別</param>
        /// <param name="afterFormType">変更後フォーマット種別</param>
        public void WriteOpeLogByChangeFormType(FormType beforeFormType, FormType afterFormType)
        {
            // 変更前が定義済みの場合のみログを取得する
            if (!System.Enum.IsDefined(typeof(FormType), beforeFormType))
            {
                // An undefined before value returns without logging, such as the max-plus-900
                // value that ParseFormType in HanbaiExportLayoutService produces.
                return;
            }

            // 同一フォーマットの場合は取得しない
            if (beforeFormType == afterFormType)
            {
                return;
            }

            // Only the new form type is logged, through its display name and the identifiers
            // lookup.
            WriteOpeLogByName(Model.Helpers.FormTypeHelper.ToDisplayString(afterFormType), VALUE_BEGIN);
        }

        /// <summary>
        /// 会社情報の変更から操作ログを記録します。
        /// </summary>
        /// <remarks>
        /// 自社情報設定の、事業者状態から操作ログを記録します。<br />
        /// 会社情報登録数2以上は、事業者用ライセンスを使用した「法人」であるか、数えません。
        /// </remarks>
        /// <param name="inputStatus">会社情報入力状態</param>
        public void WriteOpeLogByBusinessNumber(int inputStatus)
        {
            // The status number is logged as its decimal text, so 2 becomes "2".
            WriteOpeLog("BasicInformation", inputStatus.ToString());
        }

        /// <summary>
        /// 指定された企業名IDから操作ログを記録します。
        /// </summary>
        /// <param name="enterpriseName">企業名ID</param>
        public void WriteOpeLogByEnterpriseNameId(string enterpriseName)
        {
            // 企業名が未入力状態の場合は0固定
            var hashedEnterpriseName = "00000000000000000000000000000000";

            // The fixed all-zero text is written for the new-data name, and any other name is
            // hashed, including an empty string. A null name reaches Encoding.GetBytes, which
            // throws ArgumentNullException.
            if ("新しいデータ" != enterpriseName)
            {
                // 企業名のハッシュ化
                hashedEnterpriseName = string.Empty;
                using (var md5 = new MD5CryptoServiceProvider())
                {
                    var hashedEnterpriseBytes3 = md5.ComputeHash(Encoding.UTF8.GetBytes(enterpriseName));
                    // BitConverter gives upper-case byte pairs joined by dashes. Lowering the case
                    // and removing the dashes leaves 32 lower-case hex characters, the same length
                    // as the fixed value above.
                    hashedEnterpriseName = System.BitConverter.ToString(hashedEnterpriseBytes3).ToLower().Replace("-", "");
                }
            }
            // 操作ログに取得結果を書き込みます
            WriteOpeLog("DataOpen", hashedEnterpriseName);
        }

        /// <summary>
        /// 業種の選択から操作ログを記録します。
        /// </summary>
        /// <param name="daiBunruiCode">大分類の業種コード</param>
        /// <param name="chuBunruiCode">中分類の業種コード</param>
        public void WriteOpeLogGyoshuCode(string daiBunruiCode, string chuBunruiCode)
        {
            // 操作ログに取得結果を書き込みます
            WriteOpeLog("GyoshuSetting", daiBunruiCode + "_" + chuBunruiCode);
        }

        /// <summary>
        /// 与信管理サービスから操作ログを記録します。
        /// </summary>
        /// <param name="buttonId">押下されたボタンのID</param>
        public void WriteOpeLogByYoshinKanriService(int buttonId)
        {
            // 操作ログに取得結果を書き込みます
            WriteOpeLog("YoshinKanriService", buttonId.ToString());
        }
    }
}
