/*
 * Loads YmStartupProxy.dll from the executing assembly's folder and resolves three public static
 * methods of its StartupProxy type by name. The constructor calls the initializer with the given
 * path. GetActivateInfo then calls the other two methods and packs their results into an
 * ActivateInfo, reading the Status property by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.DataDef.Enums;

namespace Obtato.Invoice.Proxy.Util
{
    class ProductActivateInfoManager
    {
        #region モジュールからメソッドを取得して、動的にメソッドを起動（あまり使わないので、note埋め込み）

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
        /// StartupProxyの初期化メソッド名
        /// </summary>
        private const string _InitializeStartupProxyMethodName = "InitializeStartupProxy";

        /// <summary>
        /// StartupProxyからお客様番号を取得するメソッド名
        /// </summary>
        private const string _GetCustomerNumberMethodName = "GetCustomerNumber";

        /// <summary>
        /// StartupProxyから情報を取得するメソッド名
        /// </summary>
        private const string _GetActivateInfoMethodName = "GetActivateInfo";

        /// <summary>
        /// Filled once by InitMathodInfo. GetMethod returns null for a missing method, which only
        /// shows up as a NullReferenceException when that field is invoked.
        /// </summary>
        private MethodInfo _InitilalizeMethod;
        private MethodInfo _CustomerNoMethod;
        private MethodInfo _ActivateInfoMethod;

        /// <summary>
        /// ライブラリが存在するフォルダのパス
        /// </summary>
        private static string InvoiceFolder
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        #endregion



        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path"></param>
        public ProductActivateInfoManager(string path)
        {
            //YmStartupProxyから初期化メソッドを取り出しておく
            InitMathodInfo();

            // Must follow InitMathodInfo, which sets _InitilalizeMethod.
            Initilalize(path);
        }

        /// <summary>
        /// ライブラリからメソッド情報を取得しておく
        /// </summary>
        private void InitMathodInfo()
        {
            // Assembly.LoadFile throws FileNotFoundException if the DLL is absent. GetType returns
            // null for a missing type, which makes the GetMethod calls below throw.
            Type nycSetupType = Assembly.LoadFile(Path.Combine(InvoiceFolder, _StartupProxyModuleName)).GetType(_StartupProxyTypeName);

            this._InitilalizeMethod = nycSetupType.GetMethod(_InitializeStartupProxyMethodName, BindingFlags.Static | BindingFlags.Public);
            this._CustomerNoMethod = nycSetupType.GetMethod(_GetCustomerNumberMethodName, BindingFlags.Static | BindingFlags.Public);
            this._ActivateInfoMethod = nycSetupType.GetMethod(_GetActivateInfoMethodName, BindingFlags.Static | BindingFlags.Public);
        }

        /// <summary>
        /// ライブラリの初期化メソッドを呼び出しておく
        /// </summary>
        private void Initilalize(string path)
        {
            _InitilalizeMethod.Invoke(null, new object[] { path });
        }


        #endregion

        /// <summary>
        /// お客様番号を取得して返却する
        /// </summary>
        /// <returns></returns>
        public ActivateInfo GetActivateInfo()
        {
            // Starts as ErrorStatus, which stays when the activate-info call returns null.
            var result = new ActivateInfo { Status = CustomActivateStatus.ErrorStatus };

            var activateInfoResult = this._ActivateInfoMethod.Invoke(null, null);

            if (activateInfoResult != null)
            {
                var status = activateInfoResult.GetType().GetProperty("Status");

                // The boxed Status value must unbox to CustomActivateStatus or its underlying
                // type, otherwise this throws InvalidCastException.
                result.Status = (CustomActivateStatus)status.GetValue(activateInfoResult, null);
            }

            // Called whatever the status, so CustomerNumber may be set even when Status is
            // ErrorStatus.
            var customerNum = this._CustomerNoMethod.Invoke(null, null);

            // ToString of whatever object comes back; null stays null.
            result.CustomerNumber = customerNum == null ? null : customerNum.ToString();

            return result;
        }
    }
}
