/*
 * Process-wide singleton that links instances through .NET Remoting over IPC. The first instance
 * calls StartServer, which publishes a RemotingInfo object whose Signal event goes to a
 * SignalActionManager. A later instance calls StartClient, connects to the same per-user channel
 * and calls SignalFormFileName with the form values from its CommandLineManager. Each process may
 * take one role only, once. A second call to either start method throws PresentationException.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.Properties;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// 他プロセスとのプロセス間通信(Windows - IPC)を管理する
    /// Singleton クラス
    /// スレッドセーフ実装
    /// </summary>
    public class IpcManager
    {
        private const string PORT_NAME = "{16A5B9DB-9F1C-47F3-9439-52E30423428A}";
        private const string MESSAGE = "message";

        /// <summary>
        /// インスタンスを保持するための変数
        /// </summary>
        private static readonly IpcManager _instance = new IpcManager();

        private IpcManager()
        {
        }

        /// <summary>
        /// CT01.000
        /// インスタンスを返します(スレッドセーフ)
        /// </summary>
        public static IpcManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// [public] 稼働フラグ保持プロパティ
        /// </summary>
        public bool IsServerRunning { get; private set; }

        /// <summary>
        /// [public] 稼働フラグ保持プロパティ
        /// </summary>
        public bool IsClientRunning { get; private set; }

        /// <summary>
        /// シグナル用アクション
        /// </summary>
        private ISignalActionManager _signalActionManager;

        /// <summary>
        /// シグナル用アクション
        /// </summary>
        private ISignalActionManager _SignalActionManager
        {
            get
            {
                if (this._signalActionManager == null)
                {
                    this._signalActionManager = new SignalActionManager();
                }
                return this._signalActionManager;
            }
            set
            {
                this._signalActionManager = value;
            }
        }

        /// <summary>
        /// サーバを開始します
        /// </summary>
        public void StartServer()
        {
            if (this.IsServerRunning)
            {
                throw new PresentationException("既にサーバーとして起動されています。");
            }

            if (this.IsClientRunning)
            {
                throw new PresentationException("既にクライアントとして起動されています。");
            }

            this.IsServerRunning = true;

            // Zero lease and renew times give an infinite lease, so the published RemotingInfo is
            // not collected while the server runs.
            LifetimeServices.LeaseTime = TimeSpan.Zero;
            LifetimeServices.RenewOnCallTime = TimeSpan.Zero;

            ChannelServices.RegisterChannel(new IpcServerChannel(GetProtName()), true);

            var remotingInfo = new RemotingInfo();
            // The handler is attached before Marshal, so a client call arriving right after
            // publication already reaches the SignalActionManager.
            remotingInfo.Signal += new RemotingInfo.CallEventHandler(this._SignalActionManager.OnSignal);
            System.Runtime.Remoting.RemotingServices.Marshal(remotingInfo, MESSAGE, typeof(RemotingInfo));
        }

        /// <summary>
        /// クライアントを開始します
        /// </summary>
        public void StartClient()
        {
            if (this.IsServerRunning)
            {
                throw new PresentationException("既にサーバーとして起動されています。");
            }

            if (this.IsClientRunning)
            {
                throw new PresentationException("既にクライアントとして起動されています。");
            }

            this.IsClientRunning = true;

            ChannelServices.RegisterChannel(new IpcClientChannel(), true);

            var cmd = UnitySingleton.Container.Resolve<CommandLineManager>();
            // GetObject only builds a proxy. The server is first contacted by the
            // SignalFormFileName call below.
            var remotingInfo = (RemotingInfo)Activator.GetObject(
                                    typeof(RemotingInfo), "ipc://" + GetProtName() + "/" + MESSAGE);
            remotingInfo.SignalFormFileName(cmd.FormID, cmd.DateCreated, cmd.FormNo, cmd.YHLFileName);
        }

        /// <summary>
        /// Appends the domain and user name to the fixed identifier, so each Windows user gets a
        /// separate channel. For example, domain CORP and user u1 give the identifier followed by
        /// _CORP_u1.
        /// </summary>
        private static string GetProtName()
        {
            var user = Environment.UserDomainName;
            var name = Environment.UserName;

            return PORT_NAME + "_" + user + "_" + name;
        }
    }
}
