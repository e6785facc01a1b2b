/*
 * A serializable record of a recently created form: its ID, type, optional number, customer name
 * and creation time. Each setter stores the value and raises PropertyChanged only when the value
 * differs. The event is excluded from serialization.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;



    [Serializable]
    public class RecentlyCreatedForm : INotifyPropertyChanged
    {
        private Guid _FormID;
        private FormType _FormType;
        /// <summary>
        /// Nullable, so a form can be recorded without a number.
        /// </summary>
        private int? _FormNo;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _CustomerName = string.Empty;
        private DateTime _DateCreated;


        public RecentlyCreatedForm()
        {
            // DateTime.Now is local time and includes the time of day; no handler can be attached
            // yet, so this assignment notifies no one.
            this.DateCreated = DateTime.Now;
        }

        public Guid FormID
        {
            get
            {
                return this._FormID;
            }
            set
            {
                if (this._FormID != value)
                {
                    this._FormID = value;
                    this.OnPropertyChanged("FormID");
                }
            }
        }
        public FormType FormType
        {
            get
            {
                return this._FormType;
            }
            set
            {
                if (this._FormType != value)
                {
                    this._FormType = value;
                    this.OnPropertyChanged("FormType");
                }
            }
        }
        public int? FormNo
        {
            get
            {
                return this._FormNo;
            }
            set
            {
                // Nullable comparison: going from null to a value, or from a value to null, raises
                // the event; null to null raises nothing.
                if (this._FormNo != value)
                {
                    this._FormNo = value;
                    this.OnPropertyChanged("FormNo");
                }
            }
        }
        public string CustomerName
        {
            get
            {
                return this._CustomerName;
            }
            set
            {
                // String != compares content, so assigning equal text is silent, while null and ""
                // count as different.
                if (this._CustomerName != value)
                {
                    this._CustomerName = value;
                    this.OnPropertyChanged("CustomerName");
                }
            }
        }
        public DateTime DateCreated
        {
            get
            {
                return this._DateCreated;
            }
            set
            {
                // DateTime equality compares ticks only, so a value differing only in Kind raises
                // no event.
                if (this._DateCreated != value)
                {
                    this._DateCreated = value;
                    this.OnPropertyChanged("DateCreated");
                }
            }
        }




        /// <summary>
        /// Handlers are not serialized; a deserialized record starts with none attached.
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
