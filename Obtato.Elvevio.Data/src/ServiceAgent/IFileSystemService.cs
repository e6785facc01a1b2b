/*
 * Copy comes with and without an overwrite flag. WriteAllText takes a file and the text to write,
 * named encData.
 */
using Slf;
using Unity;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// ファイルのコピーと書き込みを一手に引き受けるクラス。
    /// AOPによって包まれており、ファイルが操作できない場合はExceptionが発生する。
    /// </summary>
    public interface IFileSystemService
    {
        void Copy(string sourceFileName, string destFileName);
        void Copy(string sourceFileName, string destFileName, bool overwrite);
        void WriteAllText(string file, string encData);
    }
}
