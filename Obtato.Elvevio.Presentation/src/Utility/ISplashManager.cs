using System;

namespace Obtato.Elvevio.Presentation.Utility
{
    /// <summary>
    /// スプラッシュウィンドウを表示するクラスのインターフェース
    /// </summary>
    public interface ISplashManager
    {
        /// <summary>
        /// ウィンドウを表示します
        /// </summary>
        void Show();

        /// <summary>
        /// ウィンドウの表示が終わった後に発生するイベント
        /// </summary>
        event Action Finishied;

        /// <summary>
        /// ウィンドウ表示中に裏で実行する処理
        /// </summary>
        event Action Worker;
    }
}
