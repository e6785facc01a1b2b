/*
 * Answers LINQ queries against a key/value storage table and keeps a cache keyed by ID. Execute
 * walks the expression tree to pick up an equality on the element's ID. It then serves that ID
 * from the cache or reads rows through the configured IStorageCrudCommands, turning each Data
 * value into a T and putting it in the cache. Without an ID condition, the whole table is read and
 * the cache is cleared and refilled. Apart from the ID, the expression only decides whether a list
 * or one element is returned. The _id field carries the walk's result to the SQL step, and the
 * lock keeps concurrent calls from sharing it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Slf;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// キーバリューリ・ストレージベースクエリプロバイダクラスです。
    /// </summary>
    public class KeyValueQueryProvider<T> : QueryProvider, IKeyValueQueryProvider<T>
        where T : class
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
        /// [属性]キーバリューリ・キャッシュを取得・設定します。
        /// </summary>
        public IKeyValueDataCache Cache { get; set; }

        /// <summary>
        /// [属性]初期化中のエラーを握り潰すかどうかを取得・設定します。
        /// </summary>
        public bool SupressError { get; set; }

        /// <summary>
        /// オブジェクトのロック用オブジェクト
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// This holds the ID found by the latest walk, or null when the expression had no ID
        /// equality. It only has meaning inside the lock during one Execute call.
        /// </summary>
        private Guid? _id;

        /// <summary>
        /// このクエリプロバイダが式ツリーを実行するときに呼び出されます。
        /// </summary>
        /// <param name="expression">式ツリー。</param>
        /// <returns>結果を返します。</returns>
        public override object Execute(Expression expression)
        {
            // Whole executions are serialized because Visit writes _id and FillSelectCommand reads
            // it; two threads would otherwise overwrite each other's key.
            lock(_lockObject)
            {
                try
                {
                    // _id is reset first, so an ID left over from the previous query cannot narrow
                    // this one.
                    _id = default(Guid?);
                    // The rewritten expression is discarded. The walk runs only for its effect on
                    // _id through VisitBinary.
                    Visit(expression);

                    List<T> value = null;
                    object cachedValue = null;
                    // A cache hit skips the database entirely. For example, x => x.ID == g, with g
                    // already cached, yields a one-element list holding the cached object.
                    if(_id.HasValue && Cache.TryGetValue(_id.Value, out cachedValue))
                    {
                        value = new List<T>();
                        value.Add((T)cachedValue);
                    }
                    else
                    {
                        // On a cache miss, or when there is no ID, the table is queried and the
                        // cache is updated as rows are read.
                        value = ExecuteCommand();
                    }

                    // 戻り値が要素型のメソッド呼び出し (Single, First など) は 1 件として返す
                    var methodExpression = expression as MethodCallExpression;
                    // Queryable.First and Single return T, so they get one element. Any other
                    // method, or a plain enumeration, gets the whole list.
                    if(methodExpression != null && methodExpression.Method.ReturnType == typeof(T))
                    {
                        // First takes the first row, since several can come back when there is
                        // no ID condition; other methods such as Single keep the one-row rule.
                        if(methodExpression.Method.Name.StartsWith("First", StringComparison.Ordinal))
                        {
                            return value.FirstOrDefault();
                        }

                        // An ID lookup matches at most one row, so this yields that row or null.
                        // If several rows come back, SingleOrDefault throws, and the catch below
                        // logs and wraps the error.
                        return value.SingleOrDefault();
                    }
                    else
                    {
                        // The list goes back as loaded; other conditions in the expression are not
                        // applied to it.
                        return value;
                    }
                }
                catch (Exception ex)
                {
                    // Every failure is logged and wrapped the same way, whether it comes from the
                    // walk, the cache, the SQL or the conversion.
                    Logger.Error(ex, "DB エラー: ");

                    // SupressError only hides the user-facing message; the exception is still
                    // thrown.
                    if (!SupressError)
                    {
                        Message.Show();
                    }

                    // Callers only ever see DataAccessException, which carries the original
                    // message and keeps the cause as its inner exception.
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
            // This records whether this call opened the connection. A connection that was already
            // open, for example during a running transaction, then stays open.
            var connectionOpened = false;
            try
            {
                connectionOpened = EnsureConnectionOpen();
                using (var command = new SQLiteCommand())
                {
                    FillSelectCommand(command);

                    var destinations = new List<T>();
                    using (var reader = command.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            // Reading by column name works for both SELECT texts: the all-rows
                            // text returns ID and Data, the single-row text returns Data alone. A
                            // value that is not a byte array reaches ExtractFrom as null because
                            // of the as cast.
                            var row = Storage.ExtractFrom<T>(reader["Data"] as byte[]);
                            destinations.Add(row);
                            // Each row read is stored in the cache, so after an all-rows query the
                            // cache holds every row of the table.
                            Cache.Set(row);
                        }
                    }

                    return destinations;
                }
            }
            finally
            {
                // Only a connection opened by EnsureConnectionOpen is closed here.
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
            // The command uses the shared connection and its current transaction, so it reads
            // through the same session as pending writes.
            command.Connection = ConnectionInfo.Connection;
            command.Transaction = ConnectionInfo.Transaction;

            if(!_id.HasValue)
            {
                // ID の条件がない場合は全件を取得し、キャッシュを作り直す。
                Commands.FillSelectAllCommand(command);
                // The cache is cleared before the reader runs, so if the read fails the cache is
                // left empty rather than partly refilled.
                Cache.Clear();
                return;
            }

            // This is a keyed select. The row found is added to the cache without clearing the
            // other entries.
            Commands.FillSelectCommand(command, _id.Value);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// コネクションを開いていない場合には開きます。
        /// </summary>
        /// <returns>コネクションを開いたときに true</returns>
        private bool EnsureConnectionOpen()
        {
            // Any state other than Open leads to an Open call; the true result tells the caller to
            // close the connection afterwards.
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
                // Exceptions from Close are swallowed, so the finally block cannot replace the
                // query's result or its original exception.
                ConnectionInfo.Connection.Close();
            }
            catch { }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 特定の式ノードへの観測用です。
        /// </summary>
        /// <param name="b">2 値演算子</param>
        /// <returns>受け取った式そのものを返します。</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        protected override Expression VisitBinary(BinaryExpression b)
        {
            // 等値演算子の片側が ID のメンバーアクセスであれば、
            // もう片側の値を ID の検索条件として保持する
            if(b.NodeType == ExpressionType.Equal)
            {
                // Either side may hold the ID, so x.ID == g and g == x.ID both set _id to g.
                if(IsID(b.Left))
                {
                    _id = GetID(b.Right);
                }
                else if(IsID(b.Right))
                {
                    _id = GetID(b.Left);
                }
            }

            // Child nodes are still visited, so in x.ID == a && x.ID == b the right-hand equality
            // is visited last and b ends up in _id.
            return base.VisitBinary(b);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 対象のノードが検索条件キーかどうかを判別します。
        /// </summary>
        /// <param name="expression">メンバーアクセス式</param>
        /// <returns>対象が検索条件キー（DataBase 用なので、決め打ちで ID）な場合 true。それ以外は false。</returns>
        private static bool IsID(Expression expression)
        {
            var m = expression as MemberExpression;
            // Only a member named ID read directly off the lambda parameter counts. For example,
            // x.Parent.ID or a captured local named ID does not match.
            return m != null && m.Member.Name == "ID" &&
                m.Expression.NodeType == ExpressionType.Parameter;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 式を評価して ID の値を取得します。
        /// </summary>
        /// <param name="expression">値を表す式</param>
        /// <returns>評価結果が定数式になった場合はその ID。ならなかった場合は null</returns>
        private static Guid? GetID(Expression expression)
        {
            // Evaluate compiles and runs the non-ID side, so captured locals and method calls
            // resolve to their values at the time the query runs.
            var constantExpression = Evaluate(expression) as ConstantExpression;
            if(constantExpression == null)
            {
                return null;
            }
            else
            {
                // The value is unboxed as a Guid, so the other side of the equality must evaluate
                // to a Guid.
                return (Guid)constantExpression.Value;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 指定式を評価して結果を返す
        /// </summary>
        /// <param name="e">評価する式</param>
        /// <returns>評価後の式</returns>
        private static Expression Evaluate(Expression e)
        {
            // A constant is returned as it is, which avoids compiling a delegate.
            if (e.NodeType == ExpressionType.Constant)
            {
                return e;
            }

            var lambda = Expression.Lambda(e);   
            var fn = lambda.Compile();
            // The computed value is wrapped with the node's static type. For example, a closure
            // field holding g becomes Constant(g) of type Guid.
            return Expression.Constant(fn.DynamicInvoke(null), e.Type);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 特定のメンバーアクセス式への観測用
        /// </summary>
        /// <param name="m">メンバーアクセス式</param>
        /// <returns>観測され、加工された場合は加工後のメンバーアクセス式。そうでなければ入力式そのまま(引数経由で受け取った式そのもの)</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        protected override Expression VisitMember(MemberExpression m)
        {
            // The node passes through unchanged, visited exactly as the base visitor does it.
            return base.VisitMember(m);
        }
    }
}
