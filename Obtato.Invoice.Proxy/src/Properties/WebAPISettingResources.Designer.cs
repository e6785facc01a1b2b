namespace Obtato.Invoice.Proxy.Properties {
    #pragma warning disable 1591
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WebAPISettingResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WebAPISettingResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obtato.Invoice.Proxy.Properties.WebAPISettingResources", typeof(WebAPISettingResources).Assembly);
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
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CheckLinkingURL {
            get {
                return ResourceManager.GetString("CheckLinkingURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CopyURL {
            get {
                return ResourceManager.GetString("CopyURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CopyVoucherWithoutTaxURL {
            get {
                return ResourceManager.GetString("CopyVoucherWithoutTaxURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeliveryURL {
            get {
                return ResourceManager.GetString("DeliveryURL", resourceCulture);
            }
        }

        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeliveryVoucherWithoutTaxURL {
            get {
                return ResourceManager.GetString("DeliveryVoucherWithoutTaxURL", resourceCulture);
            }
        }

        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string IDExistenceWithDocumentTypesURL {
            get {
                return ResourceManager.GetString("IDExistenceWithDocumentTypesURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string IDRegistrationStatusURL {
            get {
                return ResourceManager.GetString("IDRegistrationStatusURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LinkingURL {
            get {
                return ResourceManager.GetString("LinkingURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PeppolIDREGURL {
            get {
                return ResourceManager.GetString("PeppolIDREGURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PeppolIntroductPageURL {
            get {
                return ResourceManager.GetString("PeppolIntroductPageURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PeppolInvoiceURL {
            get {
                return ResourceManager.GetString("PeppolInvoiceURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PeppolSentDataListURL {
            get {
                return ResourceManager.GetString("PeppolSentDataListURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string RelinkingURL {
            get {
                return ResourceManager.GetString("RelinkingURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string UinfoAccessRightURL {
            get {
                return ResourceManager.GetString("UinfoAccessRightURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string VouchersMNGIntroductPageURL {
            get {
                return ResourceManager.GetString("VouchersMNGIntroductPageURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string VouchersMNGURL {
            get {
                return ResourceManager.GetString("VouchersMNGURL", resourceCulture);
            }
        }
    }
}
