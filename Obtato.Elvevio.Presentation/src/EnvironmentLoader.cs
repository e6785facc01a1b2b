using System;
using System.IO;
using Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// The layouter's data folders: its data lives in the host product, so the working root is
    /// the temporary layout-template folder that the environment's Image path already uses.
    /// The folder is created here when missing.
    /// </summary>
    public class EnvironmentLoader : IEnvironmentLoader
    {
        public EnvironmentLoader()
        {
            try
            {
                Directory.CreateDirectory(Path.Combine(SettingWorkDirectory, CurrentRootDirectory));
            }
            catch (Exception)
            {
                // Left to the safe-mode check of the main window.
            }
        }

        public string CurrentRootDirectory
        {
            get { return Obtato.Elvevio.Domain.Properties.Resources.Folder_TempLayoutTemplate; }
        }

        public string SettingWorkDirectory
        {
            get { return Path.GetTempPath(); }
        }
    }
}
