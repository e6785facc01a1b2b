/*
 * Base class for the custom LINQ providers. It implements IQueryProvider and derives from
 * ExpressionVisitor, so subclasses can inspect or rewrite the query tree inside their Execute.
 * Query building is handled here: each expression is wrapped in a Query of its element type with
 * this provider attached. Executing is left to the abstract Execute. Both the generic and the
 * non-generic interface calls funnel into these same two methods.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// クエリプロバイダクラスです。
    /// </summary>
    public abstract class QueryProvider : ExpressionVisitor, IQueryProvider
    {
        //---------------------------------------------------------------------
        /// <summary>
        /// このクラスを継承したクラスでは、実行するときのハンドルを上書きします。
        /// </summary>
        /// <param name="expression">式</param>
        /// <returns>結果</returns>
        public abstract object Execute(Expression expression);

        //---------------------------------------------------------------------
        /// <summary>
        /// クエリビルド用メソッドです。
        /// </summary>
        /// <typeparam name="S">結果</typeparam>
        /// <param name="expression">式</param>
        /// <returns>クエリ</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        IQueryable<S> IQueryProvider.CreateQuery<S>(Expression expression)
        {
            // The cast goes through object because the reflected instance is typed only as
            // IQueryable. It succeeds when S is the element type found for the expression.
            return (IQueryable<S>)(object)CreateQuery(expression);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// クエリビルド用メソッドです。
        /// </summary>
        /// <param name="expression">式</param>
        /// <returns>クエリ</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1407", Justification = "parantheses is clears. You should memorize operation rank.")]
        IQueryable IQueryProvider.CreateQuery(Expression expression)
        {
            // This returns the untyped Query built by the shared virtual method, which subclasses
            // may override.
            return this.CreateQuery(expression);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// クエリビルド用メソッドです。
        /// </summary>
        /// <param name="expression">式</param>
        /// <returns>Linq Query</returns>
        protected virtual IQueryable CreateQuery(Expression expression)
        {
            // For an expression of type IQueryable<Customer>, the element type found is Customer,
            // which gives a Query<Customer>.
            Type elementType = TypeSystem.GetElementType(expression.Type);
            try
            {
                // Reflection is needed because the element type is known only at run time. The
                // two-argument constructor checks the expression against that type.
                return (IQueryable)Activator.CreateInstance(typeof(Query<>).MakeGenericType(elementType), new object[] { this, expression });
            }
            catch (TargetInvocationException tie)
            {
                // The reflection wrapper is removed, so the caller sees the constructor's own
                // ArgumentNullException or ArgumentOutOfRangeException.
                throw tie.InnerException;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// クエリ実行
        /// </summary>
        /// <typeparam name="S">結果</typeparam>
        /// <param name="expression">式</param>
        /// <returns>結果</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        S IQueryProvider.Execute<S>(Expression expression)
        {
            // The untyped result is cast to S, so Execute must return something castable to it,
            // for example an int for Count.
            return (S)this.Execute(expression);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// クエリ実行
        /// </summary>
        /// <param name="expression">式</param>
        /// <returns>結果</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Reviewed. Suppression is OK here.")]
        object IQueryProvider.Execute(Expression expression)
        {
            // Non-generic callers get the result without any cast.
            return this.Execute(expression);
        }
    }
}
