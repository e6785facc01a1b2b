/*
 * The root settings object that groups form options, user info, account info, user settings, data
 * management and reduce settings. The constructor creates a fresh instance of each section, so
 * none is null after construction. RestoreDefault resets only the menu inside UserSetting and
 * leaves every other section as it is. Replacing a section raises PropertyChanged on Setting;
 * changes inside a section are reported only through that section's own event.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public class Setting : IRestoreable, INotifyPropertyChanged
    {
        private FormOption _FormOption;
        private UserInfo _UserInfo;
        private AccountInfo _AccountInfo;
        private UserSetting _UserSetting;
        private DataManagement _DataManagement;
        private ReduceSetting _ReduceSetting;


        /// <summary>
        /// Walks UserSetting then Menu; if either has been set to null this throws
        /// NullReferenceException. Menu.RestoreDefault replaces the category collection, so the
        /// notification comes from Menu, not from Setting.
        /// </summary>
        public void RestoreDefault()
        {
            this.UserSetting.Menu.RestoreDefault();
        }


        public Setting()
        {
            // Each setter raises PropertyChanged here, but no handler can be attached during
            // construction.
            this.FormOption = new FormOption();
            this.UserInfo = new UserInfo();
            this.AccountInfo = new AccountInfo();
            this.UserSetting = new UserSetting();
            this.DataManagement = new DataManagement();
            this.ReduceSetting = new ReduceSetting();
        }

        public FormOption FormOption
        {
            get
            {
                return this._FormOption;
            }
            set
            {
                // Assigning the section instance already held raises nothing; the setters accept
                // null without checks.
                if (this._FormOption != value)
                {
                    this._FormOption = value;
                    this.OnPropertyChanged("FormOption");
                }
            }
        }
        public UserInfo UserInfo
        {
            get
            {
                return this._UserInfo;
            }
            set
            {
                if (this._UserInfo != value)
                {
                    this._UserInfo = value;
                    this.OnPropertyChanged("UserInfo");
                }
            }
        }
        public AccountInfo AccountInfo
        {
            get
            {
                return this._AccountInfo;
            }
            set
            {
                if (this._AccountInfo != value)
                {
                    this._AccountInfo = value;
                    this.OnPropertyChanged("AccountInfo");
                }
            }
        }
        public UserSetting UserSetting
        {
            get
            {
                return this._UserSetting;
            }
            set
            {
                // A replacement UserSetting brings its own Menu; whatever RestoreDefault last
                // wrote to the old one is not carried over.
                if (this._UserSetting != value)
                {
                    this._UserSetting = value;
                    this.OnPropertyChanged("UserSetting");
                }
            }
        }
        public DataManagement DataManagement
        {
            get
            {
                return this._DataManagement;
            }
            set
            {
                if (this._DataManagement != value)
                {
                    this._DataManagement = value;
                    this.OnPropertyChanged("DataManagement");
                }
            }
        }
        public ReduceSetting ReduceSetting
        {
            get
            {
                return this._ReduceSetting;
            }
            set
            {
                if (this._ReduceSetting != value)
                {
                    this._ReduceSetting = value;
                    this.OnPropertyChanged("ReduceSetting");
                }
            }
        }




        /// <summary>
        /// Handlers are not serialized; a deserialized Setting starts with none attached.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
