namespace Obtato.Invoice.Proxy.Properties {
    #pragma warning disable 1591
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MesssageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MesssageResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obtato.Invoice.Proxy.Properties.MesssageResources", typeof(MesssageResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        /// 検索に、{0} に一致する項目が見つかりません。検索する項目名を確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKMSG006 {
            get {
                return ResourceManager.GetString("LINKMSG006", resourceCulture);
            }
        }
        
        /// <summary>
        /// エラーが発生したため、雛型を起動できません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKMSG007 {
            get {
                return ResourceManager.GetString("LINKMSG007", resourceCulture);
            }
        }
        
        /// <summary>
        /// 会計側にエラーが発生しました。申し訳ありませんが、しばらく経ってから再度実行してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKMSG008 {
            get {
                return ResourceManager.GetString("LINKMSG008", resourceCulture);
            }
        }
        
        /// <summary>
        /// 別のユーザーが、雛型を起動しています。から類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKMSG009 {
            get {
                return ResourceManager.GetString("LINKMSG009", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKURI006 {
            get {
                return ResourceManager.GetString("LINKURI006", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKURI007 {
            get {
                return ResourceManager.GetString("LINKURI007", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKURI008 {
            get {
                return ResourceManager.GetString("LINKURI008", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LINKURI009 {
            get {
                return ResourceManager.GetString("LINKURI009", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG001 {
            get {
                return ResourceManager.GetString("MSG001", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG002 {
            get {
                return ResourceManager.GetString("MSG002", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG003 {
            get {
                return ResourceManager.GetString("MSG003", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG004 {
            get {
                return ResourceManager.GetString("MSG004", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG005 {
            get {
                return ResourceManager.GetString("MSG005", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG006 {
            get {
                return ResourceManager.GetString("MSG006", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG007 {
            get {
                return ResourceManager.GetString("MSG007", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG008 {
            get {
                return ResourceManager.GetString("MSG008", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG009 {
            get {
                return ResourceManager.GetString("MSG009", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG010 {
            get {
                return ResourceManager.GetString("MSG010", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG011 {
            get {
                return ResourceManager.GetString("MSG011", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG012 {
            get {
                return ResourceManager.GetString("MSG012", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG301 {
            get {
                return ResourceManager.GetString("MSG301", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG302 {
            get {
                return ResourceManager.GetString("MSG302", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG303 {
            get {
                return ResourceManager.GetString("MSG303", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG501 {
            get {
                return ResourceManager.GetString("MSG501", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG502 {
            get {
                return ResourceManager.GetString("MSG502", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG503 {
            get {
                return ResourceManager.GetString("MSG503", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG504 {
            get {
                return ResourceManager.GetString("MSG504", resourceCulture);
            }
        }
    }
}
