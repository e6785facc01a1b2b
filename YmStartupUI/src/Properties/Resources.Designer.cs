namespace Obtato.YmActivate.Properties {
    using System;

    /// <summary>
    /// ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obtato.YmActivate.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// 緊急の更新プログラムが提供されています。... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M024 {
            get {
                return ResourceManager.GetString("M024", resourceCulture);
            }
        }

        /// <summary>
        /// オンラインアップデートの更新プログラムが提供されています。... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M025 {
            get {
                return ResourceManager.GetString("M025", resourceCulture);
            }
        }
    }
}
