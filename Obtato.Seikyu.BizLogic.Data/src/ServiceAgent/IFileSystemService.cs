using System.Collections.Generic;
using System.IO;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ファイルシステムのサービス
    /// </summary>
    public interface IFileSystemService
    {
        #region ファイルに対する機能

        /// <summary>
        /// 既定のパラメータのファイルをコピーする
        /// </summary>
        /// <param name="sourceFileName"> コピー元ファイル名</param>
        /// <param name="destFileName">コピー先ファイル名</param>
        void Copy(string sourceFileName, string destFileName);

        /// <summary>
        /// ファイルをコピーする。
        /// </summary>
        /// <param name="sourceFileName"> コピー元ファイル名</param>
        /// <param name="destFileName">コピー先ファイル名</param>
        /// <param name="overwrite"> 同一ファイルが存在している場合、上書きする場合は true。上書きしない場合は false。</param>
        void Copy(string sourceFileName, string destFileName, bool overwrite);

        /// <summary>
        /// 既定のパラメータのファイルを移動する
        /// </summary>
        /// <param name="sourceFileName"> 移動元ファイル名</param>
        /// <param name="destFileName">移動先ファイル名</param>
        void Move(string sourceFileName, string destFileName);

        /// <summary>
        ///ファイルを移動する
        /// </summary>
        /// <param name="sourceFileName"> 移動元ファイル名</param>
        /// <param name="destFileName">移動先ファイル名</param>
        /// <param name="overwrite"> 同一ファイルが存在している場合、上書きする場合は true。上書きしない場合は false。</param>
        void Move(string sourceFileName, string destFileName, bool overwrite);

        /// <summary>
        /// ファイルを作成し、指定したパスに文字列を書き込みます。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <param name="contents">書き込む文字列</param>
        void WriteAllText(string path,string contents);
        #endregion

        #region ディレクトリーに対する機能

        /// <summary>
        /// 引数で指定されたディレクトリが存在するか。
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <returns>ディレクトリが存在するなら true。それ以外なら false。</returns>
        bool DirectoryExists(string path);

        /// <summary>
        /// 指定したパス上のすべてのディレクトリおよびサブディレクトリを作成します
        /// </summary>
        /// <param name="path"> 作成するディレクトリのパス</param>
        void DirectoryCreateDirectory(string path);

        /// <summary>
        /// 指定したパスのディレクトリと，その中にある全ファイル削除をする。
        /// </summary>
        /// <param name="path">削除するディレクトリのパス</param>
        /// <param name="recursive"> ディレクトリ,ファイルを再帰的に削除する場合はtrue。それ以外はフォルダ,ファイルを削除し完全に実施する場合はfalse</param>
        void DirectoryDelete(string path, bool recursive);

        /// <summary>
        /// 指定したパスの親ディレクトリの DirectoryInfo オブジェクトを返す。
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        /// <returns>指定したパスの親ディレクトリのDirectoryInfoオブジェクト</returns>
        DirectoryInfo DirectoryGetParent(string path);
        #endregion

        #region ファイルに対する機能

        /// <summary>
        /// 引数で指定されたバイナリのファイルを作成する
        /// </summary>
        /// <param name="path"> ファイルのパス</param>
        /// <param name="bytes">書き込むバイナリ配列</param>
        void FileWriteAllBytes(string path, byte[] bytes);

        /// <summary>
        /// 引数で指定されたファイルを削除する。
        /// </summary>
        /// <param name="path">削除するファイルのパス</param>
        void FileDelete(string path);

        /// <summary>
        /// 引数で指定されたファイルが存在するか
        /// </summary>
        /// <param name="path">ファイル名のパス</param>
        /// <returns>ファイルが存在する可能性がある場合(readOnly , 開いているファイル含む)は true。それ以外なら false。</returns>
        bool FileExists(string path);

        /// <summary>
        /// 引数で指定されたファイルが読み取り専用かどうか
        /// </summary>
        /// <param name="path">ファイル名のパス</param>
        /// <returns>ファイルが読み取り専用なら true。それ以外なら false。</returns>
        bool FileIsReadOnly(string path);

        /// <summary>
        /// 引数で指定されたファイルが読み込み専用か、オープン状態か、存在しないファイルならTure。それ以外ならFalse。
        /// </summary>
        /// <param name="path"> パス</param>
        /// <returns>True</returns> 
        bool FileIsOpened(string path);
        #endregion

        /// <summary>
        /// 指定されたパスに格納されているファイルの一覧
        /// </summary>
        /// <param name="path"> ファイルパス</param>
        /// <returns>指定されたパスに格納されているファイルの一覧</returns>
        IList<string> GetDirectoryFileList(string path);

        /// <summary>
        /// 指定されたフォルダの中にあるフォルダーの一覧
        /// </summary>
        /// <param name="path"> ファイルパス</param>
        /// <returns>指定されたパスに格納されているフォルダーの一覧</returns>
        IList<string> GetDirectoriesList(string path);

        /// <summary>
        /// 指定されたフォルダのファイルのフルパス
        /// </summary>
        /// <param name="folder">フォルダ名</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="ext">拡張子</param>
        /// <returns>ファイルのフルパス</returns>
        string GetFileFullPath(string folder, string fileName, string ext);

        /// <summary>
        /// 指定されたフォルダのファイルのフルパス
        /// </summary>
        /// <param name="folder">フォルダ名</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>ファイルのフルパス</returns>
        string GetFileFullPath(string folder, string fileName);

        /// <summary>
        /// ディレクトリの文字列を取得する。
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        string GetDirectoryName(string path);

        /// <summary>
        /// 指定したパスのファイル名を返す。
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns></returns>
        string GetFileName(string path);

        /// <summary>
        /// 指定したパスの拡張子を除いたファイル名を返す。
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns></returns>
        string GetFileNameWithoutExtension(string path);

        /// <summary>
        /// パスに拡張子が含まれているか確認する
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="ext">拡張子</param>
        /// <returns></returns>
        bool IsExtension(string path, string ext);

        /// <summary>
        /// ファイルの末尾にある拡張子でファイル名を取得する。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ファイルの拡張子部分</returns>
        string GetExtension(string path);

        /// <summary>
        /// ファイルに文を書き込む。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="contents">書き込む内容</param>
        void Write(string path,string contents);

        /// <summary>
        /// ファイルを閉じるまで読み込む。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns></returns>
        string ReadToEnd(string path);

        /// <summary>
        /// ファイルに読み取り専用の属性を付ける。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="isReadOnly">読み取り専用かどうか</param>
        void SetReadOnly(string path, bool isReadOnly);

        /// <summary>
        /// ファイルに行で取得した内容を書き込む。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="contentlist">書き込む内容</param>
        void WriteLine(string path, IList<string> contentlist);
    }
}
