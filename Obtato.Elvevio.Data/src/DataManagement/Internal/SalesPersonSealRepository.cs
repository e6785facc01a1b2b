/*
 * Stores SalesPersonSealWithFrecency entries in List\SalesPersonSeals.dat under the current root.
 * Their frecency values are recomputed on each load and save by OneFileRepository.
 */
using System.Collections.Generic;
using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Data.DataAccess.Parser;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    internal class SalesPersonSealRepository : OneFileRepository<SalesPersonSealWithFrecency>, ISalesPersonSealRepository
    {
        protected override string FilePath
        {
            get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"List\SalesPersonSeals.dat"); }
        }
    }
}
