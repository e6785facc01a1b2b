/*
 * Runs LINQ queries and wraps each outcome in a Maybe instead of letting exceptions escape. A
 * PoorResultException carrying a list is treated as partial data: its Result is used and the
 * exception is kept on the Maybe. When no item can be obtained, EnsureItemImpl creates a default
 * one and adds it to the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    internal class ContextHelperImpl : IContextHelperImpl
    {
        public Maybe<T> EnsureItemImpl<T>(IElvevioRepository<T> repo, IQueryable<T> query) where T : new()
        {
            try
            {
                T item;
                PoorResultException<List<T>> prEx = null;

                try
                {
                    // First throws InvalidOperationException on an empty sequence, and the outer
                    // catch turns that into a newly created default item.
                    item = query.First();
                }
                catch (PoorResultException<List<T>> e)
                {
                    // If Result is empty, First throws here as well, and the outer catch then
                    // creates the default item.
                    item = e.Result.First();
                    prEx = e;
                }

                return new Maybe<T>()
                    {
                        IsOk = true,
                        Object = item,
                        Exception = prEx
                    };
            }
            catch (Exception e)
            {
                T item = new T();
                IRestoreable res = item as IRestoreable;
                if ( res != null )
                {
                    res.RestoreDefault();
                }
                
                // The new item is added to the repository and also returned, so the caller gets an
                // object even though IsOk is false.
                repo.Add(item);

                return new Maybe<T>()
                {
                    IsOk = false,
                    Exception = e,
                    Object = item,
                };
            }
        }

        public Maybe<T> TryFirstImpl<T>(IQueryable<T> query)
        {
            try
            {
                T item;
                PoorResultException<List<T>> prEx = null;

                try
                {
                    // The null test only has effect when T is a reference or nullable type; it
                    // turns an empty query into DataNotFoundException, so the outer catch returns
                    // IsOk false with no Object.
                    item = query.FirstOrDefault();
                    if (item == null)
                    {
                        throw new DataNotFoundException();
                    }
                }
                catch (PoorResultException<List<T>> e)
                {
                    item = e.Result.First();
                    prEx = e;
                }

                return new Maybe<T>()
                {
                    IsOk = true,
                    Object = item,
                    Exception = prEx
                };
            }
            catch (Exception e)
            {
                return new Maybe<T>()
                {
                    IsOk = false,
                    Exception = e
                };
            }
        }

        public Maybe<List<T>> TryListImpl<T>(IQueryable<T> query)
        {
            try
            {
                var rt = query.ToList();
                return new Maybe<List<T>>()
                {
                    IsOk = true,
                    Object = rt
                };
            }
            catch (PoorResultException<List<T>> e)
            {
                // Partial data here gives IsOk false with the exception's list as Object, whereas
                // TryFirstImpl and EnsureItemImpl report a PoorResultException as IsOk true.
                return new Maybe<List<T>>()
                {
                    IsOk = false,
                    Object = e.Result,
                    Exception = e
                };
            }
            catch (Exception e)
            {
                // Object is an empty list rather than null, so callers can enumerate it without a
                // check.
                return new Maybe<List<T>>()
                {
                    IsOk = false,
                    Exception = e,
                    Object = new List<T>()
                };
            }
        }
    }
}
