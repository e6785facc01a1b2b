/*
 * Describes one layout template by its Guid, name and form type, and reports each real change
 * through two events: PropertyChanged first, then ValueChanged, both carrying the property name.
 * Setting a property to its current value raises neither event. FormType is written to XML as its
 * enum name through FormTypeForStore, while the XML serializer skips the enum property itself.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class LayoutTemplateInfo : INotifyPropertyChanged, INotifyValueChanged
    {
        #region フィールド

        /// <summary>
        /// Holds Guid.Empty until the constructor assigns an ID; passing Guid.Empty leaves it
        /// unchanged and raises nothing.
        /// </summary>
        private Guid _iD;
        private string _layoutName = string.Empty;
        private FormType _formType;

        /// <summary>
        /// Handlers are not part of the serialized state, so an object restored by binary
        /// deserialization has no subscribers until they attach again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Each instance made this way gets a fresh Guid; the XML serializer also uses this
        /// constructor, and a stored ID element then replaces that Guid.
        /// </summary>
        public LayoutTemplateInfo() : this(Guid.NewGuid())
        {
        }

        public LayoutTemplateInfo(Guid id)
        {
            this.ID = id;
        }

        #endregion


        #region プロパティ

        public Guid ID
        {
            get { return _iD; }
            set
            {
                if (_iD != value)
                {
                    _iD = value;
                    this.OnPropertyChanged(nameof(this.ID));
                    this.OnValueChanged(nameof(this.ID));
                }
            }
        }

        public string LayoutName
        {
            get { return _layoutName; }
            set
            {
                if (_layoutName != value)
                {
                    _layoutName = value;
                    this.OnPropertyChanged(nameof(this.LayoutName));
                    this.OnValueChanged(nameof(this.LayoutName));
                }
            }
        }

        [XmlIgnore]
        public FormType FormType
        {
            get => _formType;
            set
            {
                if (_formType != value)
                {
                    _formType = value;
                    this.OnPropertyChanged(nameof(this.FormType));
                    this.OnValueChanged(nameof(this.FormType));
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(FormType))]
        public string FormTypeForStore
        {
            // The name written by ToString maps back to the same value through Enum.Parse; a null
            // or unknown string makes Enum.Parse throw.
            get { return this.FormType.ToString(); }
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }

        #endregion


        #region イベント

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            _valueChanged?.Invoke(this, new ValueChangedEventArgs(propertyName));
        }

        #endregion
    }
}
