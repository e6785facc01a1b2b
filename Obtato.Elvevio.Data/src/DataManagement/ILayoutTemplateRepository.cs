/*
 * ILayout repository that can also fetch a system standard layout by Guid.
 */
using System;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface ILayoutTemplateRepository : IElvevioRepository<ILayout>
    {
        ILayout GetSystemStandardLayout(Guid id);
    }
}
