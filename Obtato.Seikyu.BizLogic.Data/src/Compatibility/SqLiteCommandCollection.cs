/*
 * Keeps a process-wide list of SQLiteCommand objects that are still alive by handling the static
 * SQLiteConnection.Changed event. Initialize hooks the handler. After that, every new command is
 * added and every disposed command is removed. On any connection Closed event, tracked commands
 * whose connection is null, closed or disposed have their Connection cleared and are dropped.
 * Every change to the shared list goes through one lock, because connections on different threads
 * raise the same static event.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Obtato.Seikyu.BizLogic.Data.Compatibility
{
    public static class SQLiteCommandCollection
    {
        /// <summary>
        /// 開かれている<see cref="SQLiteConnection"/>オブジェクトにより使用されているコマンドを追跡するため
        /// </summary>
        private static readonly List<SQLiteCommand> OpenCommands = new List<SQLiteCommand>();

        /// <summary>
        /// <see cref="SqLiteConnectionOnChanged"/>メソッド用のロックオブジェクト
        /// </summary>
        private static readonly object LockObject = new object();

        /// <summary>
        /// <see cref="SQLiteConnectionEventType"/>列挙体の値の<see cref="SQLiteConnectionEventType.NewCommand"/>を用いた<see cref="SQLiteConnection.Changed"/>のハンドラを追加する。（<see cref="SQLiteConnection"/>オブジェクトにより使用されているコマンドを追跡するため）
        /// </summary>
        public static void Initialize()
        {
            // SQLiteConnectionからSQLiteCommandが作られたり、終了したりしたときには、コマンドオブジェクトを追うように、イベントハンドラを設定しています。
            SQLiteConnection.Changed -= new SQLiteConnectionEventHandler(SqLiteConnectionOnChanged);
            // The handler is removed before it is added, so calling Initialize more than once
            // still leaves exactly one subscription and each event is handled once.
            SQLiteConnection.Changed += new SQLiteConnectionEventHandler(SqLiteConnectionOnChanged);
        }


        private static void SqLiteConnectionOnChanged(object sender, ConnectionEventArgs connectionEventArgs)
        {
            // List<T> is not thread-safe, so all adds, removes and sweeps are serialized on
            // LockObject.
            lock (LockObject)
            {
                SqLiteConnectionOnChangedCore(sender, connectionEventArgs);
            }
        }

        private static void SqLiteConnectionOnChangedCore(object sender, ConnectionEventArgs connectionEventArgs)
        {
            if (connectionEventArgs.EventType == SQLiteConnectionEventType.NewCommand && connectionEventArgs.Command is SQLiteCommand)
            {
                OpenCommands.Add((SQLiteCommand)connectionEventArgs.Command);
            }
            else if (connectionEventArgs.EventType == SQLiteConnectionEventType.DisposingCommand)
            {
                if ( connectionEventArgs.Command is SQLiteCommand)
                {
                    OpenCommands.Remove((SQLiteCommand)connectionEventArgs.Command);
                }
            }

            // The sweep checks every tracked command, not only those of the sender. A command
            // whose connection closed earlier is also released here.
            if (connectionEventArgs.EventType == SQLiteConnectionEventType.Closed)
            {
                // The sweep iterates over a copy because removing from the list while enumerating
                // it would throw InvalidOperationException.
                foreach (var openCommand in OpenCommands.ToList())
                {
                    if (IsSQLiteConnectionClosed(openCommand.Connection))
                    {
                        // The command's reference to the closed connection is cleared before it
                        // stops being tracked.
                        openCommand.Connection = null;
                        OpenCommands.Remove(openCommand);
                    }
                }
            }
            
        }

        /// <summary>
        /// 指定した<see cref="SQLiteConnection"/>オブジェクトが閉じられているか調べる
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static bool IsSQLiteConnectionClosed(SQLiteConnection conn)
        {
            try
            {
                return conn == null || conn.State == System.Data.ConnectionState.Closed;
            }
            catch (System.ObjectDisposedException)
            {
                // Reading State on a disposed connection throws, and that case is reported as
                // closed.
                return true;
            }
        }
    }
}
