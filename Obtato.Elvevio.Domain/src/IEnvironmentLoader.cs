namespace Obtato.Elvevio.Domain
{
    /// <summary>
    /// Gives the base directories that the environment paths are built from.
    /// </summary>
    public interface IEnvironmentLoader
    {
        /// <summary>
        /// 現在のルートディレクトリ
        /// </summary>
        string CurrentRootDirectory { get; }

        /// <summary>
        /// 作業ディレクトリ
        /// </summary>
        string SettingWorkDirectory { get; }
    }
}
