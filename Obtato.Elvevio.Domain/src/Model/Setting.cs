
/*
 * Groups four settings objects, FormOption, UserInfo, UserSetting and DataManagement, under one
 * root that reports changes. Each child setter hooks the child's ValueChanged event. An edit
 * inside a child that raises that event therefore shows up here as ValueChanged, named after the
 * child property. PropertyChanged fires only when a child object itself is replaced. The
 * constructor fills all four through those setters, so a new instance is already wired.
 * RestoreDefault touches only the menu inside UserSetting.
 */
namespace Obtato.Elvevio.Domain.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The setting.
    /// </summary>
    [Serializable]
    public class Setting : INotifyPropertyChanged, INotifyValueChanged, IRestoreable
    {
        #region Private Fields

        /// <summary>
        /// The _ form option.
        /// </summary>
        private FormOption _formOption;

        /// <summary>
        /// The _user
        /// </summary>
        private UserInfo _userInfo;

        /// <summary>
        /// The _option.
        /// </summary>
        private UserSetting _userSetting;

        /// <summary>
        /// The _data management.
        /// </summary>
        private DataManagement _dataManagement;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets _form option.
        /// </summary>
        public FormOption FormOption
        {
            get
            {
                return this._formOption;
            }

            set
            {
                // Compared with !=, so assigning the object already held neither subscribes again
                // nor raises events.
                if (this._formOption != value)
                {
                    this._formOption = value;
                    // The lambda forwards any ValueChanged from the child as
                    // ValueChanged("FormOption") on this object; the sender and the child's own
                    // property name are dropped.
                    if (this._formOption != null) {
                        this._formOption.ValueChanged +=
                            (sender, e) => this.OnValueChanged("FormOption");
                    }
                    this.OnPropertyChanged("FormOption");
                    this.OnValueChanged("FormOption");
                }
            }
        }

        /// <summary>
        /// Gets or sets user info.
        /// </summary>
        public UserInfo UserInfo
        {
            get { return _userInfo; }
            set
            {
                if (this._userInfo != value)
                {
                    this._userInfo = value;
                    // Null is allowed here; no handler is attached, and readers of UserInfo must
                    // check for it.
                    if (this._userInfo != null) {
                        this._userInfo.ValueChanged +=
                            (sender, e) => this.OnValueChanged("UserInfo");
                    }
                    this.OnPropertyChanged("UserInfo");
                    this.OnValueChanged("UserInfo");
                }
            }
        }

        /// <summary>
        /// Gets or sets _option.
        /// </summary>
        public UserSetting UserSetting
        {
            get
            {
                return this._userSetting;
            }

            set
            {
                if (this._userSetting != value)
                {
                    this._userSetting = value;
                    // Edits inside UserSetting reach listeners here only as far as UserSetting
                    // raises its own ValueChanged for them.
                    if (this._userSetting != null) {
                        this._userSetting.ValueChanged +=
                            (sender, e) => this.OnValueChanged("UserSetting");
                    }
                    this.OnPropertyChanged("UserSetting");
                    this.OnValueChanged("UserSetting");
                }
            }
        }

        /// <summary>
        /// Gets or sets _data management.
        /// </summary>
        public DataManagement DataManagement
        {
            get
            {
                return this._dataManagement;
            }

            set
            {
                if (this._dataManagement != value)
                {
                    this._dataManagement = value;
                    if (this._dataManagement != null) {
                        this._dataManagement.ValueChanged +=
                            (sender, e) => this.OnValueChanged("DataManagement");
                    }
                    this.OnPropertyChanged("DataManagement");
                    this.OnValueChanged("DataManagement");
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Setting"/> class.
        /// </summary>
        public Setting()
        {
            // Assigned through the properties, not the fields, so each child gets its forwarding
            // handler. The events raised here reach no one, because nothing can subscribe before
            // the constructor returns.
            this.FormOption = new FormOption();
            this.UserInfo = new UserInfo();
            this.UserSetting = new UserSetting();
            this.DataManagement = new DataManagement();
        }

        /// <summary>
        /// restore default settings.
        /// </summary>
        public void RestoreDefault()
        {
            // Resets only the Menu of UserSetting; FormOption, UserInfo and DataManagement keep
            // their values. UserSetting and its Menu must be non-null, or a NullReferenceException
            // is thrown.
            UserSetting.Menu.RestoreDefault();
        }

        #region PropertyChanged
        /// <summary>
        /// The _property changed.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The delegate field behind this accessor is NonSerialized, so subscribers are not
            // written out with the settings.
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
        /// On property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            // Nothing happens when no handler is attached, as during construction.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ValueChanged
        /// <summary>
        /// The _value changed.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// Value changed event.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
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
        /// On value changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnValueChanged(string propertyName)
        {
            // Called both by the setters and by the forwarding lambdas on the children. One
            // ValueChanged subscriber here therefore sees changes from all four children,
            // identified only by the child property name.
            if (this._valueChanged != null)
            {
                this._valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
