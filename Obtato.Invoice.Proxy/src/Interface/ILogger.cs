using System;
using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.Interface
{
    /// <summary>
    /// ロギングの方法を公開するインタフェース
    /// </summary>
    [ComVisible(true)]
    [Guid("554A7127-09A2-43F0-8588-B25A5A6E9577")]
    public interface ILogger
    {
        /// <summary>
        /// Info情報をログに出力する。
        /// </summary>
        /// <param name="message">メッセージ内容</param>
        void WriteInfo(string message);
        /// <summary>
        /// Error情報をログに出力する。
        /// </summary>
        /// <param name="message">メッセージ内容</param>
        void WriteError(string message);
    }
}
