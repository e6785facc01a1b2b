/*
 * Stores Statics entries in History\Statics.dat under the current root, using OneFileRepository
 * for loading and saving.
 */
namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    using System.IO;
    using Obtato.Elvevio.Domain;
    using Obtato.Elvevio.Domain.Model;
    using Obtato.Elvevio.Data.DataAccess.Linq;
    using Obtato.Elvevio.Data.DataAccess.Parser;

    internal class StaticsRepository : OneFileRepository<Statics>, IStaticsRepository
    {
        protected override string FilePath
        {
            get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"History\Statics.dat"); }
        }

        /// <summary>
        /// Once the list holds an entry, Load skips reading the file, so an entity added earlier is
        /// returned without the file's contents.
        /// </summary>
        protected override bool IsOneEntity
        {
            get
            {
                return true;
            }
        }
    }
}
