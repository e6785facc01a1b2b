using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 消費税率区分 (a rate of one TaxType, valid from FromDate)
    /// </summary>
    [Serializable]
    public class TaxRateType
    {
        /// <summary> ID </summary>
        public Guid ID { get; set; }
        /// <summary> 税率 (percent) </summary>
        public decimal TaxRate { get; set; }
        /// <summary> 表示順 </summary>
        public int OrderNo { get; set; }
        /// <summary> 表示するか </summary>
        public bool Visibility { get; set; }
        /// <summary> 消費税区分ID </summary>
        public Guid TaxTypeID { get; set; }
        /// <summary> 適用開始日 </summary>
        public DateTime FromDate { get; set; }
    }
}
