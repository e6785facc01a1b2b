/*
 * Base for the LINQ providers here. New expressions become OrderedQuery objects of the
 * expression's element type. All three execute entry points run through the injected
 * DataReadErrorHandler, so subclasses only supply ExecuteImpl and ExecuteEnumerableImpl and any
 * error they raise reaches callers as a DataReadException. The IQueryProvider members are
 * implemented explicitly, so they are reachable only through the interface. The class also derives
 * from ExpressionVisitor, so subclasses can walk the expression tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Unity;
using System.Collections.Concurrent;
using Obtato.Elvevio.Data.AOP;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    internal abstract class QueryProvider : ExpressionVisitor, IQueryProviderEx
    {
        #region IQueryProvider メンバー

        IQueryable<S> IQueryProvider.CreateQuery<S>(Expression expression)
        {
            return (IQueryable<S>)CreateQuery(expression);
        }

        IQueryable IQueryProvider.CreateQuery(Expression expression)
        {
            return CreateQuery(expression);
        }

        protected virtual IQueryable CreateQuery(Expression expression)
        {
            Type elementType = TypeSystem.GetElementType(expression.Type);
            try
            {
                // The element type comes from the expression's type. For example,
                // IQueryable<string> gives string, and reflection then builds OrderedQuery<string>
                // from this provider and the expression.
                return (IQueryable)Activator.CreateInstance(typeof(OrderedQuery<>).MakeGenericType(elementType), new object[] { this, expression });
            }
            catch (TargetInvocationException tie)
            {
                // Activator wraps a constructor's exception in TargetInvocationException.
                // Rethrowing the inner exception gives callers the actual error type.
                throw tie.InnerException;
            }
        }

        S IQueryProvider.Execute<S>(Expression expression)
        {
            // The cast to S happens inside the handler, so a wrong result type also surfaces as a
            // logged DataReadException.
            return ErrorHandler.Invoke(() => (S)ExecuteImpl(expression));
        }

        /// <summary>
        /// Unity injects this after construction. Every Execute path calls it, so it must be set
        /// before any query runs.
        /// </summary>
        [Dependency]
        public DataReadErrorHandler ErrorHandler { get; set; }

        object IQueryProvider.Execute(Expression expression)
        {
            return ErrorHandler.Invoke(() => ExecuteImpl(expression));
        }

        #endregion

        #region IQueryProviderEx メンバー

        IEnumerable IQueryProviderEx.ExecuteEnumerable(Expression expression)
        {
            return ErrorHandler.Invoke(() => ExecuteEnumerableImpl(expression));
        }

        /// <summary>
        /// Subclasses compute the raw result here. Exceptions they throw are converted by the
        /// explicit Execute wrappers above.
        /// </summary>
        public abstract object ExecuteImpl(Expression expression);

        public abstract IEnumerable ExecuteEnumerableImpl(Expression expression);

        #endregion
    }
}
