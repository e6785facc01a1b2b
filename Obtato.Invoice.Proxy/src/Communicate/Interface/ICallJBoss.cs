using System;
using Obtato.Invoice.Proxy.DataDef.Classes;

namespace Obtato.Invoice.Proxy.Communicate.Interface
{
    /// <summary>
    /// JBoss間通信インターフェイス
    /// </summary>
    interface ICallJBoss : IDisposable
    {
        /// <summary>
        /// Jbossへ通信処理を行う。
        /// </summary>
        /// <returns></returns>
        string Execute(RequestInfo reqInfo);
    }
}
