/*
 * A serializable holder of LastFormDate, a nullable date that starts as null and raises
 * PropertyChanged when it changes.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;



    [Serializable]
    public class Statics : INotifyPropertyChanged
    {
        private DateTime? _LastFormDate;

        public DateTime? LastFormDate
        {
            get
            {
                return this._LastFormDate;
            }
            set
            {
                // Nullable comparison: setting a date where there was null, or null where there
                // was a date, raises the event; equal dates compare by ticks.
                if (this._LastFormDate != value)
                {
                    this._LastFormDate = value;
                    this.OnPropertyChanged("LastFormDate");
                }
            }
        }




        /// <summary>
        /// Subscribers are excluded from serialization.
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
