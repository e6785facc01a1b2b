// Stand-in for the host communication library's resources: the message-center boot parameters
// (compared against upper-cased arguments) and the name of the shared memory holding the user ID.
namespace Obtato.CommonApp.CCProxy.Communication.Properties
{
    public static class Resources
    {
        public static string BootParam_DataOpen { get { return "--DATAOPEN"; } }
        public static string BootParam_DataOpen_OLRenkei { get { return "--DATAOPEN --OLRENKEI"; } }
        public static string BootParam_DataOpen_Local { get { return "--DATAOPEN --LOCAL"; } }
        public static string BootParam_Product_Root { get { return "--PRODUCT-"; } }
        public static string BoorParam_SupportService { get { return "--SUPPORTSERVICE"; } }
        public static string BootParam_Logon { get { return "--LOGON"; } }
        public static string BoorParam_Service { get { return "--SERVICE"; } }
        public static string BootParam_Silent { get { return "--SILENT"; } }
        public static string MMFNameUserID { get { return "Obtato.CommonApp.UserID"; } }
    }
}
