using System;

namespace Obtato.MessageCenter.Plugin
{
    /// <summary>
    /// メッセセンジャープラグイン用インターフェイス。
    /// このインターフェイスを実装するクラスをメッセンジャーのメッセーセンジャープラグインとして使用できます。
    /// また、IObserverから派生するので通信処理起動のトリガとして使用できます
    /// </summary>
    public interface IPlugin : IObserver<object>, IDisposable
    {
        /// <summary>
        /// プラグイン名
        /// </summary>
        string PluginName { get; }

        /// <summary>
        /// バージョン
        /// </summary>
        string Version { get; }

        /// <summary>
        /// 説明
        /// </summary>
        string Description { get; }

        /// <summary>
        /// URI
        /// </summary>
        Uri Uri { get; }

        /// <summary>
        /// サイドバータイトル
        /// </summary>
        string SideBarTitle { get; }

        /// <summary>
        /// プラグイン動作実行関数
        /// </summary>
        void Run();


        ///<summary>
        /// 通知元のIObservableインスタンスを受け取る。
        /// </summary>
        /// <param name="provider"></param>
        void Subscribe(IObservable<object> provider);
    }
}
