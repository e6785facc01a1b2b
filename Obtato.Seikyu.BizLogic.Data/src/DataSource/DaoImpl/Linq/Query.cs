/*
 * This is the IQueryable<T> handed to LINQ callers; it holds only a provider and an expression and
 * does no work itself. Queryable operators call the provider's CreateQuery to wrap a larger
 * expression in a new Query. Enumeration calls the provider's Execute with the full expression.
 * The root instance's expression is a constant pointing at itself, which the providers look for
 * and replace with their real data source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// クエリクラスです。
    /// </summary>
    /// <typeparam name="T">要素の型</typeparam>
    internal class Query<T> : IQueryable<T>, IOrderedQueryable<T>
    {
        /// <summary>
        /// This is set once by a constructor and is never null.
        /// </summary>
        private IQueryProvider _provider;
        /// <summary>
        /// For a root instance this is Constant(this). For a derived query it is the operator call
        /// chain built on that root.
        /// </summary>
        private Expression _expression;

        //---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        public Query(IQueryProvider provider)
        {
            // Both constructors reject a null provider, so enumeration can always call Execute.
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            _provider = provider;
            // The root's expression is a Constant node typed Query<T>; VisitConstant in
            // StorageQueryProvider and LinqTableQueryProviderInterceptor matches exactly this
            // node.
            _expression = Expression.Constant(this);
        }


        //---------------------------------------------------------------------
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <param name="expression">式</param>
        public Query(IQueryProvider provider, Expression expression)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            // This rejects, for example, an expression of type IQueryable<string> passed to a
            // Query<int>, before anything is stored.
            if (!typeof(IQueryable<T>).IsAssignableFrom(expression.Type))
            {
                throw new ArgumentOutOfRangeException("expression");
            }

            _provider = provider;
            _expression = expression;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 式を取得します。
        /// </summary>
        Expression IQueryable.Expression
        {
            get
            {
                return _expression;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// プロバイダ型を取得します。
        /// </summary>
        Type IQueryable.ElementType
        {
            get
            {
                return typeof(T);
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// プロバイダを取得します。
        /// </summary>
        IQueryProvider IQueryable.Provider
        {
            get
            {
                return _provider;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 列挙子を取得します。
        /// </summary>
        /// <returns>列挙子</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Each call re-executes the whole expression through the provider, so enumerating
            // twice queries twice. The provider must return an IEnumerable<T>, or the cast throws.
            return ((IEnumerable<T>)_provider.Execute(_expression)).GetEnumerator();
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 列挙子を取得します。
        /// <remarks>このメソッドが呼ばれて、実行になる</remarks>
        /// </summary>
        /// <returns>列挙子</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic callers take the same path: a fresh Execute and a cast to IEnumerable.
            return ((IEnumerable)_provider.Execute(_expression)).GetEnumerator();
        }
    }
}
