/*
 * Exception carrying the path of a directory whose access-control settings could not be applied.
 * It has a fixed message and an optional inner exception that holds the underlying cause.
 */
using System;
using System.Security.AccessControl;

namespace Obtato.YmCommon.BizLogic.Client
{
    /// <summary>
    /// フォルダへのアクセスコントロール設定が失敗した時に使用する例外。
    /// </summary>
    [Serializable]
    public class SetAccessControlFailedException : Exception
    {
        /// <summary>
        ///  エラーメッセージ。
        /// </summary>
        private const string ErrorMessage = "フォルダへのアクセスコントロール設定が失敗しました";

        private string directory;

        /// <summary>
        /// アクセスコントロールを設定しようとしたディレクトリのパス
        /// </summary>
        public string Directory
        {
            get { return directory; }
        }

        /// <param name="directory"></param>
        public SetAccessControlFailedException(string directory)
            : this(directory, null)
        {
        }

        /// <param name="directory"></param>
        /// <param name="innerException"></param>
        public SetAccessControlFailedException(string directory, Exception innerException)
            : base(ErrorMessage, innerException)
        {
            // The path is stored as given, null included, and exposed unchanged through the
            // read-only Directory property.
            this.directory = directory;
        }
    }
}
