/*
 * Serializable, bindable pair of per-data settings: whether a data name is kept, and the data's
 * password. Setters raise PropertyChanged only on a real change of value.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// データ管理
    /// </summary>
    [Serializable]
    public class DataManagement : INotifyPropertyChanged
    {
        private bool _HasDataName;
        /// <summary>
        /// データ名保持フラグ
        /// </summary>
        public bool HasDataName
        {
            get { return _HasDataName; }
            set
            {
                if (_HasDataName != value)
                {
                    _HasDataName = value;
                    OnPropertyChanged("HasDataName");
                }
            }
        }

        private string _Password = string.Empty;
        /// <summary>
        /// データのパスワード (stored encrypted; empty means none)
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set
            {
                // String inequality compares by value, so setting the same text again raises
                // nothing; setting null over the empty default does raise a change.
                if (_Password != value)
                {
                    _Password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// The field target puts NonSerialized on the compiler-generated delegate field, so
        /// listeners are not serialized with the settings.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
