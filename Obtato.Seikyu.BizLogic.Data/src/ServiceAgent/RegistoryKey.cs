/*
 * Describes a fixed catalog of stored settings as static descriptors, each pairing a subkey path
 * and a value name with a typed default; the class itself holds no current values. The static
 * constructor builds every descriptor once, before any member is first used, by calling one
 * initializer per group. Each initializer chooses a subkey path and assigns that group's
 * properties through the private nested subclasses for string, int, bool, enum and byte-array
 * defaults. Callers reach a descriptor through its property and read Name, Path, HasPath and
 * Default. All setters are private, so the catalog does not change after type initialization.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Windows;
using Microsoft.Win32;

using Y = Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Abstract with only a private constructor, so the nested private subclasses below are the
    /// only possible derived types, and the static properties are the only instances callers can
    /// obtain.
    /// </summary>
    public abstract class RegistoryKey
    {
        /// <summary>
        /// Built with an empty Path, so HasPath is false for it, as it is for the Center, Web and
        /// product keys below.
        /// </summary>
        public static RegistoryKey ObtatoZip3DicPath { get; private set; }

        /// <summary>
        /// The keys from here to TemplatePath share an empty Path and are told apart only by Name.
        /// </summary>
        public static RegistoryKey CenterRootPath { get; private set; }
        public static RegistoryKey CenterAuthURL { get; private set; }
        public static RegistoryKey CenterFaqURL { get; private set; }
        public static RegistoryKey CenterInfoURL { get; private set; }
        public static RegistoryKey WebOnlineRegistration { get; private set; }
        public static RegistoryKey WebReissuePassword { get; private set; }
        public static RegistoryKey WebSupplyOrderHome { get; private set; }
        public static RegistoryKey WebTechSupportHome { get; private set; }
        public static RegistoryKey ExeName { get; private set; }
        public static RegistoryKey InstallPath { get; private set; }
        public static RegistoryKey ProductCaption { get; private set; }
        public static RegistoryKey ProductType { get; private set; }
        public static RegistoryKey RegisterOrganization { get; private set; }
        public static RegistoryKey RegisterOwner { get; private set; }
        public static RegistoryKey TemplatePath { get; private set; }

        /// <summary>
        /// Keys from here on are grouped by Path; a key is identified by Path and Name together,
        /// because several groups reuse the same value name (ShowDateUpdated occurs under four
        /// different State subpaths).
        /// </summary>
        public static RegistoryKey SettingIME { get; private set; }
        public static RegistoryKey SettingBackup { get; private set; }
        public static RegistoryKey SettingBackupDirectory { get; private set; }
        public static RegistoryKey SettingBackupToDBS { get; private set; }

        /// <summary>
        /// Includes enum keys (FormListDisplayType, FormOrder, CustomerOrder, ProductOrder) and int
        /// panel heights alongside the bools, so callers must cast Default to the type its subclass
        /// was built with.
        /// </summary>
        public static RegistoryKey StateShowProductDetail { get; private set; }
        public static RegistoryKey StateShowProductSearch { get; private set; }
        public static RegistoryKey StateShowCustomerDetail { get; private set; }
        public static RegistoryKey StateShowCustomerSearch { get; private set; }
        public static RegistoryKey StateShowFormListDisplayType { get; private set; }
        public static RegistoryKey StateShowFormDetail { get; private set; }
        public static RegistoryKey StateFormOrder { get; private set; }
        public static RegistoryKey StateCustomerOrder { get; private set; }
        public static RegistoryKey StateProductOrder { get; private set; }
        public static RegistoryKey StateShowFrameOption { get; private set; }
        public static RegistoryKey StateShowGridLine { get; private set; }
        public static RegistoryKey StateSnapGridLine { get; private set; }
        public static RegistoryKey StateCsvImportDirectory { get; private set; }
        public static RegistoryKey StateExchangePath { get; private set; }
        public static RegistoryKey StateShowAllLayout { get; private set; }
        public static RegistoryKey StateDetailPanelHeightCustomer { get; private set; }
        public static RegistoryKey StateDetailPanelHeightProduct { get; private set; }
        public static RegistoryKey StateDetailPanelHeightForm { get; private set; }

        /// <summary>
        /// These groups of column flags all default to true, so with no other value every listed
        /// column counts as shown.
        /// </summary>
        public static RegistoryKey StateFormTemplateColumnShowCustomerName { get; private set; }
        public static RegistoryKey StateFormTemplateColumnShowContactPerson { get; private set; }
        public static RegistoryKey StateFormTemplateColumnShowFormType { get; private set; }
        public static RegistoryKey StateFormTemplateColumnShowTotal { get; private set; }
        public static RegistoryKey StateFormTemplateColumnShowDateUpdated { get; private set; }
        public static RegistoryKey StateFormTemplateColumnShowDateCreated { get; private set; }

        public static RegistoryKey StateFavoriteSearchColumnShowSearchCriteria { get; private set; }
        public static RegistoryKey StateFavoriteSearchColumnShowDateUpdated { get; private set; }
        public static RegistoryKey StateFavoriteSearchColumnShowDateCreated { get; private set; }

        public static RegistoryKey StateProductColumnShowProductNameKana { get; private set; }
        public static RegistoryKey StateProductColumnShowUnit { get; private set; }
        public static RegistoryKey StateProductColumnShowEachWithTax { get; private set; }
        public static RegistoryKey StateProductColumnShowEachWithoutTax { get; private set; }
        public static RegistoryKey StateProductColumnShowTaxClass { get; private set; }
        public static RegistoryKey StateProductColumnShowRating { get; private set; }
        public static RegistoryKey StateProductColumnShowMemo { get; private set; }
        public static RegistoryKey StateProductColumnShowDateUpdated { get; private set; }
        public static RegistoryKey StateProductColumnShowDateCreated { get; private set; }

        public static RegistoryKey StateCustomerColumnShowCustomerNameKana { get; private set; }
        public static RegistoryKey StateCustomerColumnShowZip { get; private set; }
        public static RegistoryKey StateCustomerColumnShowAddress1 { get; private set; }
        public static RegistoryKey StateCustomerColumnShowAddress2 { get; private set; }
        public static RegistoryKey StateCustomerColumnShowTel { get; private set; }
        public static RegistoryKey StateCustomerColumnShowFax { get; private set; }
        public static RegistoryKey StateCustomerColumnShowPosition { get; private set; }
        public static RegistoryKey StateCustomerColumnShowDepartment { get; private set; }
        public static RegistoryKey StateCustomerColumnShowContactPerson { get; private set; }
        public static RegistoryKey StateCustomerColumnShowTitle { get; private set; }
        public static RegistoryKey StateCustomerColumnShowRating { get; private set; }
        public static RegistoryKey StateCustomerColumnShowMemo { get; private set; }
        public static RegistoryKey StateCustomerColumnShowDateUpdated { get; private set; }
        public static RegistoryKey StateCustomerColumnShowDateCreated { get; private set; }

        public static RegistoryKey StateFormHistoryShowCustomer { get; private set; }
        public static RegistoryKey StateFormHistoryShowFormDate { get; private set; }
        public static RegistoryKey StateFormHistoryShowFormType { get; private set; }
        public static RegistoryKey StateFormHistoryShowFormNo { get; private set; }
        public static RegistoryKey StateFormHistoryShowTotal { get; private set; }

        public static RegistoryKey StateFormListColumnShowCustomerName { get; private set; }
        public static RegistoryKey StateFormListColumnShowContactPerson { get; private set; }
        public static RegistoryKey StateFormListColumnShowFormDate { get; private set; }
        public static RegistoryKey StateFormListColumnShowFormNo { get; private set; }
        public static RegistoryKey StateFormListColumnShowTotal { get; private set; }
        public static RegistoryKey StateFormListColumnShowFormType { get; private set; }
        public static RegistoryKey StateFormListColumnShowDateUpdated { get; private set; }
        public static RegistoryKey StateFormListColumnShowDateCreated { get; private set; }
        public static RegistoryKey StateFormListColumnShowPrinted { get; private set; }
        public static RegistoryKey StateFormListColumnShowPaid { get; private set; }
        public static RegistoryKey StateFormListColumnShowLayoutName { get; private set; }
        public static RegistoryKey StateFormListColumnShowMemo { get; private set; }

        /// <summary>
        /// Value names under State\FormListGroupExpanded are the property suffixes, for example
        /// GroupExpandedChohyo, without the repeated prefix.
        /// </summary>
        public static RegistoryKey StateFormListGroupExpandedGroupExpandedChohyo { get; private set; }
        public static RegistoryKey StateFormListGroupExpandedGroupExpandedPrice { get; private set; }
        public static RegistoryKey StateFormListGroupExpandedGroupExpandedNote { get; private set; }
        public static RegistoryKey StateFormListGroupExpandedGroupExpandedMeisai { get; private set; }

        /// <summary>
        /// Position and size default to -1, and WindowState defaults to WindowState.Maximized from
        /// WPF's System.Windows.
        /// </summary>
        public static RegistoryKey WindowGeneralWindowPosX { get; private set; }
        public static RegistoryKey WindowGeneralWindowPosY { get; private set; }
        public static RegistoryKey WindowGeneralWindowHeight { get; private set; }
        public static RegistoryKey WindowGeneralWindowWidth { get; private set; }
        public static RegistoryKey WindowGeneralWindowState { get; private set; }

        public static RegistoryKey DataKind { get; private set; }
        public static RegistoryKey DataFolder { get; private set; }
        public static RegistoryKey DataDataSource { get; private set; }
		
		/// <summary>
		/// DBSPassword is the only byte-array key, and its default is a zero-length array rather
		/// than null.
		/// </summary>
		public static RegistoryKey DataRelationObtatoUserId { get; private set; }
        public static RegistoryKey DataRelationDBSPassword { get; private set; }
        public static RegistoryKey DataRelationObtatoServer { get; private set; }
        public static RegistoryKey DataRelationObtatoProxy { get; private set; }
        public static RegistoryKey DataRelationObtatoProxyServer { get; private set; }
        public static RegistoryKey DataRelationProxyPortNo { get; private set; }

        /// <summary>
        /// Value name inside the subkey given by Path, for example "ShowTotal".
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Subkey path relative to a root this class does not name; backslashes separate nested
        /// levels, as in @"State\FormListColumn". It is empty for the ungrouped keys.
        /// </summary>
        internal string Path { get; private set; }
        /// <summary>
        /// False for both null and empty Path, which covers ObtatoZip3DicPath and every key made in
        /// InitializeHKLMRegistry.
        /// </summary>
        internal bool HasPath { get { return (!string.IsNullOrEmpty(Path)); } }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member, so every
        /// property is non-null whenever it is read. If any initializer throws, for example while
        /// reading ElvevioSharedFolder or the special folder path, every later use of the type
        /// throws TypeInitializationException.
        /// </summary>
        static RegistoryKey()
        {
            // Each call assigns a disjoint set of properties, so the order of these calls does not
            // change any resulting value.
            InitializeZip3DicPath();
            InitializeHKLMRegistry();
            InitializeSettingRegistry();
            InitializeStateRegistry();
            InitializeWindowRegistry();
            InitializeDataRegistry();
            // Runs after InitializeDataRegistry even though it is declared before it; neither
            // depends on the other.
            InitalizeDataRelationRegistry();
        }

        /// <summary>
        /// Kept separate from the HKLM group, but it builds its key the same way: empty Path and an
        /// empty-string default.
        /// </summary>
        private static void InitializeZip3DicPath()
        {
            ObtatoZip3DicPath = new RegistoryKeyString(string.Empty, "ObtatoZip3DicPath", string.Empty);
        }

        /// <summary>
        /// Every key in this group gets the same empty path and an empty-string default, so Name
        /// alone distinguishes them here.
        /// </summary>
        private static void InitializeHKLMRegistry()
        {
            string path = string.Empty;

            CenterRootPath = new RegistoryKeyString(path, "CenterRootPath", string.Empty);
            CenterAuthURL = new RegistoryKeyString(path, "CenterAuthURL", string.Empty);
            CenterFaqURL = new RegistoryKeyString(path, "CenterFaqURL", string.Empty);
            CenterInfoURL = new RegistoryKeyString(path, "CenterInfoURL", string.Empty);
            WebOnlineRegistration = new RegistoryKeyString(path, "WebOnlineRegistration", string.Empty);
            WebReissuePassword = new RegistoryKeyString(path, "WebReissuePassword", string.Empty);
            WebSupplyOrderHome = new RegistoryKeyString(path, "WebSupplyOrderHome", string.Empty);
            WebTechSupportHome = new RegistoryKeyString(path, "WebTechSupportHome", string.Empty);
            ExeName = new RegistoryKeyString(path, "ExeName", string.Empty);
            InstallPath = new RegistoryKeyString(path, "InstallPath", string.Empty);
            ProductCaption = new RegistoryKeyString(path, "ProductCaption", string.Empty);
            ProductType = new RegistoryKeyString(path, "ProductType", string.Empty);
            RegisterOrganization = new RegistoryKeyString(path, "RegisterOrganization", string.Empty);
            RegisterOwner = new RegistoryKeyString(path, "RegisterOwner", string.Empty);
            TemplatePath = new RegistoryKeyString(path, "TemplatePath", string.Empty);
        }

        /// <summary>
        /// The Setting group mixes bool switches with one string path; BackupToDBS defaults to
        /// false while IME and Backup default to true.
        /// </summary>
        private static void InitializeSettingRegistry()
        {
            string path = @"Setting";

            SettingIME = new RegistoryKeyBool(path, "IME", true);
            SettingBackup = new RegistoryKeyBool(path, "Backup", true);
			SettingBackupDirectory = new RegistoryKeyString(path, "BackupDirectory", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                $@"Obtato\{Y.ElvevioEnvironment.ElvevioSharedFolder}\Backup"));
            SettingBackupToDBS = new RegistoryKeyBool(path, "BackupToDBS", false);
        }

        /// <summary>
        /// Sets the top-level State keys and then calls the initializers for the State\...
        /// subgroups, so all State keys exist once this returns.
        /// </summary>
        private static void InitializeStateRegistry()
        {
            string path = @"State";

            StateShowProductDetail = new RegistoryKeyBool(path, "ShowProductDetail", true);
            StateShowProductSearch = new RegistoryKeyBool(path, "ShowProductSearch", false);
            StateShowCustomerDetail = new RegistoryKeyBool(path, "ShowCustomerDetail", true);
            StateShowCustomerSearch = new RegistoryKeyBool(path, "ShowCustomerSearch", false);
            // The generic enum subclass stores the default as T, so Default here unboxes to
            // Y.FormListType and not to int.
            StateShowFormListDisplayType = new RegistoryKeyEnum<Y.FormListType>(path, "FormListDisplayType", Y.FormListType.Contents);
            StateShowFormDetail = new RegistoryKeyBool(path, "ShowFormDetail", true);
            StateFormOrder = new RegistoryKeyEnum<Y.FormOrder>(path, "FormOrder", Y.FormOrder.DateCreated);
            // CustomerOrder and ProductOrder share the enum type Y.AutoCompleteOrder and the
            // default Name, but sit under different value names.
            StateCustomerOrder = new RegistoryKeyEnum<Y.AutoCompleteOrder>(path, "CustomerOrder", Y.AutoCompleteOrder.Name);
            StateProductOrder = new RegistoryKeyEnum<Y.AutoCompleteOrder>(path, "ProductOrder", Y.AutoCompleteOrder.Name);
            StateShowFrameOption = new RegistoryKeyBool(path, "ShowFrameOption", true);
            StateShowGridLine = new RegistoryKeyBool(path, "ShowGridLine", true);
            StateSnapGridLine = new RegistoryKeyBool(path, "SnapGridLine", true);
            // The default is the Personal folder itself, with no subfolder appended, and is
            // captured when the type initializes.
            StateCsvImportDirectory = new RegistoryKeyString(path, "CsvImportDirectory", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // Unlike the Backup and Data folder defaults, this one does not include
            // ElvevioSharedFolder: Personal plus Obtato\Exchange.
            StateExchangePath = new RegistoryKeyString(path, "ExchangePath", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                @"Obtato\Exchange"));
            StateShowAllLayout = new RegistoryKeyBool(path, "ShowAllLayout", false);
            // The three panel-height keys are ints defaulting to 0, one each for the customer,
            // product and form panels.
            StateDetailPanelHeightCustomer = new RegistoryKeyInt(path, "DetailPanelHeightCustomer", 0);
            StateDetailPanelHeightProduct = new RegistoryKeyInt(path, "DetailPanelHeightProduct", 0);
            StateDetailPanelHeightForm = new RegistoryKeyInt(path, "DetailPanelHeightForm", 0);

            // These run after the top-level State keys are set; each uses its own @"State\..."
            // subpath, so the value names they reuse do not collide.
            InitializeFormTemplateColumnRegistry();
            InitializeFavoriteSearchColumnRegistry();
            InitializeProductColumnRegistry();
            InitializeCustomerColumnRegistry();
            InitializeFormHistryRegistry();
            InitializeFormlistColumnRegistry();
            InitializeFormListGroupExpandedRegistry();
        }

        private static void InitializeFormTemplateColumnRegistry()
        {
            // Nested path: this group's values live one level below State.
            string path = @"State\FormTemplateColumn";

            StateFormTemplateColumnShowCustomerName = new RegistoryKeyBool(path, "ShowCustomerName", true);
            StateFormTemplateColumnShowContactPerson = new RegistoryKeyBool(path, "ShowContactPerson", true);
            StateFormTemplateColumnShowFormType = new RegistoryKeyBool(path, "ShowFormType", true);
            StateFormTemplateColumnShowTotal = new RegistoryKeyBool(path, "ShowTotal", true);
            StateFormTemplateColumnShowDateUpdated = new RegistoryKeyBool(path, "ShowDateUpdated", true);
            StateFormTemplateColumnShowDateCreated = new RegistoryKeyBool(path, "ShowDateCreated", true);
        }

        private static void InitializeFavoriteSearchColumnRegistry()
        {
            // Only three columns are tracked for favorite searches, all visible by default.
            string path = @"State\FavoriteSearchColumn";

            StateFavoriteSearchColumnShowSearchCriteria = new RegistoryKeyBool(path, "ShowSearchCriteria", true);
            StateFavoriteSearchColumnShowDateUpdated = new RegistoryKeyBool(path, "ShowDateUpdated", true);
            StateFavoriteSearchColumnShowDateCreated = new RegistoryKeyBool(path, "ShowDateCreated", true);
        }

        private static void InitializeProductColumnRegistry()
        {
            string path = @"State\ProductColumn";

            StateProductColumnShowProductNameKana = new RegistoryKeyBool(path, "ShowProductNameKana", true);
            StateProductColumnShowUnit = new RegistoryKeyBool(path, "ShowUnit", true);
            StateProductColumnShowEachWithTax = new RegistoryKeyBool(path, "ShowEachWithTax", true);
            StateProductColumnShowEachWithoutTax = new RegistoryKeyBool(path, "ShowEachWithoutTax", true);
            StateProductColumnShowTaxClass = new RegistoryKeyBool(path, "ShowTaxClass", true);
            StateProductColumnShowRating = new RegistoryKeyBool(path, "ShowRating", true);
            StateProductColumnShowMemo = new RegistoryKeyBool(path, "ShowMemo", true);
            StateProductColumnShowDateUpdated = new RegistoryKeyBool(path, "ShowDateUpdated", true);
            StateProductColumnShowDateCreated = new RegistoryKeyBool(path, "ShowDateCreated", true);
        }

        private static void InitializeCustomerColumnRegistry()
        {
            // With 14 flags, this is the largest column group; every flag defaults to true.
            string path = @"State\CustomerColumn";

            StateCustomerColumnShowCustomerNameKana = new RegistoryKeyBool(path, "ShowCustomerNameKana", true);
            StateCustomerColumnShowZip = new RegistoryKeyBool(path, "ShowZip", true);
            StateCustomerColumnShowAddress1 = new RegistoryKeyBool(path, "ShowAddress1", true);
            StateCustomerColumnShowAddress2 = new RegistoryKeyBool(path, "ShowAddress2", true);
            StateCustomerColumnShowTel = new RegistoryKeyBool(path, "ShowTel", true);
            StateCustomerColumnShowFax = new RegistoryKeyBool(path, "ShowFax", true);
            StateCustomerColumnShowPosition = new RegistoryKeyBool(path, "ShowPosition", true);
            StateCustomerColumnShowDepartment = new RegistoryKeyBool(path, "ShowDepartment", true);
            StateCustomerColumnShowContactPerson = new RegistoryKeyBool(path, "ShowContactPerson", true);
            StateCustomerColumnShowTitle = new RegistoryKeyBool(path, "ShowTitle", true);
            StateCustomerColumnShowRating = new RegistoryKeyBool(path, "ShowRating", true);
            StateCustomerColumnShowMemo = new RegistoryKeyBool(path, "ShowMemo", true);
            StateCustomerColumnShowDateUpdated = new RegistoryKeyBool(path, "ShowDateUpdated", true);
            StateCustomerColumnShowDateCreated = new RegistoryKeyBool(path, "ShowDateCreated", true);
        }

        /// <summary>
        /// The method name is spelled Histry, but the path it uses is @"State\FormHistory".
        /// </summary>
        private static void InitializeFormHistryRegistry()
        {
            string path = @"State\FormHistory";

            StateFormHistoryShowCustomer = new RegistoryKeyBool(path, "ShowCustomer", true);
            StateFormHistoryShowFormDate = new RegistoryKeyBool(path, "ShowFormDate", true);
            StateFormHistoryShowFormType = new RegistoryKeyBool(path, "ShowFormType", true);
            StateFormHistoryShowFormNo = new RegistoryKeyBool(path, "ShowFormNo", true);
            StateFormHistoryShowTotal = new RegistoryKeyBool(path, "ShowTotal", true);
        }

        /// <summary>
        /// The method name uses lowercase "list", but the path it uses is @"State\FormListColumn".
        /// </summary>
        private static void InitializeFormlistColumnRegistry()
        {
            string path = @"State\FormListColumn";

            StateFormListColumnShowCustomerName = new RegistoryKeyBool(path, "ShowCustomerName", true);
            StateFormListColumnShowContactPerson = new RegistoryKeyBool(path, "ShowContactPerson", true);
            StateFormListColumnShowFormDate = new RegistoryKeyBool(path, "ShowFormDate", true);
            StateFormListColumnShowFormNo = new RegistoryKeyBool(path, "ShowFormNo", true);
            StateFormListColumnShowTotal = new RegistoryKeyBool(path, "ShowTotal", true);
            StateFormListColumnShowFormType = new RegistoryKeyBool(path, "ShowFormType", true);
            StateFormListColumnShowDateUpdated = new RegistoryKeyBool(path, "ShowDateUpdated", true);
            StateFormListColumnShowDateCreated = new RegistoryKeyBool(path, "ShowDateCreated", true);
            StateFormListColumnShowPrinted = new RegistoryKeyBool(path, "ShowPrinted", true);
            StateFormListColumnShowPaid = new RegistoryKeyBool(path, "ShowPaid", true);
            StateFormListColumnShowLayoutName = new RegistoryKeyBool(path, "ShowLayoutName", true);
            StateFormListColumnShowMemo = new RegistoryKeyBool(path, "ShowMemo", true);
        }

        private static void InitializeFormListGroupExpandedRegistry()
        {
            // The value names repeat "GroupExpanded" while the properties add the group name as a
            // prefix, so name and property differ by more than the path.
            string path = @"State\FormListGroupExpanded";

            StateFormListGroupExpandedGroupExpandedChohyo = new RegistoryKeyBool(path, "GroupExpandedChohyo", true);
            StateFormListGroupExpandedGroupExpandedPrice = new RegistoryKeyBool(path, "GroupExpandedPrice", true);
            StateFormListGroupExpandedGroupExpandedNote = new RegistoryKeyBool(path, "GroupExpandedNote", true);
            StateFormListGroupExpandedGroupExpandedMeisai = new RegistoryKeyBool(path, "GroupExpandedMeisai", true);
        }

        /// <summary>
        /// Holds the main window's geometry and state under Window\General.
        /// </summary>
        private static void InitializeWindowRegistry()
        {
            string path = @"Window\General";

            WindowGeneralWindowPosX = new RegistoryKeyInt(path, "WindowPosX", -1);
            WindowGeneralWindowPosY = new RegistoryKeyInt(path, "WindowPosY", -1);
            WindowGeneralWindowHeight = new RegistoryKeyInt(path, "WindowHeight", -1);
            WindowGeneralWindowWidth = new RegistoryKeyInt(path, "WindowWidth", -1);
            // The enum type is System.Windows.WindowState, so Default unboxes to that WPF type.
            WindowGeneralWindowState = new RegistoryKeyEnum<WindowState>(path, "WindowState", WindowState.Maximized);
        }

        private static void InitalizeDataRelationRegistry()
        {
            // Declared const, unlike the other group paths, which are locals; the resulting
            // strings are the same kind of value.
            const string path = @"DataRelation";

            DataRelationObtatoUserId = new RegistoryKeyString(path, "ObtatoUserId", string.Empty);
            // The default array is created once and shared; Default returns this same instance on
            // every read.
            DataRelationDBSPassword = new RegistoryKeyBinary(path, "DBSPassword", new byte[] { });
            // The only server-address key with a non-empty default; the proxy server key right
            // below defaults to empty.
            DataRelationObtatoServer = new RegistoryKeyString(path, "ObtatoServer", "dbs.vendor-service.example");
            // ObtatoProxy and ProxyPortNo are ints defaulting to 0; the proxy host is a separate
            // string key.
            DataRelationObtatoProxy = new RegistoryKeyInt(path, "ObtatoProxy", 0);
            DataRelationObtatoProxyServer = new RegistoryKeyString(path, "ObtatoProxyServer", string.Empty);
            DataRelationProxyPortNo = new RegistoryKeyInt(path, "ProxyPortNo", 0);
        }

        /// <summary>
        /// Sets the data-location keys: Kind as an int, Folder as a path under the user's
        /// documents, and DataSource as a string.
        /// </summary>
        private static void InitializeDataRegistry()
        {
            string path = @"Data";

            DataKind = new RegistoryKeyInt(path, "Kind", 0);
            DataFolder = new RegistoryKeyString(path, "Folder", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                $@"Obtato\{Y.ElvevioEnvironment.ElvevioSharedFolder}"));
            // Uses the literal "" where the other empty defaults use string.Empty; both give the
            // same value.
            DataDataSource = new RegistoryKeyString(path, "DataSource", "");
        }

        /// <summary>
        /// Private, so new keys can only be created inside this class. The arguments are stored
        /// unchecked, so a null path is accepted and simply makes HasPath false.
        /// </summary>
        private RegistoryKey(string path, string name)
        {
            this.Name = name;
            this.Path = path;
        }

        /// <summary>
        /// Typed as object so keys of different value types fit in one base type. Value-type
        /// defaults come back boxed, and callers must cast to the exact type the subclass holds.
        /// </summary>
        public abstract object Default { get; }

        /// <summary>
        /// Holds a string default; the Setting, State and Data folder keys pass computed paths
        /// here.
        /// </summary>
        private class RegistoryKeyString : RegistoryKey
        {
            /// <summary>
            /// Stores the default as given; no trimming or null check is applied.
            /// </summary>
            public RegistoryKeyString(string path, string name, string def) : base(path, name) { this._default = def; }

            public override object Default
            {
                get { return this._default; }
            }

            private String _default;
        }

        /// <summary>
        /// Each read of Default boxes the stored int again, so two reads are equal in value but are
        /// not the same object.
        /// </summary>
        private class RegistoryKeyInt : RegistoryKey
        {
            public RegistoryKeyInt(string path, string name, int def) : base(path, name) { this._default = def; }

            public override object Default
            {
                get { return this._default; }
            }

            private int _default;
        }

        /// <summary>
        /// Like the int key, the bool default is boxed on every read of Default.
        /// </summary>
        private class RegistoryKeyBool : RegistoryKey
        {
            public RegistoryKeyBool(string path, string name, bool def) : base(path, name) { this._default = def; }

            public override object Default
            {
                get { return this._default; }
            }

            private bool _default;
        }

        /// <summary>
        /// Generic over the stored default's type; T is not constrained to enums, so this class
        /// would accept any type.
        /// </summary>
        private class RegistoryKeyEnum<T> : RegistoryKey
        {
            public RegistoryKeyEnum(string path, string name, T def) : base(path, name) { this._default = def; }

            public override object Default
            {
                // Returns the default boxed as T. For enum T, casting to the underlying integer
                // type needs an explicit unbox to T first.
                get { return this._default; }
            }

            private T _default;
        }

        /// <summary>
        /// Returns its array by reference, so a caller that changes the array's contents also
        /// changes what every later read of Default sees.
        /// </summary>
        private class RegistoryKeyBinary : RegistoryKey
        {
            public RegistoryKeyBinary(string path, string name, byte[] def) : base(path, name) { this._default = def; }

            public override object Default
            {
                get { return this._default; }
            }

            private byte[] _default;
        }
    }
}
