/*
 * Stops the same program from being launched twice with the same arguments within three seconds. A
 * lazily created singleton keeps a first-in, first-out queue of recent launch records. Each
 * CanStartProcess call first removes expired records from the front of the queue. It then either
 * records and allows a launch that has no live match, or refuses the launch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Obtato.MessageCenter.Client
{
    /// <summary>
    /// プロセスの起動をコントロールするクラス
    /// </summary>
    internal sealed class ProcessStartLimitter
    {
        #region inner class
        /// <summary>
        /// プロセス起動情報
        /// </summary>
        private class Item
        {
            /// <summary>
            /// Suppression window: a repeat launch is refused until its first record is more than
            /// three seconds old.
            /// </summary>
            private static readonly TimeSpan Duration = new TimeSpan(0, 0, 3);

            /// <summary>
            /// プロセス起動情報初期化
            /// </summary>
            /// <param name="info">プロセス情報</param>
            public Item(ProcessStartInfo info)
            {
                this.FileName = info.FileName;
                this.Arguments = info.Arguments;
                // UTC is used so that changes to the local time zone offset do not change a
                // record's age.
                this.CreateTime = DateTimeOffset.UtcNow;
            }

            /// <summary>
            /// 起動ファイル名
            /// </summary>
            public string FileName { get; private set; }

            /// <summary>
            /// 起動時パラメータ
            /// </summary>
            public string Arguments { get; private set; }

            /// <summary>
            /// 登録時刻
            /// </summary>
            public DateTimeOffset CreateTime { get; private set; }

            /// <summary>
            /// 等価か否か
            /// </summary>
            /// <param name="info">チェックするプロセス情報</param>
            /// <returns>一致ならtrue、不一致ならfalse</returns>
            public bool IsEqual(ProcessStartInfo info)
            {
                return
                    (this.FileName == info.FileName) &&
                    (this.Arguments == info.Arguments);
            }

            /// <summary>
            /// 期限切れか否か
            /// </summary>
            /// <returns>期限切れならtrue、そうでなければfalse</returns>
            public bool IsExpired()
            {
                TimeSpan nowInterval = DateTimeOffset.UtcNow - this.CreateTime;
                // Expired means older than three seconds, or a negative age, which happens when
                // the clock moved backwards; either way the record stops blocking.
                return (Duration < nowInterval) || (TimeSpan.Zero > nowInterval);
            }
        }
        #endregion

        private static ProcessStartLimitter instance;
        /// <summary>
        /// Records are stamped when enqueued, so the front is always the oldest; this lets
        /// DequeExpired stop at the first live record.
        /// </summary>
        private Queue<Item> queue = new Queue<Item>();

        /// <summary>
        /// プロセス起動管理初期化
        /// </summary>
        private ProcessStartLimitter()
        {
        }

        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        public static ProcessStartLimitter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProcessStartLimitter();
                }
                return instance;
            }
        }

        /// <summary>
        /// 起動可能かを示す
        /// </summary>
        /// <param name="info">起動情報</param>
        /// <returns>起動してよいなら真を返す</returns>
        public bool CanStartProcess(ProcessStartInfo info)
        {
            DequeExpired();

            // Only a record with the same file name and the exact same argument string counts as a
            // match.
            Item item = this.queue.FirstOrDefault((i) => { return i.IsEqual(info); });
            if (item == null)
            {
                this.queue.Enqueue(new Item(info));
                return true;
            }
            // Any match that survived the purge is normally still live, so this usually returns
            // false, and a refused launch does not restart the window. Example: a launch at t=0 is
            // allowed, the same launch at t=2 is refused, and at t=4 the old record is purged, so
            // the launch is allowed and recorded again.
            return item.IsExpired();
        }

        /// <summary>
        /// 失効アイテムを削除する
        /// </summary>
        private void DequeExpired()
        {
            while (this.queue.Count > 0)
            {
                // Stops at the first live record, because every record behind it is newer.
                if (this.queue.Peek().IsExpired() == false)
                {
                    break;
                }
                this.queue.Dequeue();
            }
        }
    }
}
