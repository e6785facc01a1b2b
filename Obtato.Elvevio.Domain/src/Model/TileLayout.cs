/*
 * Holds a tile layout: tile column and row counts with margins, page size and dimensions, colour
 * themes, a Format object and the list of layout controls placed on it. Each setter stores a
 * differing value and raises PropertyChanged, then ValueChanged, under the property name. The
 * Format object and the Controls collection, including controls added to it later, forward their
 * own changes as ValueChanged named Format or Controls, so one subscription to the layout sees
 * nested edits. FormType and PageSize are stored in XML as names through hidden string properties.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class TileLayout : ILayout, INotifyPropertyChanged, INotifyValueChanged
    {
        #region フィールド

        private string _layoutName = string.Empty;
        /// <summary>
        /// The counts start at 0 and accept any int, including zero and negatives; no code here
        /// derives tile sizes from them.
        /// </summary>
        private int _tileColumnCount;
        private int _tileRowCount;
        private double _topBottomMargin;
        private double _rightLeftMargin;
        private FormType _formType;
        private string _imageFileName = string.Empty;

        /// <summary>
        /// Written only through the Format setter, which is where its change forwarding is
        /// attached.
        /// </summary>
        private Format _format;
        /// <summary>
        /// ID and SerialID are independent: ID is a Guid set at construction, and SerialID is an
        /// int starting at 0 that only its setter changes.
        /// </summary>
        private Guid _iD;
        private int _serialID;
        private PageSize _pageSize;
        /// <summary>
        /// PageHeight and PageWidth are stored separately from PageSize; no code in this class
        /// keeps them in step, so changing PageSize leaves the dimensions as they were.
        /// </summary>
        private double _pageHeight;
        private double _pageWidth;
        private bool _canChange;
        private ColorInfo _lineTheme;
        private ColorInfo _backgroundTheme;
        private ColorInfo _fontTheme;
        private ObservableCollection<ILayoutControl> _controls;

        /// <summary>
        /// Subscriber lists are left out of the serialized state, so a binary-deserialized layout
        /// starts with no subscribers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Gives each instance a fresh Guid; XmlSerializer also calls this constructor and then
        /// overwrites ID from the stored element.
        /// </summary>
        public TileLayout() : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Format and Controls are assigned through their setters so that their forwarding handlers
        /// are attached. Events raised during construction reach no one, because nothing can
        /// subscribe yet.
        /// </summary>
        public TileLayout(Guid id)
        {
            this.ID = id;
            this.Format = new Format();
            this.Controls = new ObservableCollection<ILayoutControl>();
        }

        #endregion


        #region プロパティ

        public int TileColumnCount
        {
            get => _tileColumnCount;
            set
            {
                if (_tileColumnCount != value)
                {
                    _tileColumnCount = value;
                    this.OnPropertyChanged(nameof(this.TileColumnCount));
                    this.OnValueChanged(nameof(this.TileColumnCount));
                }
            }
        }

        public int TileRowCount
        {
            get => _tileRowCount;
            set
            {
                if (_tileRowCount != value)
                {
                    _tileRowCount = value;
                    this.OnPropertyChanged(nameof(this.TileRowCount));
                    this.OnValueChanged(nameof(this.TileRowCount));
                }
            }
        }

        /// <summary>
        /// Margins accept any double; NaN compares unequal to itself, so assigning NaN repeatedly
        /// raises both events each time.
        /// </summary>
        public double TopBottomMargin
        {
            get => _topBottomMargin;
            set
            {
                if (_topBottomMargin != value)
                {
                    _topBottomMargin = value;
                    this.OnPropertyChanged(nameof(this.TopBottomMargin));
                    this.OnValueChanged(nameof(this.TopBottomMargin));
                }
            }
        }

        public double RightLeftMargin
        {
            get
            {
                return _rightLeftMargin;
            }
            set
            {
                if (_rightLeftMargin != value)
                {
                    _rightLeftMargin = value;
                    this.OnPropertyChanged(nameof(this.RightLeftMargin));
                    this.OnValueChanged(nameof(this.RightLeftMargin));
                }
            }
        }

        /// <summary>
        /// Ignored by XmlSerializer; persisted through FormTypeForStore under an element also named
        /// FormType.
        /// </summary>
        [XmlIgnore]
        public override FormType FormType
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

        /// <summary>
        /// A stored name passes through Enum.Parse into the FormType setter, so the value is
        /// checked on load: an unknown or null string throws rather than leaving the default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(FormType))]
        public string FormTypeForStore
        {
            get { return this.FormType.ToString(); }
            set { this.FormType = (FormType)Enum.Parse(typeof(FormType), value); }
        }

        /// <summary>
        /// Assigning a new Format hooks its ValueChanged, so edits inside it are reported here as
        /// ValueChanged named Format, without PropertyChanged. Assigning null stores null and
        /// raises both events.
        /// </summary>
        public override Format Format
        {
            get => _format;
            set
            {
                if (_format != value)
                {
                    _format = value;
                    if (_format != null)
                    {
                        _format.ValueChanged += (sender, e) => { this.OnValueChanged(nameof(this.Format)); };
                    }
                    this.OnPropertyChanged(nameof(this.Format));
                    this.OnValueChanged(nameof(this.Format));
                }
            }
        }

        public override Guid ID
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

        public override int SerialID
        {
            get => _serialID;
            set
            {
                if (_serialID != value)
                {
                    _serialID = value;
                    this.OnPropertyChanged(nameof(this.SerialID));
                    this.OnValueChanged(nameof(this.SerialID));
                }
            }
        }

        [XmlIgnore]
        public override PageSize PageSize
        {
            get => _pageSize;
            set
            {
                if (_pageSize != value)
                {
                    _pageSize = value;
                    OnPropertyChanged(nameof(PageSize));
                    this.OnValueChanged(nameof(this.PageSize));
                }
            }
        }

        /// <summary>
        /// PageSize round-trips by name the same way; ToString writes an undefined numeric value as
        /// digits, which Enum.Parse also reads back.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(PageSize))]
        public string PageSizeForStore
        {
            get { return this.PageSize.ToString(); }
            set { this.PageSize = (PageSize)Enum.Parse(typeof(PageSize), value); }
        }

        public override double PageHeight
        {
            get => _pageHeight;
            set
            {
                if (_pageHeight != value)
                {
                    _pageHeight = value;
                    this.OnPropertyChanged(nameof(this.PageHeight));
                    this.OnValueChanged(nameof(this.PageHeight));
                }
            }
        }

        public override double PageWidth
        {
            get => _pageWidth;
            set
            {
                if (_pageWidth != value)
                {
                    _pageWidth = value;
                    this.OnPropertyChanged(nameof(this.PageWidth));
                    this.OnValueChanged(nameof(this.PageWidth));
                }
            }
        }

        public override string LayoutName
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

        /// <summary>
        /// CanChange is only stored and announced; nothing in this class checks it before accepting
        /// edits, so setters keep working when it is false.
        /// </summary>
        public override bool CanChange
        {
            get => _canChange;
            set
            {
                if (_canChange != value)
                {
                    _canChange = value;
                    OnPropertyChanged(nameof(CanChange));
                    OnValueChanged(nameof(this.CanChange));
                }
            }
        }

        public override string ImageFileName
        {
            get { return _imageFileName; }
            set
            {
                if (_imageFileName != value)
                {
                    _imageFileName = value;
                    this.OnPropertyChanged(nameof(this.ImageFileName));
                    this.OnValueChanged(nameof(this.ImageFileName));
                }
            }
        }

        /// <summary>
        /// The three theme colours are compared with the != operator of ColorInfo and get no inner
        /// handler, so only replacing a theme object raises events.
        /// </summary>
        public override ColorInfo LineTheme
        {
            get => _lineTheme;
            set
            {
                if (_lineTheme != value)
                {
                    _lineTheme = value;
                    OnPropertyChanged(nameof(LineTheme));
                    OnValueChanged(nameof(this.LineTheme));
                }
            }
        }

        public override ColorInfo BackgroundTheme
        {
            get => _backgroundTheme;
            set
            {
                if (_backgroundTheme != value)
                {
                    _backgroundTheme = value;
                    OnPropertyChanged(nameof(BackgroundTheme));
                    OnValueChanged(nameof(this.BackgroundTheme));
                }
            }
        }

        public override ColorInfo FontTheme
        {
            get => _fontTheme;
            set
            {
                if (_fontTheme != value)
                {
                    _fontTheme = value;
                    OnPropertyChanged(nameof(FontTheme));
                    OnValueChanged(nameof(this.FontTheme));
                }
            }
        }

        /// <summary>
        /// Every CollectionChanged raises ValueChanged named Controls. Each non-null control
        /// reported as new gets a handler that forwards its own ValueChanged under that name, with
        /// this layout as the sender. Controls already in an assigned collection are not hooked by
        /// this setter.
        /// </summary>
        public override ObservableCollection<ILayoutControl> Controls
        {
            get => _controls;
            set
            {
                if (_controls != value)
                {
                    _controls = value;
                    if (_controls != null)
                    {
                        _controls.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged(nameof(this.Controls));
                            ModelHelper.ForEachNewItems<ILayoutControl>(e, o =>
                             {
                                 o.ValueChanged += (ss, ee) => { this.OnValueChanged(nameof(this.Controls)); };
                             });
                        };
                    }
                    OnPropertyChanged(nameof(Controls));
                    OnValueChanged(nameof(this.Controls));
                }
            }
        }

        #endregion


        #region イベント

        public override event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Every setter raises this before OnValueChanged, but the forwarding handlers do not, so
        /// PropertyChanged subscribers see only direct replacements.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override event EventHandler<ValueChangedEventArgs> ValueChanged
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
