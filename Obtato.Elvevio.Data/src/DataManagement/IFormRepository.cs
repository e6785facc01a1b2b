/*
 * Form repository that queries FormProxy objects, takes IForm for add and delete, and can mark a
 * form as unmodified.
 */
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IFormRepository : IElvevioRepository
    {
        IQueryable<FormProxy> GetQuery();
        void Add(IForm entity);
        void Delete(IForm entity);
        void SetUnModified(IForm form);
    }
}
