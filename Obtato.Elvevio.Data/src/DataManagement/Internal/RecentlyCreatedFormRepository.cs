/*
 * Stores RecentlyCreatedForm entries in History\RecentlyCreated.dat under the current root. The
 * path is rebuilt on each access, and loading and saving come from OneFileRepository.
 */
using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Data.DataAccess.Parser;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    internal class RecentlyCreatedFormRepository : OneFileRepository<RecentlyCreatedForm>, IRecentlyCreatedFormRepository
    {
        protected override string FilePath
        {
            get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"History\RecentlyCreated.dat"); }
        }
    }
}
