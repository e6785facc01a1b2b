/*
 * Adds to path-based ILayout loading a read by Guid and serial id, plus insert, update and delete
 * by serial id. Each save takes a comment and a list of image Guids.
 */
using System;
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IHanbaiLayoutTemplateRepository : IDirectFileLoader<ILayout>
    {
        ILayout Read(Guid layoutId, int serialId);
        void Insert(ILayout entity, string comment, List<Guid> imageIdList);
        void Update(int serialId, ILayout entity, string comment, List<Guid> imageIdList);
        void Delete(int serialId);
    }
}
