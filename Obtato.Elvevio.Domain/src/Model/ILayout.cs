/*
 * Declares the abstract shape of a page layout: form type, format, identity, page size and
 * dimensions, themes, controls and the two change events. XmlInclude lets XmlSerializer handle
 * TileLayout and SectionLayout where an ILayout is expected.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    [XmlInclude(typeof(TileLayout))]
    [XmlInclude(typeof(SectionLayout))]
    public abstract class ILayout : INotifyValueChanged
    {
        /// <summary>
        /// FormType and PageSize are skipped by XmlSerializer, while PageHeight and PageWidth are
        /// written.
        /// </summary>
        [XmlIgnore]
        public abstract FormType FormType { get; set; }
        public abstract Format Format { get; set; }
        public abstract Guid ID { get; set; }
        public abstract int SerialID { get; set; }
        [XmlIgnore]
        public abstract PageSize PageSize { get; set; }
        public abstract double PageHeight { get; set; }
        public abstract double PageWidth { get; set; }
        public abstract string LayoutName { get; set; }
        public abstract bool CanChange { get; set; }
        public abstract string ImageFileName { get; set; }
        public abstract ColorInfo LineTheme { get; set; }
        public abstract ColorInfo BackgroundTheme { get; set; }
        public abstract ColorInfo FontTheme { get; set; }
        /// <summary>
        /// To serialize, each element must be one of the types in ILayoutControl's XmlInclude list.
        /// </summary>
        public abstract ObservableCollection<ILayoutControl> Controls { get; set; }

        public abstract event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public abstract event EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
