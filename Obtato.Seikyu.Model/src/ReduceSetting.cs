/*
 * Holds the reduce settings: ReduceMark, ReduceDescription and ReduceFooterString as text, the
 * ReduceUsing flag and ReduceFooterIndex. Each is a property that raises PropertyChanged when its
 * value changes. HasInput reports whether any text field or the footer index has been filled in.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;


    [Serializable]
    public class ReduceSetting : INotifyPropertyChanged
    {

        /// <summary>
        /// Computed on every read and never announced through PropertyChanged, so bindings to it do
        /// not refresh when the fields change. ReduceUsing is not checked: with all strings empty,
        /// index 0 and ReduceUsing true, the result is false. A negative index also counts as no
        /// input.
        /// </summary>
        public bool HasInput
        {
            get
            {
                return !String.IsNullOrEmpty(this.ReduceMark) ||
                    !String.IsNullOrEmpty(this.ReduceDescription) ||
                    !String.IsNullOrEmpty(this.ReduceFooterString) ||
                    this.ReduceFooterIndex > 0;
            }
        }

        /// <summary>
        /// The text fields start empty, so a new instance has HasInput false; setting one to null
        /// also counts as empty through IsNullOrEmpty.
        /// </summary>
        private string _ReduceMark = String.Empty;
        public string ReduceMark {
            get {
                return this._ReduceMark;
            }
            set {
                if (this._ReduceMark != value) {
                    this._ReduceMark = value;
                    this.OnPropertyChanged("ReduceMark");
                }
            }
        }

        private string _ReduceDescription = String.Empty;
        public string ReduceDescription {
            get {
                return this._ReduceDescription;
            }
            set {
                if (this._ReduceDescription != value) {
                    this._ReduceDescription = value;
                    this.OnPropertyChanged("ReduceDescription");
                }
            }
        }

        private string _ReduceFooterString = String.Empty;
        public string ReduceFooterString {
            get {
                return this._ReduceFooterString;
            }
            set {
                if (this._ReduceFooterString != value) {
                    this._ReduceFooterString = value;
                    this.OnPropertyChanged("ReduceFooterString");
                }
            }
        }

        private bool _ReduceUsing;
        public bool ReduceUsing {
            get {
                return this._ReduceUsing;
            }
            set {
                if (this._ReduceUsing != value) {
                    this._ReduceUsing = value;
                    this.OnPropertyChanged("ReduceUsing");
                }
            }
        }

        /// <summary>
        /// The default of 0 counts as not entered in HasInput.
        /// </summary>
        private int _ReduceFooterIndex;
        public int ReduceFooterIndex {
            get {
                return this._ReduceFooterIndex;
            }
            set {
                if (this._ReduceFooterIndex != value) {
                    this._ReduceFooterIndex = value;
                    this.OnPropertyChanged("ReduceFooterIndex");
                }
            }
        }




        /// <summary>
        /// Subscribers stay out of the serialized graph.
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
