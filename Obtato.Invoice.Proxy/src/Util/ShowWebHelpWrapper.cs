/*
 * Calls the Execute method of the ShowWebHelpByUrl type, with a window handle and URL, from
 * Obtato.CommonApp.CCProxy.dll loaded by reflection from the executable's folder. The constructor
 * resolves the two types and the Setup, Teardown and Execute instance methods once. Each
 * ShowWebHelpByUrl call creates fresh instances and runs Execute between Setup and Teardown on the
 * same setup object.
 */
using System;
using System.IO;
using System.Reflection;

namespace Obtato.Invoice.Proxy.Util
{
    class ShowWebHelpWrapper
    {
        /// <summary>
        /// CCProxyのModuleファイル名
        /// </summary>
        private const string _CCProxyModuleName = "Obtato.CommonApp.CCProxy.dll";

        /// <summary>
        /// リフレクションで使用するクラス
        /// </summary>
        private const string _CCProxySetupTypeName = "Obtato.CommonApp.CCProxy.CCProxySetup";

        /// <summary>
        /// リフレクションで使用するクラス
        /// </summary>
        private const string _ShowWebHelpByUrlTypeName =
            "Obtato.CommonApp.CCProxy.ShowWebHelpByUrl";

        /// <summary>
        /// メソッド名
        /// </summary>
        private const string _SetupMethodName = "Setup";

        /// <summary>
        /// メソッド名
        /// </summary>
        private const string _TeardownMethodName = "Teardown";

        /// <summary>
        /// メソッド名
        /// </summary>
        private const string _ExecuteMethodName = "Execute";

        /// <summary>
        /// リフレクションで使用するクラスの型
        /// </summary>
        private Type _CCProxySetupType;

        /// <summary>
        /// リフレクションで使用するクラスの型
        /// </summary>
        private Type _ShowWebHelpByUrlType;

        /// <summary>
        /// リフレクションのメソッド情報
        /// </summary>
        private MethodInfo _SetupMethod;

        /// <summary>
        /// リフレクションのメソッド情報
        /// </summary>
        private MethodInfo _TeardownMethod; 
        
        /// <summary>
        /// リフレクションのメソッド情報
        /// </summary>
        private MethodInfo _ExecuteMethod;

        public ShowWebHelpWrapper()
        {
            InitMathodInfo();
        }

        /// <summary>
        /// ライブラリからメソッド情報を取得しておく
        /// </summary>
        private void InitMathodInfo()
        {
            // Resolved from PathManager.ExecutableProductPath, the executable's folder, not this
            // assembly's folder as in ProductActivateInfoManager.
            var assembly =
                Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(PathManager.ExecutableProductPath), _CCProxyModuleName));

            this._CCProxySetupType = assembly.GetType(_CCProxySetupTypeName);
            // These are instance methods, so invoking them needs an object from
            // Activator.CreateInstance, which requires a public parameterless constructor.
            this._SetupMethod = this._CCProxySetupType.GetMethod(_SetupMethodName, BindingFlags.Instance | BindingFlags.Public);
            this._TeardownMethod = this._CCProxySetupType.GetMethod(_TeardownMethodName, BindingFlags.Instance | BindingFlags.Public);
            
            this._ShowWebHelpByUrlType = assembly.GetType(_ShowWebHelpByUrlTypeName);
            this._ExecuteMethod = this._ShowWebHelpByUrlType.GetMethod(_ExecuteMethodName, BindingFlags.Instance | BindingFlags.Public);
        }

        public void ShowWebHelpByUrl(IntPtr handle, string url)
        {
            var setup = Activator.CreateInstance(this._CCProxySetupType);
            // Setup runs before the try, so if it throws, Teardown is not called.
            this._SetupMethod.Invoke(setup, new object[] { });
            try
            {
                var exec = Activator.CreateInstance(this._ShowWebHelpByUrlType);
                // The argument order must match Execute's parameters: the handle, then the URL.
                // Exceptions from Execute reach the caller wrapped in TargetInvocationException.
                this._ExecuteMethod.Invoke(exec, new object[] { handle, url });
            }
            finally
            {
                // Teardown runs on the same setup instance even when Execute throws.
                this._TeardownMethod.Invoke(setup, new object[] { });
            }
        }
    }
}
