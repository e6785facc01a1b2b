using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 消費税区分
    /// </summary>
    [Serializable]
    public class TaxType
    {
        /// <summary> ID </summary>
        public Guid ID { get; set; }
        /// <summary> 名称 </summary>
        public string Name { get; set; }
        /// <summary> 表示順 </summary>
        public int OrderNo { get; set; }
        /// <summary> 変更可否 </summary>
        public bool CanChange { get; set; }
        /// <summary> 削除済み </summary>
        public bool Deleted { get; set; }
        /// <summary> 課税対象か </summary>
        public bool IsTaxable { get; set; }
    }
}
