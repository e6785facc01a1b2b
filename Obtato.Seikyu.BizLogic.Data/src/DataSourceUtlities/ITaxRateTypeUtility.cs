using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// 税率区分のユーティリティ機能のインタフェース
    /// </summary>
    public interface ITaxRateTypeUtility
    {
        /// <summary>
        /// Unity 経由で設定される消費税区分のユーティリティ
        /// </summary>
        [Dependency]
        ITaxTypeUtility TaxTypeUtility { get; set; }

        /// <summary>
        /// Unity 経由で設定されるデータベース管理オブジェクト
        /// </summary>
        [Dependency]
        IDaoManager DaoManager { get; set; }

        /// <summary>
        /// キャッシュされた税率区分一覧
        /// </summary>
        List<TaxRateType> CachedTaxRateTypeList { get; }

        /// <summary>
        /// キャッシュされた消費税区分一覧
        /// </summary>
        List<TaxType> CachedTaxTypeList { get; }

        /// <summary>
        /// キャッシュをクリアする
        /// </summary>
        void ClearCache();

        /// <summary>
        /// 非課税の税率区分を取得する
        /// </summary>
        /// <param name="useCache">キャッシュを使用する場合はtrue</param>
        /// <returns>非課税の税率区分</returns>
        TaxRateType GetTaxExemptionTaxRateType(bool useCache = false);

        /// <summary>
        /// 重複のない税率区分一覧を取得する
        /// </summary>
        /// <param name="useCache">キャッシュを使用する場合はtrue</param>
        /// <returns>ソート済み税率区分一覧</returns>
        IOrderedQueryable<TaxRateType> GetDistinctTaxRateTypeList(bool useCache = false);

        /// <summary>
        /// 基準日に対応するデフォルトの税率区分を取得する
        /// </summary>
        /// <param name="baseDate">基準日</param>
        /// <returns>デフォルトの税率区分</returns>
        TaxRateType GetDefaultTaxRateType(DateTime baseDate);

        /// <summary>
        /// 基準日と商品名に対応するデフォルトの税率区分を取得する
        /// </summary>
        /// <param name="baseDate">基準日</param>
        /// <param name="productName">商品名</param>
        /// <returns>デフォルトの税率区分</returns>
        TaxRateType GetDefaultTaxRateType(DateTime baseDate, string productName);

        /// <summary>
        /// 基準日と商品名に対応するデフォルトの税率区分を取得する
        /// </summary>
        /// <param name="baseDate">基準日</param>
        /// <param name="productName">商品名</param>
        /// <param name="existsProduct">商品が存在する場合はtrue</param>
        /// <returns>デフォルトの税率区分</returns>
        TaxRateType GetDefaultTaxRateType(DateTime baseDate, string productName, out bool existsProduct);

        /// <summary>
        /// 基準日と消費税区分に対応するデフォルトの税率区分を取得する
        /// </summary>
        /// <param name="baseDate">基準日</param>
        /// <param name="taxTypeId">消費税区分ID</param>
        /// <param name="useCache">キャッシュを使用する場合はtrue</param>
        /// <returns>デフォルトの税率区分</returns>
        TaxRateType GetDefaultTaxRateType(DateTime baseDate, Guid taxTypeId, bool useCache = false);

        /// <summary>
        /// 基準日時点の税率区分と一つ前の税率区分を取得する
        /// </summary>
        /// <param name="baseDate">基準日</param>
        /// <param name="useCache">キャッシュを使用する場合はtrue</param>
        /// <returns>税率区分の配列</returns>
        TaxRateType[] GetRecentAndPreviousTaxRateType(DateTime baseDate, bool useCache = false);

        /// <summary>
        /// 軽減区分を取得する
        /// </summary>
        /// <param name="Id">税率区分ID</param>
        /// <returns>軽減区分</returns>
        int? GetReductionType(Guid Id);

        /// <summary>
        /// 税率区分IDから税率を取得する
        /// </summary>
        /// <param name="id">税率区分ID</param>
        /// <returns>税率</returns>
        decimal GetTaxRateFromTaxRateTypeID(Guid id);

        /// <summary>
        /// 税率区分IDから軽減区分を取得する
        /// </summary>
        /// <param name="id">税率区分ID</param>
        /// <returns>軽減区分</returns>
        int GetReductionTypeFromTaxRateType(Guid id);

        /// <summary>
        /// 税率区分IDを取得する
        /// </summary>
        /// <param name="taxRateType">税率区分</param>
        /// <returns>税率区分ID</returns>
        Guid GetTaxRateTypeID(Guid taxRateType);

        /// <summary>
        /// 非課税の税率区分IDを取得する
        /// </summary>
        /// <returns>非課税の税率区分ID</returns>
        Guid GetExemptionTaxRateTypeId();

        /// <summary>
        /// 軽減税率の税率区分かどうか
        /// </summary>
        /// <param name="id">税率区分ID</param>
        /// <returns>軽減税率の場合はtrue</returns>
        bool IsReductionType(Guid id);

        /// <summary>
        /// 対象外の税率区分IDを取得する
        /// </summary>
        /// <returns>対象外の税率区分ID</returns>
        Guid GetTaishogaiTaxRateTypeId();

        /// <summary>
        /// 非課税または対象外の税率区分IDかどうか
        /// </summary>
        /// <param name="taxRateTypeID">税率区分ID</param>
        /// <returns>非課税または対象外の場合はtrue</returns>
        bool IsExemptionOrTaishogaiTaxRateTypeId(Guid taxRateTypeID);

        /// <summary>
        /// 非課税の税率区分IDかどうか
        /// </summary>
        /// <param name="taxRateTypeID">税率区分ID</param>
        /// <returns>非課税の場合はtrue</returns>
        bool IsExemptionTaxRateTypeId(Guid taxRateTypeID);

        /// <summary>
        /// 対象外の税率区分IDかどうか
        /// </summary>
        /// <param name="taxRateTypeID">税率区分ID</param>
        /// <returns>対象外の場合はtrue</returns>
        bool IsTaishogaiTaxRateTypeId(Guid taxRateTypeID);

        /// <summary>
        /// 税率ゼロの合計額のラベルを取得する
        /// </summary>
        /// <param name="taxRateTypeID">税率区分ID</param>
        /// <returns>合計額のラベル</returns>
        string GetZeiritsuZeroGokeigakuLabel(Guid taxRateTypeID);
    }
}
