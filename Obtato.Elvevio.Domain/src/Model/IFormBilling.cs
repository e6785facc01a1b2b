using System;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// 請求書を表すクラスです。<see cref="IForm"/> を継承します。
    /// </summary>
    [Serializable]
    public abstract class IFormBilling : IForm
    {
        /// <summary>
        /// 税込額を取得または設定します。
        /// </summary>
        public abstract decimal? Total { get; set; }

        /// <summary>
        /// 消費税を取得または設定します。
        /// </summary>
        public abstract decimal? ConsumptionTax { get; set; }

        /// <summary>
        /// 源泉徴収税を取得または設定します。
        /// </summary>
        public abstract decimal? GensenZeigaku { get; set; }

        /// <summary>
        /// 税抜額を取得または設定します。
        /// </summary>
        public abstract decimal? TotalWithoutTax { get; set; }

        /// <summary>
        /// 前回請求額を取得または設定します。
        /// </summary>
        public abstract decimal? PrevTotal { get; set; }

        /// <summary>
        /// 前回入金額を取得または設定します。
        /// </summary>
        public abstract decimal? PaidMoney { get; set; }

        /// <summary>
        /// 繰越額を取得または設定します。
        /// </summary>
        public abstract decimal? CarryOver { get; set; }

        /// <summary>
        /// 今回取引額を取得または設定します。
        /// </summary>
        public abstract decimal? ThisBuy { get; set; }

        /// <summary>
        /// 今回請求額を取得または設定します。
        /// </summary>
        public abstract decimal? ThisTotal { get; set; }

        /// <summary>
        /// 入金済みかどうかを取得または設定します。
        /// </summary>
        public abstract Boolean? Paid { get; set; }

    }
}
