/*
 * Reads export layout entries from a path the caller gives.
 */
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IHanbaiExportLayoutInfoService
    {
        IEnumerable<HanbaiExportLayoutInfo> Read(string path);
    }
}
