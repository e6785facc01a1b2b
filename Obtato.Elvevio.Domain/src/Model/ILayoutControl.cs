/*
 * Declares the abstract base of layout controls: double X and Y, an integer Z, page-visibility
 * flags and the two change events. Its XmlInclude list names the derived types XmlSerializer
 * accepts where an ILayoutControl is expected; an unlisted type makes serialization throw
 * InvalidOperationException.
 */
using System;
using Obtato.Elvevio.Domain.Model;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    [XmlInclude(typeof(TextBox))]
    [XmlInclude(typeof(Square))]
    [XmlInclude(typeof(LeftAlignPanel))]
    [XmlInclude(typeof(Label))]
    [XmlInclude(typeof(RuledLine))]
    [XmlInclude(typeof(PageLabel))]
    [XmlInclude(typeof(SalesPersonSealLayout))]
    [XmlInclude(typeof(CountingLabel))]
    [XmlInclude(typeof(TablePanel))]
    [XmlInclude(typeof(ItemBox))]
    [XmlInclude(typeof(ImagePanel))]
    public abstract class ILayoutControl : INotifyValueChanged
    {
        public abstract double X { get; set; }
        public abstract double Y { get; set; }
        public abstract int Z { get; set; }

        public abstract bool IsSupplyForm { get; set; }
        public abstract bool ShowOnlyLastPage { get; set; }
        public abstract bool ShowOnlyFirstPage { get; set; }

        public abstract event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public abstract event EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
