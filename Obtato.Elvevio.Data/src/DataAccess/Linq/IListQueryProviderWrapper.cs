/*
 * Generic query provider whose settable Loader returns a Maybe-wrapped list of T.
 */
using Slf;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    /// <summary>
    /// タグやテンプレートのQueryProviderラッパーのインターフェース
    /// </summary>
    public interface IListQueryProviderWrapper<T> : IQueryProviderEx
    {
        ISimpleLoader<T> Loader { get; set; }
    }
}
