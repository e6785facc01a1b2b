/*
 * Stores GeneralInput entries for sales persons in List\SalesPersons.dat under the current root.
 * The path is rebuilt on each access, and loading and saving come from OneFileRepository.
 */
using System.Collections.Generic;
using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Data.DataAccess.Linq;
using Obtato.Elvevio.Data.DataAccess.Parser;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    internal class SalesPersonRepository : OneFileRepository<GeneralInput>, ISalesPersonRepository
    {
        protected override string FilePath
        {
            get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"List\SalesPersons.dat"); }
        }

    }
}
