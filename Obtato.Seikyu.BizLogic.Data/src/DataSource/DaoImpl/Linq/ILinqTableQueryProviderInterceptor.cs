using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq
{
    /// <summary>
    /// Linqプロバイダの インプリメント
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ILinqTableQueryProviderInterceptor<T> : IQueryProvider
    {
        /// <summary>
        /// データコンテキストを取得
        /// </summary>
        DataContext Context { get; set; }

        /// <summary>
        /// 例外をすべてキャッチする場合はtrue
        /// </summary>
        bool SupressError { get; set; }
    }
}
