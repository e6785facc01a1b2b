namespace Obtato.Elvevio.Data.Properties {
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
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obtato.Elvevio.Data.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   CENTER_AUTH_ERROR に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_AUTH_ERROR {
            get {
                return ResourceManager.GetString("CENTER_AUTH_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CENTER_CONNECT_ERROR に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_CONNECT_ERROR {
            get {
                return ResourceManager.GetString("CENTER_CONNECT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CENTER_EMPTY に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_EMPTY {
            get {
                return ResourceManager.GetString("CENTER_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CENTER_PARSE_ERROR に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_PARSE_ERROR {
            get {
                return ResourceManager.GetString("CENTER_PARSE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CENTER_PARSE_OK に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_PARSE_OK {
            get {
                return ResourceManager.GetString("CENTER_PARSE_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CENTER_PROC_DONE に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_PROC_DONE {
            get {
                return ResourceManager.GetString("CENTER_PROC_DONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CENTER_UPDATING に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CENTER_UPDATING {
            get {
                return ResourceManager.GetString("CENTER_UPDATING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Image に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Folder_Image {
            get {
                return ResourceManager.GetString("Folder_Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   LayoutTemplate に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Folder_LayoutTemplate {
            get {
                return ResourceManager.GetString("Folder_LayoutTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TempLayoutTemplate に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Folder_TempLayoutTemplate {
            get {
                return ResourceManager.GetString("Folder_TempLayoutTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サポートヘルパー起動失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_LaunchSupportFailure {
            get {
                return ResourceManager.GetString("Log_LaunchSupportFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バージョン情報起動失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_LaunchVersionInfoFailure {
            get {
                return ResourceManager.GetString("Log_LaunchVersionInfoFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票テンプレートチェック開始 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_LayoutTemplateCheckFailure {
            get {
                return ResourceManager.GetString("Log_LayoutTemplateCheckFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票テンプレート更新失敗：{0}。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_LayoutTemplateCheckStart {
            get {
                return ResourceManager.GetString("Log_LayoutTemplateCheckStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オンライン更新実行失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_OnlineUpdateExecFailire {
            get {
                return ResourceManager.GetString("Log_OnlineUpdateExecFailire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   レジストリ読み取りに失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_RegReadError {
            get {
                return ResourceManager.GetString("Log_RegReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   レジストリ書き込みに失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_RegWriteError {
            get {
                return ResourceManager.GetString("Log_RegWriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票テンプレート更新 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_UpdateLayoutTemplate {
            get {
                return ResourceManager.GetString("Log_UpdateLayoutTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オンライン認証失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string Log_UserAuthFailure {
            get {
                return ResourceManager.GetString("Log_UserAuthFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NinshoStatus_FAILED {
            get {
                return ResourceManager.GetString("NinshoStatus_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   完了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NinshoStatus_SUCCESS {
            get {
                return ResourceManager.GetString("NinshoStatus_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   未認証 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NinshoStatus_UNDONE {
            get {
                return ResourceManager.GetString("NinshoStatus_UNDONE", resourceCulture);
            }
        }
    }
}
