/*
 * A static facade that forwards every path, product string and platform flag to one
 * IEnvironmentImpl resolved from a Unity container. Initialize must run before any property is
 * read: until then the shared instance is null and each getter throws NullReferenceException.
 * Nothing is cached here, so each read returns whatever the implementation computes at that
 * moment.
 */
using Unity;
using Obtato.Seikyu.Model.Properties;



namespace Obtato.Seikyu.Model
{
    public static class ElvevioEnvironment
    {
        /// <summary>
        /// Single shared implementation behind all properties; it is replaced whenever Initialize
        /// is called again.
        /// </summary>
        private static IEnvironmentImpl _instance;

        /// <summary>
        /// Resolves the implementation first, then the loader, and injects the loader by property
        /// assignment; the shown EnvironmentImpl builds most of its folder paths from Loader, which
        /// this assignment supplies.
        /// </summary>
        public static void Initialize(IUnityContainer container)
        {
            _instance = container.Resolve<IEnvironmentImpl>();
            _instance.Loader = container.Resolve<IEnvironmentLoader>();
        }

        // ========================================================

        public static string CurrentRootPath { get { return _instance.CurrentRootPath; } }

        /// <summary>
        /// A work directory under the user's documents folder; in the shown implementation it does
        /// not depend on the loader, unlike the folders below.
        /// </summary>
        public static string SeikyuWorkDirectory { get { return _instance.SeikyuWorkDirectory; } }

        /// <summary>
        /// Data through Setting are folders under CurrentRootPath, so they all move together when
        /// the loader's root changes.
        /// </summary>
        public static string Data { get { return _instance.Data; } }

        public static string Index { get { return _instance.Index; } }

        public static string History { get { return _instance.History; } }

        public static string List { get { return _instance.List; } }

        public static string FormTemplate { get { return _instance.FormTemplate; } }

        public static string LayoutTemplate { get { return _instance.LayoutTemplate; } }

        public static string Favorite { get { return _instance.Favorite; } }

        public static string Image { get { return _instance.Image; } }

        public static string Setting { get { return _instance.Setting; } }

        // ========================================================

        public static string Product { get { return _instance.Product; } }

        public static string ProductPathForDBS { get { return _instance.ProductPathForDBS; } }

        /// <summary>
        /// Product and version strings come from resources and need no loader.
        /// </summary>
        public static string Version { get { return _instance.Version; } }

        /// <summary>
        /// Registry-oriented version text built from a format resource and the major version.
        /// </summary>
        public static string VersionForReg { get { return _instance.VersionForReg; } }

        // ========================================================

        public static string ProductName { get { return _instance.ProductName; } }

        // ========================================================

        public static string InfoXmlPath { get { return _instance.InfoXmlPath; } }

        /// <summary>
        /// Info and FAQ paths come in parallel pairs per state: normal, empty, updating, and the
        /// auth, connect and invalid errors.
        /// </summary>
        public static string FaqXmlPath { get { return _instance.FaqXmlPath; } }

        public static string EmptyInfoXmlPath { get { return _instance.EmptyInfoXmlPath; } }

        public static string EmptyFaqXmlPath { get { return _instance.EmptyFaqXmlPath; } }

        public static string UpdatingInfoXmlPath { get { return _instance.UpdatingInfoXmlPath; } }

        public static string UpdatingFaqXmlPath { get { return _instance.UpdatingFaqXmlPath; } }

        public static string ErrorAuthInfoXmlPath { get { return _instance.ErrorAuthInfoXmlPath; } }

        public static string ErrorAuthFaqXmlPath { get { return _instance.ErrorAuthFaqXmlPath; } }

        public static string ErrorConnectInfoXmlPath { get { return _instance.ErrorConnectInfoXmlPath; } }

        public static string ErrorConnectFaqXmlPath { get { return _instance.ErrorConnectFaqXmlPath; } }

        public static string ErrorInvalidInfoXmlPath { get { return _instance.ErrorInvalidInfoXmlPath; } }

        public static string ErrorInvalidFaqXmlPath { get { return _instance.ErrorInvalidFaqXmlPath; } }

        /// <summary>
        /// HTML pages for the same three error kinds as the XML pairs above.
        /// </summary>
        public static string ErrorAuthHtmlPath { get { return _instance.ErrorAuthHtmlPath; } }

        public static string ErrorConnectHtmlPath { get { return _instance.ErrorConnectHtmlPath; } }

        public static string ErrorInvalidHtmlPath { get { return _instance.ErrorInvalidHtmlPath; } }

        /// <summary>
        /// Five keyword strings forwarded unchanged from the implementation's resources.
        /// </summary>
        public static string XmlAuthErrorUrlKeyword { get { return _instance.XmlAuthErrorUrlKeyword; } }

        public static string XmlConnectErrorUrlKeyword { get { return _instance.XmlConnectErrorUrlKeyword; } }

        public static string XmlParseErrorUrlKeyword { get { return _instance.XmlParseErrorUrlKeyword; } }

        public static string XmlTelnoReplaceKeyword { get { return _instance.XmlTelnoReplaceKeyword; } }

        public static string XmlCustcodeReplaceKeyword { get { return _instance.XmlCustcodeReplaceKeyword; } }

        // ========================================================


        public static bool OverNT { get { return _instance.OverNT; } }
        // ========================================================

        public static string ElvevioSharedFolder { get { return _instance.ElvevioSharedFolder; } }
       
        // ========================================================

        public static string ImageInfoFilePath { get { return _instance.ImageInfoFilePath; } }
        
        // ========================================================

        public static string TemporaryDirectory { get { return _instance.TemporaryDirectory; } }
        
        // ========================================================

        public static string EscapeDirectory { get { return _instance.EscapeDirectory; } }
    }
}
