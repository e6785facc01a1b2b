/*
 * An exception that carries a generic error code in ErrCode. The upload workflows throw it and
 * turn ErrCode into the result they return.
 */
using System;

namespace Obtato.Invoice.Proxy.Exceptions
{
    /// <summary>
    /// 請求書クラウドサービスWebProxyクラス例外用
    /// </summary>
    internal class InvoiceException : Exception
    {
        /// <summary>
        /// 汎用エラーコード
        /// </summary>
        public string ErrCode { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InvoiceException(string errorCode) : base()
        {
            // The parameterless base constructor is used, so Message holds the default Exception
            // text and only ErrCode identifies the failure.
            ErrCode = errorCode;
        }

        public InvoiceException(string errorCode, string message)
            : base(message)
        {
            ErrCode = errorCode;
        }

        public InvoiceException(string errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrCode = errorCode;
        }
    }
}
