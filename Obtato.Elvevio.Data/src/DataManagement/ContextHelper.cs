/*
 * Static facade that resolves one IContextHelperImpl from a Unity container and forwards each
 * query helper call to it; Initialize must run before any other member, because _instance stays
 * null until then.
 */
using System.Collections.Generic;
using System.Linq;
using Obtato.Elvevio.Domain.Model;
using Unity;

namespace Obtato.Elvevio.Data.DataManagement
{
    public static class ContextHelper
    {
        static IContextHelperImpl _instance;

        public static void Initialize(IUnityContainer container)
        {
            _instance = container.Resolve<IContextHelperImpl>();
        }

        public static Maybe<List<T>> TryList<T>(IQueryable<T> query)
        {
            return _instance.TryListImpl(query);
        }

        /// <summary>
        /// Declared as an extension method, so callers can write query.TryFirst().
        /// </summary>
        public static Maybe<T> TryFirst<T>(this IQueryable<T> query)
        {
            return _instance.TryFirstImpl(query);
        }

        public static Maybe<T> EnsureItem<T>(IElvevioRepository<T> repo, IQueryable<T> query) where T : new()
        {
            return _instance.EnsureItemImpl(repo, query);
        }
    }
}
