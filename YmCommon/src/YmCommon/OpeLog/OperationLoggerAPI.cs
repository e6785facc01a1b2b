/*
 * Connects each operation logger to its own OpeLogProxy. The protected constructor creates the
 * proxy and binds its six write and flush methods to delegates with private setters. Derived
 * classes can call these delegates but cannot reassign them, and all writes of one logger share
 * that proxy's root and current state.
 */
using System;
using System.Management;
using Obtato.CommonApp.CCProxy.Communication.DataDef;
using Obtato.CommonApp.CCProxy.Communication.Communicate.SharedMemory;
using Obtato.CommonApp.CCProxy.Communication.Properties;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmUtil.Toolkit;
using Obtato.MessageCenter.Client.Log;
using Obtato.YmCommon.OpeLog;
using Obtato.OperationLog;

namespace Obtato.YmCommon.OpeLog
{
    /// <summary>
    /// 製品操作ログを出力する、APIクラス
    /// </summary>
    public abstract class OperationLoggerAPI
    {
        /// <summary>
        /// 文字列キー、文字列値のOPEログを出力するデリゲート
        /// </summary>
        protected Action<string, string> WriteKeyStringDelegate { get; private set; }

        /// <summary>
        /// 文字列キー、浮動小数点値のOPEログを出力するデリゲート
        /// </summary>
        protected Action<string, double> WriteKeyDoubleDelegate { get; private set; }

        /// <summary>
        /// 文字列キー、文字列配列値のOPEログを出力するデリゲート
        /// </summary>
        protected Action<string, string[]> WriteKeyStringArrayDelegate { get; private set; }

        /// <summary>
        /// 文字列キー、浮動小数点配列値のOPEログを出力するデリゲート
        /// </summary>
        protected Action<string, double[]> WriteKeyDoubleArrayDelegate { get; private set; }

        /// <summary>
        /// Operationログの書き込み開始を行う
        /// </summary>
        protected Action WriteStartOperationLogDelegate { get; private set; }

        /// <summary>
        /// Flush連携
        /// </summary>
        protected Action WriteFlushDelegate { get; private set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected OperationLoggerAPI()
        {
            // Runs before the derived constructor body, so the delegates can be used as soon as a
            // derived class starts initialising.
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            //製品操作ログ出力DLL連携プロキシ
            OpeLogProxy proxy = new OpeLogProxy();

            //プロキシの各処理をデリゲートに設定
            WriteKeyStringDelegate = proxy.WriteKeyString;
            WriteKeyDoubleDelegate = proxy.WriteKeyDouble;
            WriteKeyStringArrayDelegate = proxy.WriteKeyStringArray;
            WriteKeyDoubleArrayDelegate = proxy.WriteKeyDoubleArray;
            WriteStartOperationLogDelegate = proxy.WriteStartOperationLog;
            WriteFlushDelegate = proxy.WriteFlush;
        }
    }
}
