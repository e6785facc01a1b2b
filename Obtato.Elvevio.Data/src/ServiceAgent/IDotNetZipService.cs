/*
 * Contract taking an archive file name with a target directory for Archive and Extract, and only
 * the archive name for GetExtractedRoot.
 */
using System.IO.Compression;
using Unity;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// アーカイブの作成と展開を行う。
    /// </summary>
    public interface IDotNetZipService
    {
        void Archive(string archiveFileName, string targetDir);
        void Extract(string archiveFileName, string targetDir);
        string GetExtractedRoot(string archiveFileName);
    }
}
