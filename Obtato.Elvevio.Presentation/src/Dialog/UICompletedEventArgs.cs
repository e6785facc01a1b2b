using System;

namespace Obtato.Elvevio.Presentation.Dialog
{
    /// <summary>
    /// UI処理完了通知時に指定されるデータクラス
    /// </summary>
    /// <remarks>
    /// ワーカースレッドから UI スレッドに処理結果などを通知する場合、
    /// このクラスを使用もしくは継承して使用します。
    /// </remarks>
    public class UICompletedEventArgs : System.EventArgs
    {
        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UICompletedEventArgs()
            : base()
        {
        }

        #endregion

        #region Property

        /// <summary>
        /// 状態 (ユーザーから任意指定)
        /// </summary>
        public object State
        {
            // Null unless the sender sets it. Any type is allowed, so receivers must cast it
            // themselves.
            get;
            set;
        }

        /// <summary>
        /// ダイアログ結果 (ユーザーから任意指定)
        /// </summary>
        public System.Nullable<bool> Result
        {
            // Nullable, so null can mean no result was given, as with Window.DialogResult.
            get;
            set;
        }

        #endregion
    }
}
