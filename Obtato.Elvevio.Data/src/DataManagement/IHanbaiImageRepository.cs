/*
 * ImageInfo repository that can also clear its cache and be initialized from a supplied list.
 */
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IHanbaiImageRepository : IImageRepository, IElvevioRepository<ImageInfo>
    {
        void ClearCache();
        void Initialize(IEnumerable<ImageInfo> list);
    }
}
