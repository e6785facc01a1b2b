/*
 * Keeps one free-text entry together with usage figures that an IFrecency consumer reads: a score,
 * a use count and a list of use dates. Assignments go through change-checking setters that raise
 * PropertyChanged with the property's name. The one setter with a side step is UsedCount, which
 * passes each new count through IFrecencyHelper.TameUsedCount and stores the result. The score is
 * only stored and is never computed here.
 */
using System;
using System.ComponentModel;
using Obtato.Seikyu.Model.Helpers;
using System.Collections.ObjectModel;

namespace Obtato.Seikyu.Model
{
    [Serializable]
    public class GeneralInput : IFrecency
    {
        public GeneralInput()
        {
            // Gives every instance an empty date list, so UsedDates is not null from the start. It
            // goes through the setter, but no handler can be attached yet, so no event is raised.
            UsedDates = new ObservableCollection<DateTime>();
        }

        #region Frecency 管理用プロパティ

        private int _FrecencyScore = 0;
        public int FrecencyScore
        {
            get
            {
                return _FrecencyScore;
            }
            set
            {
                if (_FrecencyScore != value)
                {
                    _FrecencyScore = value;
                    OnPropertyChanged("FrecencyScore");
                }
            }
        }

        private int _UsedCount = 0;
        public int UsedCount
        {
            get
            {
                return _UsedCount;
            }
            set
            {
                if (_UsedCount != value)
                {
                    _UsedCount = value;
                    // PostUsedCountSet sends the stored value through TameUsedCount and assigns
                    // the result back through this same setter. If the helper returns the stored
                    // value, the inner call stops at the inequality check. Otherwise the inner
                    // call stores the tamed value and raises "UsedCount" before this outer call
                    // raises it again.
                    PostUsedCountSet();
                    OnPropertyChanged("UsedCount");
                }
            }
        }

        /// <summary>
        /// Replacing the whole collection raises "UsedDates". Adding or removing single dates
        /// raises only the collection's own CollectionChanged, not this event.
        /// </summary>
        private ObservableCollection<DateTime> _UsedDates;
        public ObservableCollection<DateTime> UsedDates
        {
            get
            {
                return _UsedDates;
            }
            set
            {
                if (_UsedDates != value)
                {
                    _UsedDates = value;
                    OnPropertyChanged("UsedDates");
                }
            }
        }

        /// <summary>
        /// Called only from the UsedCount setter, after the new count has been stored.
        /// </summary>
        private void PostUsedCountSet()
        {
            UsedCount = IFrecencyHelper.TameUsedCount(this);
        }

        #endregion

        private string _Text = string.Empty;
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                if (_Text != value)
                {
                    _Text = value;
                    OnPropertyChanged("Text");
                }
            }
        }



        /// <summary>
        /// Not serialized, so a deserialized entry has no listeners until they subscribe again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
