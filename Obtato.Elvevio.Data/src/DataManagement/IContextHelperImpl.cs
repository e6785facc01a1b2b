/*
 * Runs a query for its first item or its whole list, each wrapped in Maybe. EnsureItemImpl also
 * takes the repository and needs a T with a parameterless constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Obtato.Elvevio.Data.DataAccess.Linq;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IContextHelperImpl
    {
        Maybe<T> EnsureItemImpl<T>(IElvevioRepository<T> repo, IQueryable<T> query) where T : new();
        Maybe<T> TryFirstImpl<T>(IQueryable<T> query);
        Maybe<List<T>> TryListImpl<T>(IQueryable<T> query);
    }
}
