using System;

namespace Obtato.Elvevio.Presentation.Dialog
{
    /// <summary>
    /// UIの登録や表示を行うためのサービスです。
    /// 完全なメッセンジャーサービスの実装が完了するまでの暫定的な実装になります。
    /// </summary>
    public interface IUIVisualizerService
    {
        /// <summary>
        /// 指定されたウィンドウを表示するために使用されるキーを登録します
        /// </summary>
        /// <param name="key">キーと指定</param>
        /// <param name="winType">ウィンドウの型情報</param>
        void Register(string key, Type winType);

        /// <summary>
        /// ウィンドウの登録を解除するします
        /// </summary>
        /// <param name="key">登録を解除するキー</param>
        /// <returns>登録解除に成功したかどうかを示します。</returns>
        bool Unregister(string key);

        /// <summary>
        /// 指定されたキーに関連付けられたUIを表示します
        /// </summary>
        /// <param name="key">キーを指定</param>
        /// <param name="state">ViewModelオブジェクトを指定する</param>
        /// <param name="setOwner">ウィンドウにオーナーを設定するかどうかを示します</param>
        /// <param name="completedProc">非同期表示終了時の処理を指定</param>

        /// <returns>表示が成功したかどうか</returns>
        bool Show(string key, object state, bool setOwner, EventHandler<UICompletedEventArgs> completedProc);

        /// <summary>
        /// 指定されたキーに関連付けられたUIを表示します(モーダル表示オンリー)
        /// </summary>
        /// <param name="key">キーを指定</param>
        /// <param name="state">ViewModelオブジェクトを指定する</param>
        /// <returns>ダイアログの結果値を返す。失敗時はnull</returns>
        bool? ShowDialog(string key, object state);
    }
}
