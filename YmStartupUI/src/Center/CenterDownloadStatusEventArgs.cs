/*
 * Carries one CenterDownloadStatus value as event data. The constructor fixes the value, and the
 * private setter keeps it read-only for every handler that receives the argument.
 */
using System;

namespace Obtato.YmActivate.Center
{
    /// <summary>
    /// センター連携のステータス変更イベントのデータを提供します。
    /// </summary>
    public class CenterDownloadStatusEventArgs : EventArgs
    {
        /// <summary>
        /// CenterDownloadStatusEventArgs クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="status">センター連携のステータス。</param>
        public CenterDownloadStatusEventArgs(CenterDownloadStatus status)
        {
            this.Status = status;
        }

        /// <summary>
        /// センター連携のステータス。
        /// </summary>
        public CenterDownloadStatus Status
        {
            get;
            private set;
        }
    }
}
