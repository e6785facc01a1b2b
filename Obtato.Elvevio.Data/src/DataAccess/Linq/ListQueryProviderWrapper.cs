/*
 * Holds the condition item used by the form query provider, a provider that runs queries over a
 * list loaded into memory, and the queryable type that roots those queries. OrderedQuery<T> starts
 * as a constant node that points at itself. When a query runs, ListQueryProviderWrapper loads the
 * whole list, replaces that constant with the loaded list's queryable expression, and lets LINQ to
 * Objects run the rewritten query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Obtato.Elvevio.Data.AOP;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    /// <summary>
    /// One parsed condition: the constant taken from the query and the comparison applied to it.
    /// </summary>
    internal class SearchItem
    {
        public object RawValue { get; set; }
        public OperatorType SearchType { get; set; }
    }


    internal class ListQueryProviderWrapper<T> : QueryProvider, IListQueryProviderWrapper<T>
    {
        /// <summary>
        /// ファイル読込み.
        /// </summary>
        public ISimpleLoader<T> Loader { get; set; }

        /// <summary>
        /// Set at the start of each execution and read by VisitConstant, so the list must be loaded
        /// before Visit runs.
        /// </summary>
        private Maybe<List<T>> maybe;

        public override object ExecuteImpl(Expression expression)
        {
            this.maybe = Loader.Load();

            expression = Visit(expression);
            var result = maybe.Object.AsQueryable().Provider.Execute(expression);

            // The query has already run against the loaded list; when the load was not fully
            // successful, a PoorResultException carries the partial list and the collected errors
            // instead of returning the result.
            if (maybe.IsOk)
            {
                return result;
            }
            else
            {
                throw new PoorResultException<List<T>> { Result = maybe.Object, Exceptions = (MultiException)maybe.Exception };
            }
        }

        public override IEnumerable ExecuteEnumerableImpl(Expression expression)
        {
            this.maybe = Loader.Load();

            expression = Visit(expression);
            // CreateQuery only builds the query; its elements are produced when the caller
            // enumerates it.
            var result = maybe.Object.AsQueryable().Provider.CreateQuery(expression);

            if (maybe.IsOk)
            {
                return result;
            }
            else
            {
                throw new PoorResultException<List<T>> { Result = maybe.Object, Exceptions = (MultiException)maybe.Exception };
            }
        }

        protected override Expression VisitConstant(ConstantExpression c)
        {
            // Any OrderedQuery<T> constant is treated as the query root and swapped for the loaded
            // list's expression.
            if (typeof(OrderedQuery<T>).IsAssignableFrom(c.Type))
            {
                return maybe.Object.AsQueryable().Expression;
            }
            return base.VisitConstant(c);
        }
    }


    public class OrderedQuery<T> : IOrderedQueryable<T>
    {
        private IQueryProviderEx _provider;
        private Expression _expression;

        public OrderedQuery(IQueryProviderEx provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            this._provider = provider;
            // The root expression is a constant holding this query, which providers recognise as
            // the source to replace.
            this._expression = Expression.Constant(this);
        }

        public OrderedQuery(IQueryProviderEx provider, Expression expression)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }
            // An expression of type IQueryable<T> or IOrderedQueryable<T> passes; a scalar or
            // differently typed result is rejected.
            if (!typeof(IQueryable<T>).IsAssignableFrom(expression.Type))
            {
                throw new ArgumentOutOfRangeException("expression");
            }

            this._provider = provider;
            this._expression = expression;
        }

        Expression IQueryable.Expression { get { return this._expression; } }
        Type IQueryable.ElementType { get { return typeof(T); } }
        IQueryProvider IQueryable.Provider { get { return this._provider; } }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // The provider's result must implement IEnumerable<T>; otherwise the as-cast yields
            // null and the GetEnumerator call throws.
            return (this._provider.ExecuteEnumerable(this._expression) as IEnumerable<T>).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._provider.ExecuteEnumerable(this._expression).GetEnumerator();
        }
    }
}
