using System;

namespace Obtato.Elvevio.Data
{
    /// <summary>
    /// TCKとの接続でエラーが発生した際に送出する例外
    /// </summary>
    [Serializable]
    public class SdkException : DataException
    {
        /// <summary>
        /// <see cref="SdkException"/>を初期化します。
        /// </summary>
        public SdkException() { }

        /// <summary>
        /// メッセージを指定して、
        /// <see cref="SdkException"/>を初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        public SdkException(string message) : base(message) { }

        /// <summary>
        /// innerExceptionを指定して、
        /// <see cref="SdkException"/>を初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="inner">内部エクセプション</param>
        public SdkException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// TCKの初期化に失敗した場合に送出する例外
    /// </summary>
    [System.Serializable]
    public class SdkInitializeException : SdkException
    {
        /// <summary>
        /// <see cref="SdkInitializeException"/>を初期化します。
        /// </summary>
        public SdkInitializeException() { }

        /// <summary>
        /// メッセージを指定して、
        /// <see cref="SdkInitializeException"/>を初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        public SdkInitializeException(string message) : base(message) { }

        /// <summary>
        /// innerExceptionを指定して、
        /// <see cref="SdkInitializeException"/>を初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="inner">内部エクセプション</param>
        public SdkInitializeException(string message, System.Exception inner) : base(message, inner) { }

    }
}
