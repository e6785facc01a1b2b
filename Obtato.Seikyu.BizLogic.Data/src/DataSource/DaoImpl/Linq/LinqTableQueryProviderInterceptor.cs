/*
 * Redirects LINQ queries written against Query<T> to a LINQ to SQL table of the DataContext in
 * Context. Execute rewrites the expression so its Query<T> root becomes Context.GetTable<T>(),
 * then compiles and invokes it. IQueryable<T> results are materialized into a list, so the
 * database is read inside the lock and inside the error handling. Failures are logged, optionally
 * shown to the user, and rethrown as DataAccessException. Context must be set before any query
 * runs.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Slf;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// LINQ Table ベースクエリプロバイダインターセプタクラスです。
    /// </summary>
    /// <typeparam name="T">エンティティの型</typeparam>
    /// <remarks>
    /// インスタンスは毎回別物扱いとしてください
    /// </remarks>
    public class LinqTableQueryProviderInterceptor<T> : QueryProvider, ILinqTableQueryProviderInterceptor<T>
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
        /// 初期化中のエラーを握り潰します
        /// </summary>
        public bool SupressError { get; set; }

        /// <summary>
        /// 文脈を取得・設定します。
        /// </summary>
        public DataContext Context { get; set; }

        /// <summary>
        /// オブジェクトのロック用オブジェクト
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// 式を実行します。
        /// </summary>
        /// <param name="expression">式</param>
        /// <returns>実行後の結果</returns>
        public override object Execute(Expression expression)
        {
            // One execution at a time per instance, with the rewrite, invocation and
            // materialization all inside the lock.
            lock(_lockObject)
            {
                try
                {
                    // クエリの定数をテーブルの式に置き換える
                    expression = Visit(expression);

                    // Invoking the rewritten tree hands it to the LINQ to SQL provider, which
                    // builds the SQL.
                    var value = Expression.Lambda(expression).Compile().DynamicInvoke();
                    var query = value as IQueryable<T>;
                    if (query == null)
                    {
                        // Scalars such as counts, single elements, and queries with another
                        // element type come back exactly as invoked.
                        return value;
                    }
                    else
                    {
                        // ToList forces the SQL to run now, so database errors reach the catch
                        // below instead of surfacing later during enumeration.
                        return query.ToList();
                    }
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
        /// 特定の定数式への観測用です。
        /// </summary>
        /// <param name="c">定数式</param>
        /// <returns>定数式</returns>
        protected override Expression VisitConstant(ConstantExpression c)
        {
            // This matches the constant that a root Query<T> puts in its own expression, so the
            // whole query is rebased onto the table.
            if (typeof(Query<T>).IsAssignableFrom(c.Type))
            {
                return Context.GetTable<T>().AsQueryable().Expression;
            }

            return base.VisitConstant(c);
        }
    }
}
