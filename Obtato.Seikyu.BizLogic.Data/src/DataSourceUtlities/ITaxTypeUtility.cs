using System;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// 消費税区分のユーティリティ機能のインタフェース
    /// </summary>
    public interface ITaxTypeUtility
    {
        /// <summary>
        /// Unity 経由で設定されるデータベース管理オブジェクト
        /// </summary>
        [Dependency]
        IDaoManager DaoManager { get; set; }

        /// <summary>
        /// 消費税区分を取得する
        /// </summary>
        /// <returns>ソート済み消費税区分一覧</returns>
        IOrderedQueryable<TaxType> GetTaxType();

        /// <summary>
        /// 論理削除された消費税区分を取得する
        /// </summary>
        /// <returns>論理削除された消費税区分一覧</returns>
        IQueryable<TaxType> GetLogicalDeletedTaxType();

        /// <summary>
        /// 消費税区分のデフォルト値を取得する
        /// </summary>
        /// <returns>消費税区分のデフォルト値</returns>
        TaxType GetDefaultTaxType();

        /// <summary>
        /// 消費税区分を取得する
        /// </summary>
        /// <param name="Id">消費税区分のID</param>
        /// <returns>消費税区分</returns>
        TaxType GetTaxType(Guid Id);

        /// <summary>
        /// 非課税消費税区分を取得する
        /// </summary>
        /// <returns>非課税消費税区分</returns>
        TaxType GetTaxExemptionTaxType();

        /// <summary>
        /// 対象外消費税区分を取得する
        /// </summary>
        /// <returns>対象外消費税区分</returns>
        TaxType GetTaishogaiTaxType();

        /// <summary>
        /// 消費税区分が課税対象かどうか
        /// </summary>
        /// <param name="Id">消費税区分ID</param>
        /// <returns>課税の場合はtrue</returns>
        bool IsTaxableTypeId(Guid Id);

        /// <summary>
        /// 消費税区分が課税対象かどうか
        /// </summary>
        /// <param name="Id">消費税区分ID</param>
        /// <returns>課税の場合はtrue</returns>
        bool IsTaxableTypeId(string Id);
    }
}
