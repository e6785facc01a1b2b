/*
 * Declares an abstract form shape with a page number and two parallel tax groups, each with a
 * total title, a consumption tax title, a total amount and a consumption tax; derived classes
 * supply the storage.
 */
using System;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public abstract class IFormClassification : IForm, System.ComponentModel.INotifyPropertyChanged, INotifyValueChanged
    {
        public abstract string PageNum { get; set; }

        public abstract string TotalTitleByTax1 { get; set; }
        public abstract string TotalTitleByTax2 { get; set; }

        public abstract string ConsumptionTaxTitle1 { get; set; }
        public abstract string ConsumptionTaxTitle2 { get; set; }

        public abstract decimal? TotalAmountByTax1 { get; set; }
        public abstract decimal? TotalAmountByTax2 { get; set; }

        public abstract decimal? ConsumptionTax1 { get; set; }
        public abstract decimal? ConsumptionTax2 { get; set; }
    }
}
