/*
 * Fetches an IWebProxy on every call by loading YmStartupProxy.dll from this assembly's folder and
 * invoking its GetWebProxy method by reflection.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace Obtato.Invoice.Proxy.Util
{
    class WebProxyManager
    {
        #region モジュールからメソッドを取得して、動的にメソッドを起動

        /// <summary>
        /// StartupProxyのModuleファイル名
        /// </summary>
        private const string _StartupProxyModuleName = "YmStartupProxy.dll";

        /// <summary>
        /// YmStartupProxyから
        /// StartupProxyの型名
        /// </summary>
        private const string _StartupProxyTypeName = "Obtato.YmActivateProxy.Managed.StartupProxy";

        /// <summary>
        /// StartupProxyからwebプロクシーを取得するメソッド名
        /// </summary>
        private const string _GetWebProxyMethodName = "GetWebProxy";

        /// <summary>
        /// ライブラリが存在するフォルダのパス
        /// </summary>
        private static string InvoiceFolder
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        #endregion

        /// <summary>
        /// WebProxyを取得して返却する
        /// </summary>
        /// <returns></returns>
        public static IWebProxy GetWebProxy()
        {
            try
            {
                // GetMethod without binding flags finds only a public method. A missing type makes
                // GetType return null, and the chained call then throws a NullReferenceException
                // that neither catch handles.
                var method = Assembly.LoadFile(Path.Combine(InvoiceFolder, _StartupProxyModuleName))
                                     .GetType(_StartupProxyTypeName)
                                     .GetMethod(_GetWebProxyMethodName);

                // Static call (null target) with two positional arguments, true then false; their
                // count and types must match GetWebProxy's parameters.
                var webProxyResult = method.Invoke(null, new object[] { true, false});

                // A result that is not an IWebProxy gives null rather than an exception.
                return webProxyResult as IWebProxy;
            }
            catch (FileNotFoundException)
            {
                //ライセンスIFファイルがない場合（登録前ダイアログで起こり得る？）
                throw;
            }
            catch (TargetInvocationException ex)
            {
                // A NullReferenceException thrown inside GetWebProxy yields null, meaning no
                // proxy. Any other inner failure is rethrown, still wrapped.
                if (ex.InnerException is NullReferenceException)
                {
                    //ライセンスIF取得に失敗(ライセンスを取得したが、ライセンスIF無しの場合は正常）
                    return null;
                }
                throw;
            }
        }
    }
}
