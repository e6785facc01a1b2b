namespace Obtato.Seikyu.Model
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
        /// 請求書作成をワーキングディレクトリに持つディレクトリ
        /// </summary>
        string SettingWorkDirectory { get; }
    }
}
