/*
 * Declares the abstract menu category. XmlSerializer writes Name and, through XmlInclude, the
 * CommandMenuCategory or FreeMenuCategory subtype, but skips CategoryType.
 */
using System;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    [XmlInclude(typeof(CommandMenuCategory))]
    [XmlInclude(typeof(FreeMenuCategory))]
    public abstract class IMenuCategory : INotifyValueChanged
    {
        [XmlIgnore]
        public abstract MenuCategoryType CategoryType { get; set; }
        public abstract string Name { get; set; }

        public abstract event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public abstract event EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
