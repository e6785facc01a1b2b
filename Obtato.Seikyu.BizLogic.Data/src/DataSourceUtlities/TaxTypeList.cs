/*
 * Holds the fixed set of four consumption tax categories in memory, keyed by a private enum.
 * DefinedTaxType builds a new list from the dictionary's values on each read. Because TaxType is a
 * reference type, every caller shares the same entry objects, so changing one entry's properties
 * changes it for every later reader. Only the non-taxable (非課税) and out-of-scope (対象外) entries
 * have IsTaxable and CanChange set to false. Their OrderNo values are 3 and 4, after the taxable 1
 * and 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// 消費税区分一覧
    /// </summary>
    public static class TaxTypeList
    {
        /// <summary>
        /// 定義された消費税区分一覧
        /// </summary>
        public static List<TaxType> DefinedTaxType { get { return _TaxTypeList.Values.ToList(); } }

        /// <summary>
        /// 非課税区分のIDを取得する
        /// </summary>
        /// <returns>非課税区分のID</returns>
        public static Guid GetTaxExemptionTaxTypeID()
        {
            // Returns the ID of the non-taxable entry by going through GetTaxExcemptionTaxType, so
            // it always matches that shared object.
            return GetTaxExcemptionTaxType().ID;
        }

        /// <summary>
        /// 非課税消費税区分を取得する
        /// </summary>
        /// <returns>非課税消費税区分</returns>
        public static TaxType GetTaxExcemptionTaxType()
        {
            // The indexer cannot throw here, because the initializer defines an entry for every
            // enum value.
            return _TaxTypeList[TypeListID.Hikazei];
        }

        /// <summary>
        /// 対象外消費税区分IDを取得する
        /// </summary>
        /// <returns>対象外消費税区分ID</returns>
        public static Guid GetTaishogaiTaxTypeID()
        {
            // Returns the ID of the out-of-scope entry by going through GetTaishogaiTaxType.
            return GetTaishogaiTaxType().ID;
        }

        /// <summary>
        /// 対象外消費税区分を取得する
        /// </summary>
        /// <returns>対象外消費税区分</returns>
        public static TaxType GetTaishogaiTaxType()
        {
            // Returns the same out-of-scope object on every call. Callers that modify it affect
            // all other users.
            return _TaxTypeList[TypeListID.Taishogai];
        }

        /// <summary>
        /// 消費税区分 ID
        /// </summary>
        private enum TypeListID
        {
            /// <summary>
            /// 課税
            /// </summary>
            Kazei,

            /// <summary>
            /// 非課税
            /// </summary>
            Hikazei,

            /// <summary>
            /// 課税(軽)
            /// </summary>
            Keigen,

            /// <summary>
            /// 対象外
            /// </summary>
            Taishogai,
        }

        /// <summary>
        /// 消費税区分一覧
        /// </summary>
        private static readonly Dictionary<TypeListID, TaxType> _TaxTypeList = new Dictionary<TypeListID, TaxType>
        {
            { TypeListID.Kazei,     new TaxType { ID = new Guid("29563EF3-6807-435E-91A8-705A0A82A826"), Name = "課税",     OrderNo = 1, CanChange = true,  Deleted = false, IsTaxable = true }},
            { TypeListID.Hikazei,   new TaxType { ID = new Guid("67C2F160-6F0C-4C49-871C-E90EE61E5B68"), Name = "非課税",   OrderNo = 3, CanChange = false, Deleted = false, IsTaxable = false }},
            { TypeListID.Keigen,    new TaxType { ID = new Guid("aef0e738-d833-45d7-81d5-28354c6793bb"), Name = "課税(軽)", OrderNo = 2, CanChange = true,  Deleted = false, IsTaxable = true }},
            { TypeListID.Taishogai, new TaxType { ID = new Guid("0AA9A466-66ED-4A9C-891F-1015E4E57556"), Name = "対象外",   OrderNo = 4, CanChange = false, Deleted = false, IsTaxable = false }},
        };
    }
}
