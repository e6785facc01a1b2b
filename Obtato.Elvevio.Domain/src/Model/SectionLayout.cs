/*
 * Holds one section-based page layout. This covers identity and name, page size and dimensions,
 * form type, theme colours, a Format, first-page and rest-page descriptions, and the list of
 * controls. Every setter stores only a differing value, then raises PropertyChanged and after it
 * ValueChanged. Child objects are hooked so their ValueChanged resurfaces here under the slot
 * name. One subscription to ValueChanged therefore sees edits anywhere below, such as a Line on a
 * control inside RestPage.Controls. The constructors create Format, FirstPage and RestPage through
 * their setters so those hooks exist from construction; Controls starts null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class SectionLayout : ILayout, INotifyPropertyChanged, INotifyValueChanged
    {

        /// <summary>
        /// No range check is made: zero or a negative section count is stored as given.
        /// </summary>
        private int _sectionCount;
        public int SectionCount
        {
            get { return _sectionCount; }

            set
            {
                if (_sectionCount != value)
                {
                    _sectionCount = value;
                    OnPropertyChanged("SectionCount");
                    OnValueChanged("SectionCount");
                }
            }
        }

        private FirstPage _firstPage;
        public FirstPage FirstPage
        {
            get { return _firstPage; }

            set
            {
                if (_firstPage != value)
                {
                    _firstPage = value;

                    if (_firstPage != null)
                    {
                        // Only ValueChanged is relayed. A change inside FirstPage raises no
                        // PropertyChanged on this layout.
                        _firstPage.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("FirstPage");
                        };
                    }

                    OnPropertyChanged("FirstPage");
                    OnValueChanged("FirstPage");
                }
            }
        }

        private RestPage _restPage;
        public RestPage RestPage
        {
            get { return _restPage; }

            set
            {
                if (_restPage != value)
                {
                    _restPage = value;

                    if (_restPage != null)
                    {
                        // Chain example: an ImagePanel in RestPage.Controls raises
                        // ValueChanged("TopLine"). RestPage turns that into
                        // ValueChanged("Controls"), and this handler turns it into
                        // ValueChanged("RestPage").
                        _restPage.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("RestPage");
                        };
                    }

                    OnPropertyChanged("RestPage");
                    OnValueChanged("RestPage");
                }
            }
        }

        private FormType _formType;
        /// <summary>
        /// XmlSerializer skips this enum property. FormTypeForStore below carries it as the element
        /// FormType.
        /// </summary>
        [XmlIgnore]
        public override FormType FormType
        {
            get { return _formType; }

            set
            {
                if (_formType != value)
                {
                    _formType = value;
                    OnPropertyChanged("FormType");
                    OnValueChanged("FormType");
                }
            }
        }

        [XmlElement("FormType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string FormTypeForStore
        {
            get { return this.FormType.ToString(); }
            // Enum.Parse is case-sensitive and throws on null or an unknown name. A numeric string
            // is accepted even if undefined. The setter runs, so events fire when the value
            // differs.
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }


        private Format _format;
        public override Format Format
        {
            get { return _format; }

            set
            {
                if (_format != value)
                {
                    _format = value;

                    // Null stores no Format and hooks nothing, but both events still fire.
                    if (_format != null)
                    {
                        _format.ValueChanged += (sender, e) =>
                        {
                            OnValueChanged("Format");
                        };
                    }

                    OnPropertyChanged("Format");
                    OnValueChanged("Format");
                }
            }
        }

        private Guid _iD;
        public override Guid ID
        {
            get { return _iD; }

            set
            {
                // Guid comparison is by value, so an equal Guid from elsewhere raises nothing.
                if (_iD != value)
                {
                    _iD = value;
                    OnPropertyChanged("ID");
                    OnValueChanged("ID");
                }
            }
        }

        private int _serialID;
        public override int SerialID
        {
            get { return _serialID; }

            set
            {
                if (_serialID != value)
                {
                    _serialID = value;
                    OnPropertyChanged("SerialID");
                    OnValueChanged("SerialID");
                }
            }
        }

        /// <summary>
        /// Starts as an empty string.
        /// </summary>
        private string _layoutName = string.Empty;
        public override string LayoutName
        {
            get { return _layoutName; }

            set
            {
                // String != compares contents ordinally. Assigning an equal string raises nothing,
                // while null differs from empty, so null is stored and raises both events.
                if (_layoutName != value)
                {
                    _layoutName = value;
                    OnPropertyChanged("LayoutName");
                    OnValueChanged("LayoutName");
                }
            }
        }

        private PageSize _pageSize;
        /// <summary>
        /// XmlSerializer skips this property. PageSizeForStore below writes it as the element
        /// PageSize.
        /// </summary>
        [XmlIgnore]
        public override PageSize PageSize
        {
            get { return _pageSize; }

            set
            {
                if (_pageSize != value)
                {
                    _pageSize = value;
                    OnPropertyChanged("PageSize");
                    OnValueChanged("PageSize");
                }
            }
        }

        [XmlElement("PageSize")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string PageSizeForStore
        {
            // Writes the member name, or the number as text when no member matches.
            get { return this.PageSize.ToString(); }
            // Throws on null or an unknown name, and accepts undefined numeric strings. The value
            // goes through the setter.
            set { this.PageSize = (PageSize)Enum.Parse(typeof(PageSize), value); }
        }

        private double _pageHeight;
        public override double PageHeight
        {
            get { return _pageHeight; }

            set
            {
                // PageHeight and PageWidth are stored independently of PageSize. Changing PageSize
                // here leaves them as they are.
                if (_pageHeight != value)
                {
                    _pageHeight = value;
                    OnPropertyChanged("PageHeight");
                    OnValueChanged("PageHeight");
                }
            }
        }

        private double _pageWidth;
        public override double PageWidth
        {
            get { return _pageWidth; }

            set
            {
                if (_pageWidth != value)
                {
                    _pageWidth = value;
                    OnPropertyChanged("PageWidth");
                    OnValueChanged("PageWidth");
                }
            }
        }


        private bool _canChange;
        public override bool CanChange
        {
            get { return _canChange; }

            set
            {
                if (_canChange != value)
                {
                    _canChange = value;
                    OnPropertyChanged("CanChange");
                    OnValueChanged("CanChange");
                }
            }
        }

        private string _imageFileName = string.Empty;
        public override string ImageFileName
        {
            get { return _imageFileName; }

            set
            {
                if (_imageFileName != value)
                {
                    _imageFileName = value;
                    OnPropertyChanged("ImageFileName");
                    OnValueChanged("ImageFileName");
                }
            }
        }

        private ColorInfo _lineTheme;
        public override ColorInfo LineTheme
        {
            get { return _lineTheme; }

            set
            {
                // The comparison uses ColorInfo's != operator. The three theme colours are stored
                // only; nothing here applies them to Lines or controls.
                if (_lineTheme != value)
                {
                    _lineTheme = value;
                    OnPropertyChanged("LineTheme");
                    OnValueChanged("LineTheme");
                }
            }
        }

        private ColorInfo _backgroundTheme;
        public override ColorInfo BackgroundTheme
        {
            get { return _backgroundTheme; }

            set
            {
                if (_backgroundTheme != value)
                {
                    _backgroundTheme = value;
                    OnPropertyChanged("BackgroundTheme");
                    OnValueChanged("BackgroundTheme");
                }
            }
        }

        private ColorInfo _fontTheme;
        public override ColorInfo FontTheme
        {
            get { return _fontTheme; }

            set
            {
                if (_fontTheme != value)
                {
                    _fontTheme = value;
                    OnPropertyChanged("FontTheme");
                    OnValueChanged("FontTheme");
                }
            }
        }

        private ObservableCollection<ILayoutControl> _controls;
        public override ObservableCollection<ILayoutControl> Controls
        {
            get { return _controls; }

            set
            {
                // Reference comparison: the same collection instance assigned again is ignored and
                // gets no second hook.
                if (_controls != value)
                {
                    _controls = value;

                    if (_controls != null)
                    {
                        _controls.CollectionChanged += (sender, e) =>
                        {
                            // Raised for every collection action, including removals and Reset,
                            // and raised before new controls are hooked.
                            OnValueChanged("Controls");

                            // Only added items get a ValueChanged hook; removed items are not
                            // unhooked and keep raising "Controls". Items already in the
                            // collection when it is assigned are hooked below.
                            ModelHelper.ForEachNewItems<ILayoutControl>(e, (o) =>
                            {
                                o.ValueChanged += (ss, ee) =>
                                {
                                    OnValueChanged("Controls");
                                };
                            });
                        };

                        // Each entry gets its own relay, so a control listed twice raises
                        // "Controls" twice per change.
                        foreach (ILayoutControl o in _controls)
                        {
                            o.ValueChanged += (ss, ee) =>
                            {
                                OnValueChanged("Controls");
                            };
                        }
                    }

                    OnPropertyChanged("Controls");
                    OnValueChanged("Controls");
                }
            }
        }

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization; a deserialized layout
        /// starts with none.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        /// <summary>
        /// After binary deserialization the child relays are gone, because each child's handler
        /// field is NonSerialized. Each child slot must be assigned again through its setter before
        /// nested edits reach this event.
        /// </summary>
        public override event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Chains to the Guid constructor with a fresh Guid, so each layout built this way gets a
        /// new ID.
        /// </summary>
        public SectionLayout()
            : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Sets the ID and the three child objects through their setters, so the relay hooks are
        /// installed. Controls is left null, so code reading Controls must allow for null until it
        /// is assigned.
        /// </summary>
        public SectionLayout(Guid id)
        {
            // The events raised during construction reach no one, since nothing can subscribe
            // before the constructor returns.
            this.ID = id;
            this.Format = new Format();
            this.FirstPage = new FirstPage();
            this.RestPage = new RestPage();
        }
    }
}
