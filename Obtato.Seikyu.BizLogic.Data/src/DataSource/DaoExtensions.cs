/*
 * Updates a customer or product without touching its usage statistics: the stored record is read
 * by ID, its UsedCount and UsedDates are copied onto the caller's model, and the model is then
 * saved through the DAO's Update. The caller's own usage values are overwritten and so are
 * ignored.
 */
using System.Linq;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    public static class DaoExtensions
    {
        /// <summary>
        ///     使用頻度の計算をしないでデータを更新します。
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="model"></param>
        public static void UpdateWithoutFrecency(this ICustomerDao dao, Customer model)
        {
            // First throws InvalidOperationException when no stored record has model.ID, so the
            // update is never reached; Take(1) is applied to the query before AsEnumerable, and
            // First then runs over the fetched rows.
            var frecencyModel = dao.GetQuery().Where(x => x.ID == model.ID).Take(1).AsEnumerable().First();
            model.UsedCount = frecencyModel.UsedCount;
            model.UsedDates = frecencyModel.UsedDates;
            dao.Update(model);
        }

        /// <summary>
        ///     使用頻度の計算をしないでデータを更新します。
        /// </summary>
        /// <param name="dao"></param>
        /// <param name="model"></param>
        public static void UpdateWithoutFrecency(this IProductDao dao, Product model)
        {
            // Same steps as the customer overload: a missing ID throws before any write, and only
            // UsedCount and UsedDates are taken from the stored product.
            var frecencyModel = dao.GetQuery().Where(x => x.ID == model.ID).Take(1).AsEnumerable().First();
            model.UsedCount = frecencyModel.UsedCount;
            model.UsedDates = frecencyModel.UsedDates;
            dao.Update(model);
        }
    }
}
