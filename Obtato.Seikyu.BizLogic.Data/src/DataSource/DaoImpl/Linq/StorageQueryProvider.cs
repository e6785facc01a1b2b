/*
 * Runs LINQ queries over objects held in one row of a storage table. Each Execute first loads the
 * row with key Key through IStorageCrudCommands and turns its Data bytes into either one T or a
 * List<T>, as IsMutiEntity selects. It keeps the result in _list and then rewrites the expression
 * so its Query<T> root points at that in-memory list. The rewritten expression is compiled and
 * invoked, so Where, Select, Count and similar operators run as LINQ to Objects over the loaded
 * items. Errors are logged, optionally shown, and rethrown as DataAccessException.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Slf;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// ストレージクエリプロバイダ
    /// </summary>
    /// <remarks>
    /// インスタンスは毎回別物扱いとしてください
    /// </remarks>
    public class StorageQueryProvider<T> : QueryProvider, IStorageQueryProvider<T>
    {
        /// <summary>
        /// [属性]ロガーを取得・設定します。
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// [属性]エラー表示を取得・設定します。
        /// </summary>
        [Dependency]
        public IDataAccessErrorMessage Message { get; set; }

        /// <summary>
        /// [属性]ストレージコマンドを取得・設定します。
        /// </summary>
        public IStorageCrudCommands Commands { get; set; }

        /// <summary>
        /// [属性]DB 接続情報を取得・設定します。
        /// </summary>
        public IConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// [属性]ストレージから取り出すキーを取得・設定します。
        /// </summary>
        public Guid Key { get; set; }

        /// <summary>
        /// [属性]呼出元からの要請によって、受け取る DataBase のフィールドタイプを
        /// 複数フィールド化するかどうかを取得・設定します。</summary>
        public bool IsMutiEntity { get; set; }

        /// <summary>
        /// [属性]初期化中のエラーを握り潰すかどうかを取得・設定します。
        /// </summary>
        public bool SupressError { get; set; }

        /// <summary>
        /// オブジェクトのロック用オブジェクト
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// These are the items loaded by the current Execute. VisitConstant reads them, so the list
        /// must be filled before Visit runs.
        /// </summary>
        private List<T> _list;

        /// <summary>
        /// 式を実行します。
        /// </summary>
        /// <param name="expression">呼び出し式</param>
        /// <returns>実行後の結果</returns>
        public override object Execute(Expression expression)
        {
            // _list is written and then read within one call, so concurrent calls must not
            // interleave.
            lock(_lockObject)
            {
                try
                {
                    // The database is read on every execution, including each enumeration of a
                    // Query built on this provider; nothing is kept between calls.
                    _list = ExecuteCommand();
                    // Visit must come after loading, because the rewrite embeds the current _list.
                    expression = Visit(expression);
                    // The result is an enumerable over the list or a single value, depending on
                    // the outermost operator; for example, Count gives an int.
                    return Expression.Lambda(expression).Compile().DynamicInvoke();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "DB エラー: ");

                    if (!SupressError)
                    {
                        Message.Show();
                    }

                    throw new DataAccessException(ex.Message, ex);
                }
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 式の評価結果を実行するためのメソッドです。
        /// </summary>
        /// <returns>結果を返します。</returns>
        private List<T> ExecuteCommand()
        {
            var connectionOpened = false;
            try
            {
                // The return value records whether this call opened the connection, so only such a
                // connection is closed in finally.
                connectionOpened = EnsureConnectionOpen();
                using (var command = new SQLiteCommand())
                {
                    FillSelectCommand(command);

                    var destinations = new List<T>();
                    using (var reader = command.ExecuteReader())
                    {
                        // Only the first row is read, since the key selects one. If no row
                        // matches, the list stays empty: Count then gives 0, while First throws
                        // inside Execute and is wrapped.
                        if(reader.Read())
                        {
                            if(IsMutiEntity)
                            {
                                // The row holds a serialized list. For example, three items stored
                                // together yield three elements here.
                                var rows = Models.Storage.ExtractFrom<List<T>>(reader[0] as byte[]);
                                destinations.AddRange(rows);
                            }
                            else
                            {
                                // reader[0] is the Data column, because the single-row SELECT
                                // returns only Data.
                                var row = Storage.ExtractFrom<T>(reader[0] as byte[]);
                                destinations.Add(row);
                            }
                        }
                    }

                    return destinations;
                }
            }
            finally
            {
                if (connectionOpened)
                {
                    CloseConnection();
                }
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// SELECT を実施
        /// </summary>
        /// <param name="command">Select 対象のコマンド</param>
        private void FillSelectCommand(SQLiteCommand command)
        {
            // The command runs on the shared connection and inside its current transaction.
            command.Connection = ConnectionInfo.Connection;
            command.Transaction = ConnectionInfo.Transaction;
            // Key selects the one row that is loaded; any ID condition inside the expression is
            // evaluated later, over the loaded items.
            Commands.FillSelectCommand(command, Key);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// コネクションを開いていない場合には開きます。
        /// </summary>
        /// <returns>コネクションを開いたときに true</returns>
        private bool EnsureConnectionOpen()
        {
            if (ConnectionInfo.Connection.State != System.Data.ConnectionState.Open)
            {
                ConnectionInfo.Connection.Open();
                return true;
            }

            return false;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// DB 接続を終了させます。
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                // Exceptions from Close are swallowed, so the finally block cannot mask the
                // query's result or its exception.
                ConnectionInfo.Connection.Close();
            }
            catch { }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 特定の定数式への観測用です。
        /// </summary>
        /// <param name="c">定数式</param>
        /// <returns>定数式</returns>
        protected override Expression VisitConstant(ConstantExpression c)
        {
            if (typeof(Query<T>).IsAssignableFrom(c.Type))
            {
                // The Query<T> root is swapped for the in-memory list's expression, so the
                // remaining operators no longer call back into this provider.
                return _list.AsQueryable().Expression;
            }

            // Any other constant, such as a captured value, is left as it is.
            return base.VisitConstant(c);
        }
    }
}
