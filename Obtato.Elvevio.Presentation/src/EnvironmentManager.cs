/*
 * Supplies the process command-line arguments, executable path first, behind IEnvironmentManager.
 */
using System;
using System.Windows;

namespace Obtato.Elvevio.Presentation
{
    public class EnvironmentManager : IEnvironmentManager
    {
        public string[] GetCommandLineArgs()
        {
            return Environment.GetCommandLineArgs();
        }
    }
}
