using YAYOIZIPLib;
using Obtato.Common.Core;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// ZipSearchControllerClassのラッパークラス
    /// </summary>
    [CoverageExclusive("郵便番号辞書検索のラッパークラスのため")]
    public class ZipSearchControllerClassWrapper : IZipSearchControllerClassWrapper
    {
        /// <summary>
        /// Created in the constructor. Initialize must be called with the dictionary path before
        /// Execute or the result properties are used.
        /// </summary>
        private ZipSearchControllerClass _zip = null;

        /// <summary>
        /// 返却結果セット数
        /// </summary>
        public int ResultsetCount { get { return _zip.ResultsetCount; } }

        /// <summary>
        /// 都道府県名
        /// </summary>
        public string State { get { return _zip.State; } }

        /// <summary>
        /// （郡）市区名
        /// </summary>
        public string City { get { return _zip.City; } }

        /// <summary>
        /// 町域名
        /// </summary>
        public string Town { get { return _zip.Town; } }

        /// <summary>
        /// 郵便番号の7桁
        /// </summary>
        public string ZipCode { get { return _zip.ZipCode; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ZipSearchControllerClassWrapper()
        {
            this._zip = new ZipSearchControllerClass();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="zipDicPath"></param>
        public void Initialize(string zipDicPath)
        {
            _zip.Initialize(zipDicPath);
        }

        /// <summary>
        /// 郵便番号検索
        /// </summary>
        /// <param name="zipCode"></param>
        public void Execute(string zipCode)
        {
            // A null or empty code skips the search, so the previous search results stay in place.
            if (string.IsNullOrEmpty(zipCode))
            {
                return;
            }

            _zip.Execute(zipCode);
        }
        /// <summary>
        /// ZIP検索ロジックオブジェクトの結果セットを移動させるメソッド
        /// </summary>
        /// <param name="index"></param>
        public void MoveResultset(int index)
        {
            // index is zero-based and must be below ResultsetCount, as ZipService's loops show.
            _zip.MoveResultset(index);
        }
    }
}
