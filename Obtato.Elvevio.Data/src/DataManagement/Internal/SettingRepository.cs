/*
 * Stores Setting entries in Setting\Setting.dat under the current root, using OneFileRepository
 * for loading and saving.
 */
namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    using System.IO;
    using Obtato.Elvevio.Data.DataAccess.Linq;
    using Obtato.Elvevio.Domain;
    using Obtato.Elvevio.Domain.Model;

    internal class SettingRepository : OneFileRepository<Setting>, ISettingRepository
    {
        protected override string FilePath
        {
            get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"Setting\Setting.dat"); }
        }

        /// <summary>
        /// Once the list holds a setting, Load stops reading the file and returns the list as it
        /// is.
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
