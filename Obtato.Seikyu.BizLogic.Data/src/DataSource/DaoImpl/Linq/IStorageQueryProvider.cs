using System;
using System.Linq;
using System.Linq.Expressions;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// IStroageQueryProviderのインプリメント
    /// サポートされるメソッド 1. Select系 2. Where系 3.OrderBy系
    /// </summary>
    /// <typeparam name="T">DBモデルオブジェクトの型</typeparam>
    public interface IStorageQueryProvider<T> : IQueryProvider
    {
        /// <summary>
        /// CUD（Create・Update・Delete文）やSELECT文の作成インタフェース
        /// </summary>
        IStorageCrudCommands Commands { get; set; }

        /// <summary>
        /// C#オブジェクトのSQLiteコネクションとトランザクション情報
        /// 各操作の前に接続が必要。バイパスとならないよう注意
        /// </summary>
        IConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// SQLiteのSelect文の対象であるアイテムのIDを取得する
        /// </summary>
        Guid Key { get; set; }

        /// <summary>
        /// Unionにより複数のテーブルのデータを扱う場合はtrue
        /// </summary>
        bool IsMutiEntity { get; set; }

        /// <summary>
        /// 例外をすべてキャッチする場合はtrue
        /// </summary>
        bool SupressError { get; set; }
    }
}
