namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 「.NETライブラリのZip圧縮」を実行する
    /// </summary>
    public interface IDotNetZipService
    {
        /// <summary>
        /// zipアーカイブを作成する
        /// </summary>
        /// <param name="archiveFileName">作成するアーカイブのパス</param>
        /// <param name="targetDir">アーカイブ化するファイルが入っているフォルダ</param>
        void Archive(string archiveFileName, string targetDir);

        /// <summary>
        /// zipアーカイブを解凍処理
        /// </summary>
        /// <param name="archiveFileName">アーカイブするファイルのパス</param>
        /// <param name="targetDir">解凍したファイルを出力するフォルダのパス</param>
        /// <param name="isSjis">日本語ファイル名Shift_JIS機種依存文字を使う場合true</param>
        /// <returns></returns>
        string[] Extract(string archiveFileName, string targetDir, bool isSjis = false);
    }
}
