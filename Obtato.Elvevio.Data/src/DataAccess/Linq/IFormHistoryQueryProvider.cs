/*
 * Form-history query provider with a settable Loader that loads IForm lists from files.
 */
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    /// <summary>
    /// 作業履歴のQueryProvider
    /// </summary>
    internal interface IFormHistoryQueryProvider : IQueryProviderEx
    {
        IMultiFileLoader<IForm> Loader { get; set; }
    }
}
