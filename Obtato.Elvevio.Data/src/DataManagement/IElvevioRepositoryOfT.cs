/*
 * Typed repository that gives a queryable view of T plus add, delete and mark-modified operations
 * on single entities.
 */
using System.Linq;
using System.Linq.Expressions;
using Unity;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IElvevioRepository<T> : IElvevioRepository
    {
        IQueryable<T> GetQuery();

        void Add(T entity);
        void Delete(T entity);
        void SetModified(T entity);
    }
}
