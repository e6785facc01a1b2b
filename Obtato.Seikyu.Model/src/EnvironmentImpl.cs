/*
 * Builds the application's folder paths and reads product, download and error-page strings from
 * resources, serving the static ElvevioEnvironment facade. Folder paths are combined from the
 * Loader's SettingWorkDirectory and CurrentRootDirectory, so Loader must be set before any of them
 * is read or a NullReferenceException follows. Every getter recomputes on each read, so a loader
 * whose values change yields new paths at once. Resource-backed strings are returned as stored,
 * with no combining.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obtato.Seikyu.Model.Properties;

namespace Obtato.Seikyu.Model
{
    public class EnvironmentImpl : IEnvironmentImpl
    {
        /// <summary>環境取得用情報</summary>
        public IEnvironmentLoader Loader { get; set; }

        /// <summary>カレントディレクトリ</summary>
        public string CurrentRootPath
        {
            // Root of the per-data folders. Path.Combine joins the two loader values, e.g. C:\Work
            // and Root give C:\Work\Root; if CurrentRootDirectory is itself rooted, Combine
            // returns it alone and SettingWorkDirectory is dropped. A null value from the loader
            // throws ArgumentNullException.
            get { return Path.Combine(Loader.SettingWorkDirectory, Loader.CurrentRootDirectory); }
        }

        // ========================================================


        public string SeikyuWorkDirectory
        {
            // Depends only on the current user's Personal folder plus a fixed subfolder, not on
            // Loader, so it can be read before Loader is set.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Obtato\やよいの見積・納品・請求書共有フォルダ"); }
        }

        // ========================================================
            
        public string Data
        {
            // This getter and the ones through Setting append a resource folder name to
            // CurrentRootPath, e.g. C:\Work\Root plus a resource value X gives C:\Work\Root\X;
            // they all share the Loader precondition.
            get{ return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_Data); }
        }

        public string Index
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_Index); }
        }

        public string History
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_History); }
        }

        public string List
        {
            get{ return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_List); }
        }
        
        public string FormTemplate
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_FormTemplate); }
        }

        public string LayoutTemplate
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_LayoutTemplate); }
        }

        public string Favorite
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_Favorite); }
        }

        public string Image
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_Image); }
        }

        public string Setting
        {
            get { return Path.Combine(this.CurrentRootPath, Properties.Resources.Path_Setting); }
        }
        

        // ========================================================


        public string Product
        {
            // Product and version strings are returned straight from resources and do not touch
            // Loader.
            get { return Properties.Resources.Product; }
        }

        public string ProductPathForDBS
        {
            get { return Properties.Resources.ProductForDBS; }
        }

        public string Version
        {
            get { return Properties.Resources.Product_Version; }
        }

        public string VersionForReg
        {
            // Inserts the major version resource into the registry version format resource via
            // string.Format; a format with no placeholder comes back unchanged, and one referring
            // to an index above {0} throws FormatException.
            get { return string.Format(Resources.Product_RegVersionFormat, Properties.Resources.Product_MajorVersion);}
        }


        // ========================================================


        public string ProductName { get { return Properties.Resources.Product_Caption; } }


        // ========================================================


        /// <summary>インフォメーションWEBサイトからダウンロードしてくるXMLのURL</summary>
        public string InfoXmlPath { get { return Properties.Resources.InfoXmlPath; } }

        /// <summary>FAQWEBサイトからダウンロードしてくるXMLのURL</summary>
        public string FaqXmlPath { get { return Properties.Resources.FaqXmlPath; } }

        /// <summary>取得できなかった場合に再ローカルに保存しておく空のXMLのパス</summary>
        public string EmptyInfoXmlPath { get { return Properties.Resources.EmptyInfoXmlPath; } }

        /// <summary>取得できなかった場合に再ローカルに保存しておく空のXMLのパス</summary>
        public string EmptyFaqXmlPath { get { return Properties.Resources.EmptyFaqXmlPath; } }

        /// <summary>情報取得中用インフォメーションXMLのパス</summary>
        public string UpdatingInfoXmlPath
        {
            // The updating and error variants below are fixed resource paths per state; none is
            // combined with a folder.
            get { return Properties.Resources.UpdatingInfoXmlPath; }
        }

        /// <summary>情報取得中用FaQ XMLのパス</summary>
        public string UpdatingFaqXmlPath
        {
            get { return Properties.Resources.UpdatingFaqXmlPath; }
        }

        /// <summary>認証エラー発生時用インフォメーションXMLのパス</summary>
        public string ErrorAuthInfoXmlPath
        {
            // Auth, connect and invalid error cases each have an info and a FAQ path, resolved the
            // same way.
            get { return Properties.Resources.ErrorAuthInfoXmlPath; }
        }

        /// <summary>認証エラー発生時用FaQ XMLのパス</summary>
        public string ErrorAuthFaqXmlPath
        {
            get { return Properties.Resources.ErrorAuthFaqXmlPath; }
        }

        /// <summary>ダウンロードエラー発生時用インフォメーションXMLのパス</summary>
        public string ErrorConnectInfoXmlPath
        {
            get { return Properties.Resources.ErrorConnectInfoXmlPath; }
        }

        /// <summary>ダウンロードエラー発生時用FaQ XMLのパス</summary>
        public string ErrorConnectFaqXmlPath
        {
            get { return Properties.Resources.ErrorConnectFaqXmlPath; }
        }

        /// <summary>展開エラー発生時用インフォメーションXMLのパス</summary>
        public string ErrorInvalidInfoXmlPath
        {
            get { return Properties.Resources.ErrorInvalidInfoXmlPath; }
        }

        /// <summary>展開エラー発生時用FaQ XMLのパス</summary>
        public string ErrorInvalidFaqXmlPath
        {
            get { return Properties.Resources.ErrorInvalidFaqXmlPath; }
        }


        /// <summary>情報取得エラー発生画面の認証エラー発生時表示用HTMLパス</summary>
        public string ErrorAuthHtmlPath { get { return Properties.Resources.ErrorAuthHtmlPath; } }

        /// <summary>情報取得エラー発生画面の接続エラー発生時表示用HTMLパス</summary>
        public string ErrorConnectHtmlPath { get { return Properties.Resources.ErrorConnectHtmlPath; } }

        /// <summary>情報取得エラー発生画面の展開エラー発生時表示用HTMLパス</summary>
        public string ErrorInvalidHtmlPath { get { return Properties.Resources.ErrorInvalidHtmlPath; } }

        /// <summary>IDGxmlURLのKeyword</summary>
        public string XmlAuthErrorUrlKeyword { get { return Properties.Resources.XmlAuthErrorUrlKeyword; } }

        /// <summary>IDGxmlURLのKeyword</summary>
        public string XmlConnectErrorUrlKeyword { get { return Properties.Resources.XmlConnectErrorUrlKeyword; } }

        /// <summary>IDGxmlURLのKeyword</summary>
        public string XmlParseErrorUrlKeyword { get { return Properties.Resources.XmlParseErrorUrlKeyword; } }

        /// <summary>IDGxmlURLのKeyword</summary>
        public string XmlTelnoReplaceKeyword { get { return Properties.Resources.XmlTelnoReplaceKeyword; } }

        /// <summary>IDGxmlURLのKeyword</summary>
        public string XmlCustcodeReplaceKeyword { get { return Properties.Resources.XmlCustcodeReplaceKeyword; } }


        // ========================================================


        public bool OverNT { get { return System.Environment.OSVersion.Platform == PlatformID.Win32NT; } }


        // ========================================================


        #region IPM用Path
        public string ElvevioSharedFolder { get { return Properties.Resources.ElvevioSharedFolder; } }
        #endregion

        #region 画像格納フォルダの名称
        /// <summary>
        /// Nested one level deeper than the other paths: CurrentRootPath, then the Image folder,
        /// then the resource file name, so it shares Image's Loader precondition.
        /// </summary>
        public string ImageInfoFilePath
        {
            get { return Path.Combine(this.Image, Properties.Resources.ImageInfoFilePath); }
        }
        #endregion

        #region テンポラリ格納フォルダの名称
        public string TemporaryDirectory
        {
            // Sits directly under SettingWorkDirectory rather than CurrentRootPath, so it stays
            // put when CurrentRootDirectory changes.
            get { return Path.Combine(Loader.SettingWorkDirectory, Properties.Resources.TemporaryDirectory); }
        }
        #endregion

        #region エスケープ格納フォルダの名称
        public string EscapeDirectory
        {
            // Like TemporaryDirectory, placed under SettingWorkDirectory and independent of the
            // current root.
            get { return Path.Combine(Loader.SettingWorkDirectory, Properties.Resources.EscapeDirectory); }
        }
        #endregion
    }
}
