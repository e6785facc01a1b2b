/*
 * Describes one image by ID, internal name, file name, use type and visibility, with every
 * property raising PropertyChanged and then ValueChanged when its value actually changes. A new
 * instance gets a fresh random ID, the Image use type and Visible set to true. UseType is left out
 * of XML and written instead as text through UseTypeForStore, which parses the name back when
 * read.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
    /// <summary>
    /// 画像の情報を表すクラスです。
    /// </summary>
    [System.Serializable()]
    public class ImageInfo :
        System.ComponentModel.INotifyPropertyChanged,
        INotifyValueChanged
    {
        #region Initializer

        /// <summary>
        /// Delegates to the Guid constructor with a new random ID.
        /// </summary>
        public ImageInfo()
            : this(System.Guid.NewGuid())
        {

        }

        /// <summary>
        /// 画像情報を初期化します。
        /// </summary>
        /// <param name="id">画像のID</param>
        public ImageInfo(System.Guid id)
        {
            this.ID = id;
            // If Image is the enum's zero value this assignment changes nothing and raises
            // nothing; either way no listener can be attached yet.
            this.UseType = ImageUseType.Image;
            // Visible defaults to true here; the field alone would start false.
            this.Visible = true;
        }
        #endregion

        private System.Guid _iD;

        /// <summary>
        /// 画像のIDを取得または設定します。
        /// </summary>
        public System.Guid ID
        {
            get { return _iD; }
            set
            {
                if (_iD != value)
                {
                    _iD = value;
                    OnPropertyChanged("ID");
                    OnValueChanged("ID");
                }
            }
        }

        /// <summary>
        /// Name and FileName start empty rather than null; nothing here checks that the file exists
        /// or that the two names agree.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// 内部名を取得または設定します。
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                    OnValueChanged("Name");
                }
            }
        }

        private string _fileName = string.Empty;

        /// <summary>
        /// 外側のファイル名を取得または設定します。
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged("FileName");
                    OnValueChanged("FileName");
                }
            }
        }

        private ImageUseType _useType;

        /// <summary>
        /// 使う場所を取得または設定します。
        /// </summary>
        [XmlIgnore()]
        public ImageUseType UseType
        {
            get { return _useType; }
            set
            {
                if (_useType != value)
                {
                    _useType = value;
                    OnPropertyChanged("UseType");
                    OnValueChanged("UseType");
                }
            }
        }

        /// <summary>
        /// データベースに保存する際利用します。エディタでの利用は推奨しません。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("UseType")]
        public string UseTypeForStore
        {
            // Writes the member name, or the number if the value has no named member.
            get { return UseType.ToString(); }
            // Parsing is case-sensitive; null or a name that matches no member makes Enum.Parse
            // throw, and a number string is accepted even if no member has that value.
            set { UseType = (ImageUseType)System.Enum.Parse(typeof(ImageUseType), value); }
        }

        private bool _visible;

        /// <summary>
        /// 表示かどうかを取得または設定します。
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged("Visible");
                    OnValueChanged("Visible");
                }
            }
        }

        #region Event Methods

        /// <summary>
        /// NonSerialized keeps listeners out of serialized data; after deserialization this field
        /// is null until someone subscribes again.
        /// </summary>
        [field: System.NonSerialized()]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._propertyChanged += value;
            }
            remove
            {
                this._propertyChanged -= value;
            }
        }

        /// <summary>
        /// プロパティ変更イベントを呼び出します。
        /// </summary>
        /// <param name="propertyName">値が変更されたプロパティの名前</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised while no handler is attached.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// ValueChanged follows PropertyChanged in every setter here and carries the same property
        /// name.
        /// </summary>
        [field: System.NonSerialized()]
        private System.EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
        /// </summary>
        public event System.EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add
            {
                this._valueChanged += value;
            }
            remove
            {
                this._valueChanged -= value;
            }
        }

        /// <summary>
        /// プロパティ変更イベントを呼び出します。
        /// </summary>
        /// <param name="propertyName">値が変更されたプロパティの名前</param>
        private void OnValueChanged(string propertyName)
        {
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
