/*
 * Holds a fixed pair of a search root and a directory, and joins them into one path each time
 * FullPath is read.
 */
namespace Obtato.Elvevio.Data
{
    /// <summary>
    /// 藩売でファイルを探索する際、指定したファイルと探索ディレクトリを保持するクラス
    /// </summary>
    internal class SearchPathInfo
    {
        /// <param name="root">探索の起点とするフォルダ</param>
        /// <param name="dir">探索ディレクトリ</param>
        public SearchPathInfo(string root, string dir)
        {
            SearchItemRoot = root;
            SearchDirectory = dir;
        }

        /// <summary>
        /// 探索の起点とするフォルダ
        /// </summary>
        public string SearchItemRoot { get; private set; }

        /// <summary>
        /// 探索ディレクトリ
        /// </summary>
        public string SearchDirectory { get; private set; }

        /// <summary>
        /// 探索の起点とするフォルダからの探索ディレクトリのフルパス
        /// </summary>
        public string FullPath
        {
			get
			{
				// Path.Combine returns SearchDirectory alone when it is rooted, so an absolute
				// directory overrides the root; a null part throws.
				return System.IO.Path.Combine(SearchItemRoot, SearchDirectory);
			}
        }
    }

}
