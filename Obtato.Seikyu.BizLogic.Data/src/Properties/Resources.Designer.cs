namespace Obtato.Seikyu.BizLogic.Data.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスによって使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obtato.Seikyu.BizLogic.Data.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup の
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   [同期モード] - センター利用に失敗 (認証エラー)
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_AUTH_ERROR {
            get {
                return ResourceManager.GetString("CENTER_AUTH_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [同期モード] - センター利用に失敗 (サーバ通信エラー、他)
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_CONNECT_ERROR {
            get {
                return ResourceManager.GetString("CENTER_CONNECT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [同期モード] - データなし
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_EMPTY {
            get {
                return ResourceManager.GetString("CENTER_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [同期モード] - パース失敗
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_PARSE_ERROR {
            get {
                return ResourceManager.GetString("CENTER_PARSE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [同期モード] - センター利用成功
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_PARSE_OK {
            get {
                return ResourceManager.GetString("CENTER_PARSE_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [同期モード] - 処理完了
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_PROC_DONE {
            get {
                return ResourceManager.GetString("CENTER_PROC_DONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [同期モード] - 未処理
        ///   <記録日 : {0}>
        ///   <クリーンアップ実行モード:{1}>
        ///   <表示中契約ID:{2}>
        ///   {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CENTER_UPDATING {
            get {
                return ResourceManager.GetString("CENTER_UPDATING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「帳票テンプレートフォルダ名\Layout」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Folder_LayoutTemplate {
            get {
                return ResourceManager.GetString("Folder_LayoutTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「取消ファイル履歴.xml」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string HISTORY_FILE_NAME {
            get {
                return ResourceManager.GetString("HISTORY_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「SupportHelper.exe の起動に失敗しました。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_LaunchSupportFailure {
            get {
                return ResourceManager.GetString("Log_LaunchSupportFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「バージョン情報の起動に失敗しました。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_LaunchVersionInfoFailure {
            get {
                return ResourceManager.GetString("Log_LaunchVersionInfoFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「テンプレートファイルチェックの起動に失敗しました。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_LayoutTemplateCheckFailure {
            get {
                return ResourceManager.GetString("Log_LayoutTemplateCheckFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「テンプレートファイルチェックの起動を開始します。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_LayoutTemplateCheckStart {
            get {
                return ResourceManager.GetString("Log_LayoutTemplateCheckStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「オンラインアップデートの起動に失敗しました。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_OnlineUpdateExecFailire {
            get {
                return ResourceManager.GetString("Log_OnlineUpdateExecFailire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「データサイズを取得できませんでした。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_OpeLog_GetDataSizeFailure {
            get {
                return ResourceManager.GetString("Log_OpeLog_GetDataSizeFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「レコード件数を取得できませんでした。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_OpeLog_GetRecordCountFailure {
            get {
                return ResourceManager.GetString("Log_OpeLog_GetRecordCountFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「レジストリが読み込めませんでした。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_RegReadError {
            get {
                return ResourceManager.GetString("Log_RegReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「レジストリに書き込めませんでした。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_RegWriteError {
            get {
                return ResourceManager.GetString("Log_RegWriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「帳票テンプレートファイルを更新しました。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_UpdateLayoutTemplate {
            get {
                return ResourceManager.GetString("Log_UpdateLayoutTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ライセンス認証に失敗しました。」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Log_UserAuthFailure {
            get {
                return ResourceManager.GetString("Log_UserAuthFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「お客様情報取得失敗」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NinshoStatus_FAILED {
            get {
                return ResourceManager.GetString("NinshoStatus_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「お客様情報取得成功」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NinshoStatus_SUCCESS {
            get {
                return ResourceManager.GetString("NinshoStatus_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「お客様情報取得未実施」 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NinshoStatus_UNDONE {
            get {
                return ResourceManager.GetString("NinshoStatus_UNDONE", resourceCulture);
            }
        }
    }
}
