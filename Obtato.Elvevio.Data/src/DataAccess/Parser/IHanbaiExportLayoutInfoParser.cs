/*
 * Writes a sequence of HanbaiExportLayoutInfo to a file path and reads that file back as a list.
 */
using Slf;
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;
using Unity;
using Obtato.Elvevio.Data.AOP;

namespace Obtato.Elvevio.Data.DataAccess.Parser
{
    public interface IHanbaiExportLayoutInfoParser
    {
        void Write(IEnumerable<HanbaiExportLayoutInfo> models, string filepath);
        List<HanbaiExportLayoutInfo> Read(string filepath);
    }
}
