using System;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// ライセンス認証が無効な場合に送出する例外
    /// </summary>
    [Serializable]
    public class InvalidLicenseAuthException : DataServiceException
    {
        /// <summary>
        /// メッセージを指定して、
        /// <see cref="InvalidLicenseAuthException"/>を初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        public InvalidLicenseAuthException(string message) : base(message) { }

        /// <summary>
        /// innerExceptionを指定して、
        /// <see cref="InvalidLicenseAuthException"/>を初期化します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="inner">内部エクセプション</param>
        public InvalidLicenseAuthException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// ライセンスが無効化されている場合に送出する例外
    /// </summary>
    [Serializable]
    public class LicenseDeactivatedException : InvalidLicenseAuthException
    {
        /// <summary>
        /// <see cref="LicenseDeactivatedException"/>を初期化します。
        /// </summary>
        public LicenseDeactivatedException() : base(string.Empty) { }
    }
}
