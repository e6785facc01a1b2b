/*
 * Reads the data source and working folder paths from the registry on every property access,
 * throwing DataServiceException when a value is absent.
 */
using Unity;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class EnvironmentLoader : IEnvironmentLoader
    {
        /// <summary>
        /// Set by Unity property injection; it must be assigned before either path property is
        /// read.
        /// </summary>
        [Dependency]
        public IRegistoryService Registory { get; set; }

        public string CurrentRootDirectory
        {
            get
            {
                string path = Registory.ReadString(RegistoryKey.DataDataSource);
                // Only null counts as missing; an empty string is returned as is.
                if (path == null)
                {
                    throw new DataServiceException("レジストリーから事業所ディレクトリーが読み込めませんでした。");
                }
                return path;
            }
        }

        public string SettingWorkDirectory
        {
            get
            {
                string path = Registory.ReadString(RegistoryKey.DataFolder);
                if (path == null)
                {
                    throw new DataServiceException("レジストリーから作業ディレクトリーが読み込めませんでした。");
                }
                return path;
            }
        }

    }
}
