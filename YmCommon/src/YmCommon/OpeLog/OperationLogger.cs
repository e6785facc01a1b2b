/*
 * Base logger whose public operations are all empty, leaving OperationLogger18 to supply behaviour
 * through overrides. It holds the product type, the three callback delegates and the
 * isHeaderExists flag for derived classes, and it inherits from OperationLoggerAPI the delegates
 * that write into an OpeLogProxy. Only WriteKeyNullableUInt32, the reflection helper Invoke and
 * the nested OSInfo, which reads an operating-system description through WMI, do any work here.
 */
using System;
using System.Linq;
using System.Management;
using Obtato.CommonApp.CCProxy.Communication.DataDef;
using Obtato.CommonApp.CCProxy.Communication.Communicate.SharedMemory;
using Obtato.CommonApp.CCProxy.Communication.Properties;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmUtil.Toolkit;
using Obtato.MessageCenter.Client.Log;
using Obtato.YmCommon.OpeLog;

namespace Obtato.YmCommon.OpeLog
{
	/// <summary>
	/// 製品操作ログを出力するロガーの基底クラス。
	/// </summary>
    public class OperationLogger : OperationLoggerAPI
    {
        /// <summary>
        /// ヘッダを書き込み済みかどうかを示す値
        /// </summary>
        protected bool isHeaderExists = false;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperationLogger()
            : base()
        {

        }


        /// <summary>
        /// プロダクトタイプ。
        /// </summary>
        protected uint? ProductType { get; set; }

        /// <summary>
        /// 製品タイプ。（製品IDまたは製品グレード）
        /// </summary>
        protected uint ProductType2 { get; set; }

        /// <summary>
        /// OS名。
        /// </summary>
        protected string OperatingSystemName { get; private set; }

        /// <summary>
        /// 製品グレードを取得する関数ポインタ。
        /// </summary>
        protected Delegate GetProductGradeDelegate { get; set; }

        /// <summary>
        /// 製品のアクティベート状態を取得する関数ポインタ。
        /// </summary>
        protected Delegate GetActivateStatusDelegate { get; set; }

        /// <summary>
        /// ユーザー番号を取得する関数ポインタ。
        /// </summary>
        protected Delegate GetCustomerNumberDelegate { get; set; }


        /// <summary>
        /// プロダクトタイプを設定。
        /// </summary>
        /// <param name="productType"></param>
        /// <param name="productType2"></param>
        public virtual void SetProductType(uint? productType, uint productType2)
        {
            // Empty here; OperationLogger18 overrides it to store both values.
            return;
        }

        /// <summary>
        /// 付加情報を取得する関数ポインタを外部から設定する。
        /// </summary>
        /// <param name="getProductGrade"></param>
        /// <param name="getActivateStatus"></param>
        /// <param name="getCustomerNumber"></param>
        public virtual void AttachProxyManagerFunctions(Delegate getProductGrade, Delegate getActivateStatus, Delegate getCustomerNumber)
        {
            return;
        }

        /// <summary>
        /// 文字列を書き込む。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public virtual void WriteOpeLogString(string key, string value)
        {
            // Empty here; OperationLogger18's override adds the user and date checks and writes
            // the header.
            return;
        }

        /// <summary>
        /// 数値を書き込む。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void WriteOpeLogDouble(string key, double value)
        {
            // Not virtual, so a call through an OperationLogger reference does nothing even on an
            // OperationLogger18 instance.
            return;
        }

        /// <summary>
        /// 文字列配列を書き込む。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        public void WriteOpeLogStringArray(string key, string[] values)
        {
            // Non-virtual and empty, like the double and double-array variants.
            return;
        }

        /// <summary>
        /// 数値配列を書き込む。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        public void WriteOpeLogDoubleArray(string key, double[] values)
        {
            return;
        }

        /// <summary>
        /// JSONの書き出し
        /// </summary>
        public virtual void FlushOpeLog()
        {
            // Empty here; OperationLogger18's override emits the JSON and clears isHeaderExists.
            return;
        }

        /// <summary>
        /// JSONの先頭にヘッダを書き込む
        /// </summary>
        protected virtual void WriteHeader()
        {
            return;
        }


        /// <summary>
        /// JSONの先頭にプロダクト情報ヘッダを書き込む
        /// </summary>
        private void WriteProductInformationHeader()
        {
            return;
        }

        /// <summary>
        /// JSONの先頭に環境情報ヘッダを書き込む
        /// </summary>
        private void WriteEnvironmentInformationHeader()
        {
            return;
        }

        /// <summary>
        ///  デリゲートから値を取得する
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private static int? Invoke(Delegate d)
        {
            try
            {
                // Calls the delegate's method with no arguments on its target and unboxes the
                // result as int. A null delegate, a method that needs parameters, a throwing
                // method, or a return value that is not a boxed int all end in the catch.
                return (int)d.Method.Invoke(d.Target, null);
            }
            catch
            {
                // Null means the value is unavailable and can be passed straight to
                // WriteKeyNullableInt32.
                return null;
            }
        }

        /// <summary>
        /// キーとnullable intの値を書き込むラッパー。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        protected virtual void WriteKeyNullableInt32(string key, int? value)
        {
            // Empty here; OperationLogger18 overrides it to write either the number or null.
            return;
        }

        /// <summary>
        /// キーとnullable uintの値を書き込むラッパー。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        protected void WriteKeyNullableUInt32(string key, uint? value)
        {
            if (value.HasValue)
            {
                // Every uint converts to double exactly, so no value is lost; a missing value is
                // written as a string entry holding null.
                WriteKeyDoubleDelegate(key, value.Value);
            }
            else
            {
                WriteKeyStringDelegate(key, null);
            }
        }

        /// <summary>
        /// GetWMIOperatingSystemName returns one line describing the OS, or null.
        /// </summary>
        static class OSInfo
        {
            private const string WMIScopeNamespace = "root\\cimv2";

            /// <summary>
            /// WMIを使用してOS名を取得する。
            /// </summary>
            /// <returns></returns>
            public static string GetWMIOperatingSystemName()
            {
                // Any WMI failure, such as a connection or query error, is swallowed and the
                // method falls through to return null.
                try
                {
                    ManagementScope scope = new ManagementScope(WMIScopeNamespace);
                    scope.Connect();

                    // WMIでOSの名前やアーキテクチャなどを取得する（WQLを使用）
                    string[] names = new string[] { "Caption","CSDVersion", "OSArchitecture" };
                    string format = "SELECT {0} FROM Win32_OperatingSystem";
                    // Produces SELECT Caption,CSDVersion,OSArchitecture FROM
                    // Win32_OperatingSystem; the same names array is used later to read the
                    // properties in that order.
                    WqlObjectQuery query = new WqlObjectQuery(string.Format(format, string.Join(",", names)));
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
                    {
                        using (ManagementObjectCollection collection = searcher.Get())
                        {
                            foreach (ManagementBaseObject item in collection)
                            {
                                // 返ってきたオブジェクトのプロパティの値を取得する
                                object[] results = new object[names.Length];
                                for(int i = 0; i < results.Length; i++)
                                {
                                    results[i] = item[names[i]];
                                }

                                // いずれかのプロパティが非NullのオブジェクトならOKとする     
                                if (results.Any(o => o != null))
                                {
                                    // The first object with at least one non-null property is
                                    // returned; objects whose three properties are all null are
                                    // skipped.
                                    string[] strings = new string[results.Length];
                                    for (int i = 0; i < strings.Length; i++)
                                    {
                                        // Null properties become empty strings but still take part
                                        // in the join, so a missing CSDVersion leaves two spaces:
                                        // "A", "" and "B" give "A  B".
                                        strings[i] = results[i] == null ? string.Empty : results[i].ToString();
                                    }

                                    // 収集できたものだけ空白で結合する
                                    return string.Join(" ", strings);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                // 失敗した場合は収集情報無しを示すnullを返す
                return null;
            }
        }
    }
}
