/*
 * Answers every consumption tax category query from the static TaxTypeList table rather than from
 * the database. The ordered query sorts by OrderNo and is the basis for the default lookup and the
 * lookup by ID. The special-category getters forward to TaxTypeList. Both IsTaxableTypeId
 * overloads scan the defined entries directly and treat any ID they cannot find as taxable.
 */
using System;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// TaxType ユーティリティ クラス
    /// </summary>
    public class TaxTypeUtility : ITaxTypeUtility
    {
        /// <summary>
        /// Unity 経由で設定されるデータベースの管理オブジェクト
        /// </summary>
        [Dependency]
        public IDaoManager DaoManager { get; set; }

        /// <summary>
        /// 消費税区分を取得
        /// 参照： ISupportYomikomiRef.UpdateTaxType(IDaoFactory daofactory)
        /// ※消費税区分の追加があった場合、ISupportYomikomiRef.UpdateTaxTypeを修正する
        /// </summary>
        /// <returns>ソートした消費税区分一覧</returns>
        public IOrderedQueryable<TaxType> GetTaxType()
        {
            // The sort by OrderNo gives 課税 (1), 課税(軽) (2), 非課税 (3), 対象外 (4), whatever order the
            // dictionary enumerates in.
            return TaxTypeList.DefinedTaxType.AsQueryable().OrderBy(x => x.OrderNo);
        }

        /// <summary>
        /// 論理削除された消費税区分を取得
        /// </summary>
        /// <returns>論理削除された消費税区分の一覧</returns>
        public IQueryable<TaxType> GetLogicalDeletedTaxType()
        {
            // Always returns an empty sequence, because every defined entry has Deleted set to
            // false.
            return (new TaxType[]{}).AsQueryable();
        }

        /// <summary>
        /// 消費税区分のデフォルト値を取得
        /// </summary>
        /// <returns>デフォルトの消費税区分</returns>
        public TaxType GetDefaultTaxType()
        {
            // Returns the entry with the lowest OrderNo, which is 課税 with OrderNo 1. It is not
            // null because the table is never empty.
            return GetTaxType().AsEnumerable().FirstOrDefault();
        }

        /// <summary>
        /// 消費税区分を取得
        /// </summary>
        /// <param name="Id">IDで指定</param>
        /// <returns>指定した消費税区分</returns>
        public TaxType GetTaxType(Guid Id)
        {
            // Throws InvalidOperationException when no defined entry has the given ID.
            return GetTaxType().AsEnumerable().First(x => x.ID == Id);
        }

        /// <summary>
        /// 非課税消費税区分を取得する
        /// </summary>
        /// <returns>非課税消費税区分</returns>
        public TaxType GetTaxExemptionTaxType()
        {
            // Returns the shared static entry, not a copy.
            return TaxTypeList.GetTaxExcemptionTaxType();
        }

        /// <summary>
        /// 対象外消費税区分を取得する
        /// </summary>
        /// <returns>対象外消費税区分</returns>
        public TaxType GetTaishogaiTaxType()
        {
            // Returns the shared static entry, not a copy.
            return TaxTypeList.GetTaishogaiTaxType();
        }

        /// <summary>
        /// 指定した消費税区分の課税対象得失
        /// </summary>
        /// <param name="Id">消費税区分ID</param>
        /// <returns>指定した消費税区分の課税対象情報</returns>
        public bool IsTaxableTypeId(Guid Id)
        {
            var taxType = TaxTypeList.DefinedTaxType.AsQueryable().FirstOrDefault(o => o.ID == Id);
            // An ID that is not in the table counts as taxable. For example, the 非課税 ID returns
            // false, and an unknown ID returns true.
            return taxType == null || taxType.IsTaxable;
        }

        /// <summary>
        /// 指定した消費税区分の課税対象得失
        /// </summary>
        /// <param name="Id">消費税区分ID</param>
        /// <returns>指定した消費税区分の課税対象情報</returns>
        public bool IsTaxableTypeId(string Id)
        {
            // The input is compared case-insensitively with Guid.ToString(), which uses the
            // hyphenated form without braces. An ID in braces, without hyphens, or null finds no
            // entry and is therefore treated as taxable.
            var taxType = TaxTypeList.DefinedTaxType.AsQueryable().FirstOrDefault(o => string.Equals(o.ID.ToString(), Id, StringComparison.OrdinalIgnoreCase));
            return taxType == null || taxType.IsTaxable;
        }
    }
}
