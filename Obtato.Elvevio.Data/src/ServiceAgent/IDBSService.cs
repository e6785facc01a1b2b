/*
 * IsDbsRunning lets a caller check the state that ShowBrowser needs. RunBackup takes the backup
 * file name.
 */
namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// DBSを起動し、コンポーネント設定・バックアップを行うサービス
    /// </summary>
    public interface IDBSService
    {
        void RunComSetting();
        void RunBackup(string fileName);
        void ShowBrowser(); // 暗黙の前提として、DBSServiceが起動されていないといけない
        bool IsDbsRunning();
    }
}
