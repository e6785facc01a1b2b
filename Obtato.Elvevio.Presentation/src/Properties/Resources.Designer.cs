namespace Obtato.Elvevio.Presentation.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obtato.Elvevio.Presentation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   この厳密に型付けされたリソース クラスを使用して、すべてのリソース検索の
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
        
        public static string ACL_FullControl {
            get {
                return ResourceManager.GetString("ACL_FullControl", resourceCulture);
            }
        }
        
        public static string ACL_Modify {
            get {
                return ResourceManager.GetString("ACL_Modify", resourceCulture);
            }
        }
        
        public static string AdditionalMessage_CreateNew {
            get {
                return ResourceManager.GetString("AdditionalMessage_CreateNew", resourceCulture);
            }
        }
        
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        public static string AppMutexName {
            get {
                return ResourceManager.GetString("AppMutexName", resourceCulture);
            }
        }
        
        public static string Caption_Backup {
            get {
                return ResourceManager.GetString("Caption_Backup", resourceCulture);
            }
        }
        
        public static string CommandParam_Deauth {
            get {
                return ResourceManager.GetString("CommandParam_Deauth", resourceCulture);
            }
        }
        
        public static string Crypt_EscapeFolder {
            get {
                return ResourceManager.GetString("Crypt_EscapeFolder", resourceCulture);
            }
        }
        
        public static string Crypt_TemporaryFolder {
            get {
                return ResourceManager.GetString("Crypt_TemporaryFolder", resourceCulture);
            }
        }
        
        public static string DataManageMent_EscapeFolder {
            get {
                return ResourceManager.GetString("DataManageMent_EscapeFolder", resourceCulture);
            }
        }
        
        public static string DataManageMent_TemporaryFolder {
            get {
                return ResourceManager.GetString("DataManageMent_TemporaryFolder", resourceCulture);
            }
        }
        
        public static string EnterpriseDataExtension {
            get {
                return ResourceManager.GetString("EnterpriseDataExtension", resourceCulture);
            }
        }
        
        public static string ErrorIconName {
            get {
                return ResourceManager.GetString("ErrorIconName", resourceCulture);
            }
        }
        
        public static string Exception_EnterpriseName_Set_Failure {
            get {
                return ResourceManager.GetString("Exception_EnterpriseName_Set_Failure", resourceCulture);
            }
        }
        
        public static string FileDialogCaption_Close {
            get {
                return ResourceManager.GetString("FileDialogCaption_Close", resourceCulture);
            }
        }
        
        public static string FileDialogCaption_Open {
            get {
                return ResourceManager.GetString("FileDialogCaption_Open", resourceCulture);
            }
        }
        
        public static string FileDialogFilter_YHL {
            get {
                return ResourceManager.GetString("FileDialogFilter_YHL", resourceCulture);
            }
        }
        
        public static string Folder_Customer {
            get {
                return ResourceManager.GetString("Folder_Customer", resourceCulture);
            }
        }
        
        public static string Folder_Data {
            get {
                return ResourceManager.GetString("Folder_Data", resourceCulture);
            }
        }
        
        public static string Folder_DateCreated {
            get {
                return ResourceManager.GetString("Folder_DateCreated", resourceCulture);
            }
        }
        
        public static string Folder_DateUpdated {
            get {
                return ResourceManager.GetString("Folder_DateUpdated", resourceCulture);
            }
        }
        
        public static string Folder_DefaultName {
            get {
                return ResourceManager.GetString("Folder_DefaultName", resourceCulture);
            }
        }
        
        public static string Folder_Delivery {
            get {
                return ResourceManager.GetString("Folder_Delivery", resourceCulture);
            }
        }
        
        public static string Folder_Detailed {
            get {
                return ResourceManager.GetString("Folder_Detailed", resourceCulture);
            }
        }
        
        public static string Folder_Form {
            get {
                return ResourceManager.GetString("Folder_Form", resourceCulture);
            }
        }
        
        public static string Folder_FormDate {
            get {
                return ResourceManager.GetString("Folder_FormDate", resourceCulture);
            }
        }
        
        public static string Folder_FormNo {
            get {
                return ResourceManager.GetString("Folder_FormNo", resourceCulture);
            }
        }
        
        public static string Folder_FormTemplate {
            get {
                return ResourceManager.GetString("Folder_FormTemplate", resourceCulture);
            }
        }
        
        public static string Folder_Index {
            get {
                return ResourceManager.GetString("Folder_Index", resourceCulture);
            }
        }
        
        public static string Folder_Invoice {
            get {
                return ResourceManager.GetString("Folder_Invoice", resourceCulture);
            }
        }
        
        public static string Folder_LayoutName {
            get {
                return ResourceManager.GetString("Folder_LayoutName", resourceCulture);
            }
        }
        
        public static string Folder_Length50 {
            get {
                return ResourceManager.GetString("Folder_Length50", resourceCulture);
            }
        }
        
        public static string Folder_Memo {
            get {
                return ResourceManager.GetString("Folder_Memo", resourceCulture);
            }
        }
        
        public static string Folder_Paid {
            get {
                return ResourceManager.GetString("Folder_Paid", resourceCulture);
            }
        }
        
        public static string Folder_Printed {
            get {
                return ResourceManager.GetString("Folder_Printed", resourceCulture);
            }
        }
        
        public static string Folder_Product {
            get {
                return ResourceManager.GetString("Folder_Product", resourceCulture);
            }
        }
        
        public static string Folder_Quote {
            get {
                return ResourceManager.GetString("Folder_Quote", resourceCulture);
            }
        }
        
        public static string Folder_Receipt {
            get {
                return ResourceManager.GetString("Folder_Receipt", resourceCulture);
            }
        }
        
        public static string Folder_RecoveryTemp {
            get {
                return ResourceManager.GetString("Folder_RecoveryTemp", resourceCulture);
            }
        }
        
        public static string Func_Backup {
            get {
                return ResourceManager.GetString("Func_Backup", resourceCulture);
            }
        }
        
        public static string Func_CreateEnterpriseData {
            get {
                return ResourceManager.GetString("Func_CreateEnterpriseData", resourceCulture);
            }
        }
        
        public static string Func_DeleteEnterpriseData {
            get {
                return ResourceManager.GetString("Func_DeleteEnterpriseData", resourceCulture);
            }
        }
        
        public static string Func_RecoverEnterpriseData {
            get {
                return ResourceManager.GetString("Func_RecoverEnterpriseData", resourceCulture);
            }
        }
        
        public static string Func_SelectEnertpriseData {
            get {
                return ResourceManager.GetString("Func_SelectEnertpriseData", resourceCulture);
            }
        }
        
        public static string Func_SetEnterpriseName {
            get {
                return ResourceManager.GetString("Func_SetEnterpriseName", resourceCulture);
            }
        }
        
        public static string HanbaiExportFormsFileName {
            get {
                return ResourceManager.GetString("HanbaiExportFormsFileName", resourceCulture);
            }
        }
        
        public static string HanbaiExportLayoutExt {
            get {
                return ResourceManager.GetString("HanbaiExportLayoutExt", resourceCulture);
            }
        }
        
        public static string HanbaiExportTempFolderName {
            get {
                return ResourceManager.GetString("HanbaiExportTempFolderName", resourceCulture);
            }
        }
        
        public static string HanbaiImportTempFolderName {
            get {
                return ResourceManager.GetString("HanbaiImportTempFolderName", resourceCulture);
            }
        }
        
        public static string HanbaiLayouterTempFolder {
            get {
                return ResourceManager.GetString("HanbaiLayouterTempFolder", resourceCulture);
            }
        }
        
        public static string InvalidName_CurrentDirectory {
            get {
                return ResourceManager.GetString("InvalidName_CurrentDirectory", resourceCulture);
            }
        }
        
        public static string InvalidName_ParentDirectory {
            get {
                return ResourceManager.GetString("InvalidName_ParentDirectory", resourceCulture);
            }
        }
        
        public static string Item_BackupFolder {
            get {
                return ResourceManager.GetString("Item_BackupFolder", resourceCulture);
            }
        }
        
        public static string Item_Customer {
            get {
                return ResourceManager.GetString("Item_Customer", resourceCulture);
            }
        }
        
        public static string ITEM_ENTERPRISE_NAME {
            get {
                return ResourceManager.GetString("ITEM_ENTERPRISE_NAME", resourceCulture);
            }
        }
        
        public static string Item_EnterpriseData {
            get {
                return ResourceManager.GetString("Item_EnterpriseData", resourceCulture);
            }
        }
        
        public static string Item_Product {
            get {
                return ResourceManager.GetString("Item_Product", resourceCulture);
            }
        }
        
        public static string Item_Setting {
            get {
                return ResourceManager.GetString("Item_Setting", resourceCulture);
            }
        }
        
        public static string Item_WorkDirectory {
            get {
                return ResourceManager.GetString("Item_WorkDirectory", resourceCulture);
            }
        }
        
        public static string JumpList_NullArgIdentifier {
            get {
                return ResourceManager.GetString("JumpList_NullArgIdentifier", resourceCulture);
            }
        }
        
        public static string LayoutExport_Title {
            get {
                return ResourceManager.GetString("LayoutExport_Title", resourceCulture);
            }
        }
        
        public static string LayoutImport_FileSelect_Title {
            get {
                return ResourceManager.GetString("LayoutImport_FileSelect_Title", resourceCulture);
            }
        }
        
        public static string LayoutImport_ListName_New {
            get {
                return ResourceManager.GetString("LayoutImport_ListName_New", resourceCulture);
            }
        }
        
        public static string LayoutImportExport_Filter {
            get {
                return ResourceManager.GetString("LayoutImportExport_Filter", resourceCulture);
            }
        }
        
        public static string Log_AppInitError {
            get {
                return ResourceManager.GetString("Log_AppInitError", resourceCulture);
            }
        }
        
        public static string Log_CleanupWorkDirFailure {
            get {
                return ResourceManager.GetString("Log_CleanupWorkDirFailure", resourceCulture);
            }
        }
        
        public static string Log_CopyEnertpriseData {
            get {
                return ResourceManager.GetString("Log_CopyEnertpriseData", resourceCulture);
            }
        }
        
        public static string Log_CreateEnterpriseData {
            get {
                return ResourceManager.GetString("Log_CreateEnterpriseData", resourceCulture);
            }
        }
        
        public static string Log_DataRegInitializeFailure {
            get {
                return ResourceManager.GetString("Log_DataRegInitializeFailure", resourceCulture);
            }
        }
        
        public static string Log_DBSBootError {
            get {
                return ResourceManager.GetString("Log_DBSBootError", resourceCulture);
            }
        }
        
        public static string Log_DBSInfoError {
            get {
                return ResourceManager.GetString("Log_DBSInfoError", resourceCulture);
            }
        }
        
        public static string Log_DBSRunning {
            get {
                return ResourceManager.GetString("Log_DBSRunning", resourceCulture);
            }
        }
        
        public static string Log_DeleteEnterpriseData {
            get {
                return ResourceManager.GetString("Log_DeleteEnterpriseData", resourceCulture);
            }
        }
        
        public static string Log_EnterpriseDataInitalizeFailure {
            get {
                return ResourceManager.GetString("Log_EnterpriseDataInitalizeFailure", resourceCulture);
            }
        }
        
        public static string Log_FileCopyError {
            get {
                return ResourceManager.GetString("Log_FileCopyError", resourceCulture);
            }
        }
        
        public static string Log_FileDeleteError {
            get {
                return ResourceManager.GetString("Log_FileDeleteError", resourceCulture);
            }
        }
        
        public static string Log_FileReadError {
            get {
                return ResourceManager.GetString("Log_FileReadError", resourceCulture);
            }
        }
        
        public static string Log_FileWriteError {
            get {
                return ResourceManager.GetString("Log_FileWriteError", resourceCulture);
            }
        }
        
        public static string Log_LaunchSupportFailure {
            get {
                return ResourceManager.GetString("Log_LaunchSupportFailure", resourceCulture);
            }
        }
        
        public static string Log_LaunchVersionInfoFailure {
            get {
                return ResourceManager.GetString("Log_LaunchVersionInfoFailure", resourceCulture);
            }
        }
        
        public static string Log_OnlineUpdateExecFailire {
            get {
                return ResourceManager.GetString("Log_OnlineUpdateExecFailire", resourceCulture);
            }
        }
        
        public static string Log_RecoverEnterpriseName {
            get {
                return ResourceManager.GetString("Log_RecoverEnterpriseName", resourceCulture);
            }
        }
        
        public static string Log_ReferEnterpriseData {
            get {
                return ResourceManager.GetString("Log_ReferEnterpriseData", resourceCulture);
            }
        }
        
        public static string Log_RegReadError {
            get {
                return ResourceManager.GetString("Log_RegReadError", resourceCulture);
            }
        }
        
        public static string Log_RegWriteError {
            get {
                return ResourceManager.GetString("Log_RegWriteError", resourceCulture);
            }
        }
        
        public static string Log_SelectEnterpriseName {
            get {
                return ResourceManager.GetString("Log_SelectEnterpriseName", resourceCulture);
            }
        }
        
        public static string Log_SetEnterpriseName {
            get {
                return ResourceManager.GetString("Log_SetEnterpriseName", resourceCulture);
            }
        }
        
        public static string Log_ShowCreateEnterpriseDataPopup {
            get {
                return ResourceManager.GetString("Log_ShowCreateEnterpriseDataPopup", resourceCulture);
            }
        }
        
        public static string Log_ShowCutomerInfoFailure {
            get {
                return ResourceManager.GetString("Log_ShowCutomerInfoFailure", resourceCulture);
            }
        }
        
        public static string Log_ShowGuideMovie {
            get {
                return ResourceManager.GetString("Log_ShowGuideMovie", resourceCulture);
            }
        }
        
        public static string Log_ShowNetworkFaiure {
            get {
                return ResourceManager.GetString("Log_ShowNetworkFaiure", resourceCulture);
            }
        }
        
        public static string Log_ShowRecoverEnterpriseDataPopup {
            get {
                return ResourceManager.GetString("Log_ShowRecoverEnterpriseDataPopup", resourceCulture);
            }
        }
        
        public static string Log_ShowSelectEnterpriseDataPopup {
            get {
                return ResourceManager.GetString("Log_ShowSelectEnterpriseDataPopup", resourceCulture);
            }
        }
        
        public static string Log_UpdateJumpListFailure {
            get {
                return ResourceManager.GetString("Log_UpdateJumpListFailure", resourceCulture);
            }
        }
        
        public static string Log_VerifyACLFailure {
            get {
                return ResourceManager.GetString("Log_VerifyACLFailure", resourceCulture);
            }
        }
        
        public static string Log_VerifyACLInternalError {
            get {
                return ResourceManager.GetString("Log_VerifyACLInternalError", resourceCulture);
            }
        }
        
        public static string Log_VerifyACLTargetNotFound {
            get {
                return ResourceManager.GetString("Log_VerifyACLTargetNotFound", resourceCulture);
            }
        }
        
        public static string Log_VerifyBackupACLFailure {
            get {
                return ResourceManager.GetString("Log_VerifyBackupACLFailure", resourceCulture);
            }
        }
        
        public static string Message_CurrentDataNotSet {
            get {
                return ResourceManager.GetString("Message_CurrentDataNotSet", resourceCulture);
            }
        }
        
        public static string Message_EnterpriseNameNotSet {
            get {
                return ResourceManager.GetString("Message_EnterpriseNameNotSet", resourceCulture);
            }
        }
        
        public static string Message_RequireEnterpriseName {
            get {
                return ResourceManager.GetString("Message_RequireEnterpriseName", resourceCulture);
            }
        }
        
        public static string Message_RequireEnterpriseNameCreateNew {
            get {
                return ResourceManager.GetString("Message_RequireEnterpriseNameCreateNew", resourceCulture);
            }
        }
        
        public static string Message_RequireEnterpriseNameCurrent {
            get {
                return ResourceManager.GetString("Message_RequireEnterpriseNameCurrent", resourceCulture);
            }
        }
        
        public static string Message_WorkDirectoryNotSet {
            get {
                return ResourceManager.GetString("Message_WorkDirectoryNotSet", resourceCulture);
            }
        }
        
        public static string Message001_M001 {
            get {
                return ResourceManager.GetString("Message001_M001", resourceCulture);
            }
        }
        
        public static string Message001_M901 {
            get {
                return ResourceManager.GetString("Message001_M901", resourceCulture);
            }
        }
        
        public static string Message001_M902 {
            get {
                return ResourceManager.GetString("Message001_M902", resourceCulture);
            }
        }
        
        public static string Message001_M903 {
            get {
                return ResourceManager.GetString("Message001_M903", resourceCulture);
            }
        }
        
        public static string Message001_M904 {
            get {
                return ResourceManager.GetString("Message001_M904", resourceCulture);
            }
        }
        
        public static string Message001_M905 {
            get {
                return ResourceManager.GetString("Message001_M905", resourceCulture);
            }
        }
        
        public static string Message001_M906 {
            get {
                return ResourceManager.GetString("Message001_M906", resourceCulture);
            }
        }
        
        public static string Message001_M907 {
            get {
                return ResourceManager.GetString("Message001_M907", resourceCulture);
            }
        }
        
        public static string Message001_M908 {
            get {
                return ResourceManager.GetString("Message001_M908", resourceCulture);
            }
        }
        
        public static string Message001_M912 {
            get {
                return ResourceManager.GetString("Message001_M912", resourceCulture);
            }
        }
        
        public static string Message001_M913 {
            get {
                return ResourceManager.GetString("Message001_M913", resourceCulture);
            }
        }
        
        public static string Message001_M914 {
            get {
                return ResourceManager.GetString("Message001_M914", resourceCulture);
            }
        }
        
        public static string Message001_M915 {
            get {
                return ResourceManager.GetString("Message001_M915", resourceCulture);
            }
        }
        
        public static string Message001_M916 {
            get {
                return ResourceManager.GetString("Message001_M916", resourceCulture);
            }
        }
        
        public static string Message001_M917 {
            get {
                return ResourceManager.GetString("Message001_M917", resourceCulture);
            }
        }
        
        public static string Message003_M002 {
            get {
                return ResourceManager.GetString("Message003_M002", resourceCulture);
            }
        }
        
        public static string Message003_M003 {
            get {
                return ResourceManager.GetString("Message003_M003", resourceCulture);
            }
        }
        
        public static string Message003_M004 {
            get {
                return ResourceManager.GetString("Message003_M004", resourceCulture);
            }
        }
        
        public static string Message003_M005 {
            get {
                return ResourceManager.GetString("Message003_M005", resourceCulture);
            }
        }
        
        public static string Message003_M006 {
            get {
                return ResourceManager.GetString("Message003_M006", resourceCulture);
            }
        }
        
        public static string Message003_M007 {
            get {
                return ResourceManager.GetString("Message003_M007", resourceCulture);
            }
        }
        
        public static string Message003_M901 {
            get {
                return ResourceManager.GetString("Message003_M901", resourceCulture);
            }
        }
        
        public static string Message003_M902 {
            get {
                return ResourceManager.GetString("Message003_M902", resourceCulture);
            }
        }
        
        public static string Message004_M001 {
            get {
                return ResourceManager.GetString("Message004_M001", resourceCulture);
            }
        }
        
        public static string Message004_M002 {
            get {
                return ResourceManager.GetString("Message004_M002", resourceCulture);
            }
        }
        
        public static string Message004_M005 {
            get {
                return ResourceManager.GetString("Message004_M005", resourceCulture);
            }
        }
        
        public static string Message004_M006 {
            get {
                return ResourceManager.GetString("Message004_M006", resourceCulture);
            }
        }
        
        public static string Message004_M007 {
            get {
                return ResourceManager.GetString("Message004_M007", resourceCulture);
            }
        }
        
        public static string Message004_M011 {
            get {
                return ResourceManager.GetString("Message004_M011", resourceCulture);
            }
        }
        
        public static string Message004_M012 {
            get {
                return ResourceManager.GetString("Message004_M012", resourceCulture);
            }
        }
        
        public static string Message004_M013 {
            get {
                return ResourceManager.GetString("Message004_M013", resourceCulture);
            }
        }
        
        public static string Message004_M015 {
            get {
                return ResourceManager.GetString("Message004_M015", resourceCulture);
            }
        }
        
        public static string Message004_M016 {
            get {
                return ResourceManager.GetString("Message004_M016", resourceCulture);
            }
        }
        
        public static string Message004_M017 {
            get {
                return ResourceManager.GetString("Message004_M017", resourceCulture);
            }
        }
        
        public static string Message004_M018 {
            get {
                return ResourceManager.GetString("Message004_M018", resourceCulture);
            }
        }
        
        public static string Message004_M019 {
            get {
                return ResourceManager.GetString("Message004_M019", resourceCulture);
            }
        }
        
        public static string Message004_M020 {
            get {
                return ResourceManager.GetString("Message004_M020", resourceCulture);
            }
        }
        
        public static string Message004_M021 {
            get {
                return ResourceManager.GetString("Message004_M021", resourceCulture);
            }
        }
        
        public static string Message004_M022 {
            get {
                return ResourceManager.GetString("Message004_M022", resourceCulture);
            }
        }
        
        public static string Message004_M024 {
            get {
                return ResourceManager.GetString("Message004_M024", resourceCulture);
            }
        }
        
        public static string Message004_M025 {
            get {
                return ResourceManager.GetString("Message004_M025", resourceCulture);
            }
        }
        
        public static string Message004_M026 {
            get {
                return ResourceManager.GetString("Message004_M026", resourceCulture);
            }
        }
        
        public static string Message004_M027 {
            get {
                return ResourceManager.GetString("Message004_M027", resourceCulture);
            }
        }
        
        public static string Message004_M028 {
            get {
                return ResourceManager.GetString("Message004_M028", resourceCulture);
            }
        }
        
        public static string Message004_M029 {
            get {
                return ResourceManager.GetString("Message004_M029", resourceCulture);
            }
        }
        
        public static string Message004_M030 {
            get {
                return ResourceManager.GetString("Message004_M030", resourceCulture);
            }
        }
        
        public static string Message004_M031 {
            get {
                return ResourceManager.GetString("Message004_M031", resourceCulture);
            }
        }
        
        public static string Message004_M032 {
            get {
                return ResourceManager.GetString("Message004_M032", resourceCulture);
            }
        }
        
        public static string Message007_M901 {
            get {
                return ResourceManager.GetString("Message007_M901", resourceCulture);
            }
        }
        
        public static string Message007_M902 {
            get {
                return ResourceManager.GetString("Message007_M902", resourceCulture);
            }
        }
        
        public static string Message007_M903 {
            get {
                return ResourceManager.GetString("Message007_M903", resourceCulture);
            }
        }
        
        public static string Message007_M904 {
            get {
                return ResourceManager.GetString("Message007_M904", resourceCulture);
            }
        }
        
        public static string Message008_M901 {
            get {
                return ResourceManager.GetString("Message008_M901", resourceCulture);
            }
        }
        
        public static string Message008_M902 {
            get {
                return ResourceManager.GetString("Message008_M902", resourceCulture);
            }
        }
        
        public static string Message008_M903 {
            get {
                return ResourceManager.GetString("Message008_M903", resourceCulture);
            }
        }
        
        public static string Message008_M904 {
            get {
                return ResourceManager.GetString("Message008_M904", resourceCulture);
            }
        }
        
        public static string Message008_M905 {
            get {
                return ResourceManager.GetString("Message008_M905", resourceCulture);
            }
        }
        
        public static string Message008_M906 {
            get {
                return ResourceManager.GetString("Message008_M906", resourceCulture);
            }
        }
        
        public static string Message008_M907 {
            get {
                return ResourceManager.GetString("Message008_M907", resourceCulture);
            }
        }
        
        public static string Message008_M908 {
            get {
                return ResourceManager.GetString("Message008_M908", resourceCulture);
            }
        }
        
        public static string Message008_M909 {
            get {
                return ResourceManager.GetString("Message008_M909", resourceCulture);
            }
        }
        
        public static string Message008_M910 {
            get {
                return ResourceManager.GetString("Message008_M910", resourceCulture);
            }
        }
        
        public static string Message008_M911 {
            get {
                return ResourceManager.GetString("Message008_M911", resourceCulture);
            }
        }
        
        public static string Message008_M912 {
            get {
                return ResourceManager.GetString("Message008_M912", resourceCulture);
            }
        }
        
        public static string Message008_M913 {
            get {
                return ResourceManager.GetString("Message008_M913", resourceCulture);
            }
        }
        
        public static string Message008_M914 {
            get {
                return ResourceManager.GetString("Message008_M914", resourceCulture);
            }
        }
        
        public static string Message008_M915 {
            get {
                return ResourceManager.GetString("Message008_M915", resourceCulture);
            }
        }
        
        public static string Message008_M916 {
            get {
                return ResourceManager.GetString("Message008_M916", resourceCulture);
            }
        }
        
        public static string Message008_M917 {
            get {
                return ResourceManager.GetString("Message008_M917", resourceCulture);
            }
        }
        
        public static string Message008_M918 {
            get {
                return ResourceManager.GetString("Message008_M918", resourceCulture);
            }
        }
        
        public static string Message010_M901 {
            get {
                return ResourceManager.GetString("Message010_M901", resourceCulture);
            }
        }
        
        public static string Message010_M902 {
            get {
                return ResourceManager.GetString("Message010_M902", resourceCulture);
            }
        }
        
        public static string Message010_M903 {
            get {
                return ResourceManager.GetString("Message010_M903", resourceCulture);
            }
        }
        
        public static string Message010_M904 {
            get {
                return ResourceManager.GetString("Message010_M904", resourceCulture);
            }
        }
        
        public static string Message010_M905 {
            get {
                return ResourceManager.GetString("Message010_M905", resourceCulture);
            }
        }
        
        public static string Message011_M001 {
            get {
                return ResourceManager.GetString("Message011_M001", resourceCulture);
            }
        }
        
        public static string Message011_M002 {
            get {
                return ResourceManager.GetString("Message011_M002", resourceCulture);
            }
        }
        
        public static string Message011_M003 {
            get {
                return ResourceManager.GetString("Message011_M003", resourceCulture);
            }
        }
        
        public static string Message011_M004 {
            get {
                return ResourceManager.GetString("Message011_M004", resourceCulture);
            }
        }
        
        public static string MessageM001 {
            get {
                return ResourceManager.GetString("MessageM001", resourceCulture);
            }
        }
        
        public static string MessageM002 {
            get {
                return ResourceManager.GetString("MessageM002", resourceCulture);
            }
        }
        
        public static string MessageM003 {
            get {
                return ResourceManager.GetString("MessageM003", resourceCulture);
            }
        }
        
        public static string MessageM004 {
            get {
                return ResourceManager.GetString("MessageM004", resourceCulture);
            }
        }
        
        public static string MessageM005 {
            get {
                return ResourceManager.GetString("MessageM005", resourceCulture);
            }
        }
        
        public static string MessageM006 {
            get {
                return ResourceManager.GetString("MessageM006", resourceCulture);
            }
        }
        
        public static string MessageM007 {
            get {
                return ResourceManager.GetString("MessageM007", resourceCulture);
            }
        }
        
        public static string MessageM008 {
            get {
                return ResourceManager.GetString("MessageM008", resourceCulture);
            }
        }
        
        public static string MessageM009 {
            get {
                return ResourceManager.GetString("MessageM009", resourceCulture);
            }
        }
        
        public static string MessageM010 {
            get {
                return ResourceManager.GetString("MessageM010", resourceCulture);
            }
        }
        
        public static string MessageM011 {
            get {
                return ResourceManager.GetString("MessageM011", resourceCulture);
            }
        }
        
        public static string MessageM015 {
            get {
                return ResourceManager.GetString("MessageM015", resourceCulture);
            }
        }
        
        public static string MessageM016 {
            get {
                return ResourceManager.GetString("MessageM016", resourceCulture);
            }
        }
        
        public static string MessageM017 {
            get {
                return ResourceManager.GetString("MessageM017", resourceCulture);
            }
        }
        
        public static string MessageM018 {
            get {
                return ResourceManager.GetString("MessageM018", resourceCulture);
            }
        }
        
        public static string MessageM019_1 {
            get {
                return ResourceManager.GetString("MessageM019_1", resourceCulture);
            }
        }
        
        public static string MessageM019_2 {
            get {
                return ResourceManager.GetString("MessageM019_2", resourceCulture);
            }
        }
        
        public static string MessageM020 {
            get {
                return ResourceManager.GetString("MessageM020", resourceCulture);
            }
        }
        
        public static string OldHanbaiLayouterName {
            get {
                return ResourceManager.GetString("OldHanbaiLayouterName", resourceCulture);
            }
        }
        
        public static string ReserveForEnterpriseName {
            get {
                return ResourceManager.GetString("ReserveForEnterpriseName", resourceCulture);
            }
        }
        
        public static string SerialPrintDisplayText {
            get {
                return ResourceManager.GetString("SerialPrintDisplayText", resourceCulture);
            }
        }
        
        public static string TEMP_ENTERPRISE_NAME {
            get {
                return ResourceManager.GetString("TEMP_ENTERPRISE_NAME", resourceCulture);
            }
        }
        
        public static string URL_AccountOfficeSearch {
            get {
                return ResourceManager.GetString("URL_AccountOfficeSearch", resourceCulture);
            }
        }
        
        public static string URL_ApplyDBS {
            get {
                return ResourceManager.GetString("URL_ApplyDBS", resourceCulture);
            }
        }
        
        public static string URL_ApplySupport {
            get {
                return ResourceManager.GetString("URL_ApplySupport", resourceCulture);
            }
        }
        
        public static string URL_FAQ {
            get {
                return ResourceManager.GetString("URL_FAQ", resourceCulture);
            }
        }
        
        public static string URL_Furikomi {
            get {
                return ResourceManager.GetString("URL_Furikomi", resourceCulture);
            }
        }
        
        public static string URL_LawDocuments {
            get {
                return ResourceManager.GetString("URL_LawDocuments", resourceCulture);
            }
        }
        
        public static string URL_MyPage {
            get {
                return ResourceManager.GetString("URL_MyPage", resourceCulture);
            }
        }
        
        public static string URL_ParchaseSupply {
            get {
                return ResourceManager.GetString("URL_ParchaseSupply", resourceCulture);
            }
        }
        
        public static string URL_RegistUser {
            get {
                return ResourceManager.GetString("URL_RegistUser", resourceCulture);
            }
        }
        
        public static string URL_SupportAndService {
            get {
                return ResourceManager.GetString("URL_SupportAndService", resourceCulture);
            }
        }
        
        public static string URL_VerifyCustNo {
            get {
                return ResourceManager.GetString("URL_VerifyCustNo", resourceCulture);
            }
        }
        
        public static string URL_WelfareFacilities {
            get {
                return ResourceManager.GetString("URL_WelfareFacilities", resourceCulture);
            }
        }
    }
}
