/*
 * Holds the same seal data as SalesPersonSeal (image identifier, seal text, image flag) plus
 * frecency figures for an IFrecency consumer: score, use count and use dates. The two classes
 * share no code, so a change to one has to be repeated in the other. Setters store only changed
 * values and raise PropertyChanged with the property name. Setting UsedCount passes the value
 * through IFrecencyHelper.TameUsedCount. The constructor at the end gives each instance an empty
 * date list.
 */
using System;
using System.ComponentModel;
using Obtato.Seikyu.Model.Helpers;
using System.Collections.ObjectModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 担当者印情報を表すクラス
    /// </summary>
    [Serializable]
    public class SalesPersonSealWithFrecency : ISalesPersonSeal, IFrecency
    {
        /// <summary>
        /// Nullable. A change between null and an ID is reported, while null over null is not.
        /// </summary>
        private Guid? _ImageID;
        public Guid? ImageID
        {
            get
            {
                return _ImageID;
            }
            set
            {
                if (_ImageID != value)
                {
                    _ImageID = value;
                    OnPropertyChanged("ImageID");
                }
            }
        }

        private string _SealString = string.Empty;
        public string SealString
        {
            get
            {
                return _SealString;
            }
            set
            {
                if (_SealString != value)
                {
                    _SealString = value;
                    OnPropertyChanged("SealString");
                }
            }
        }

        /// <summary>
        /// Independent of ImageID and SealString; setting it changes neither.
        /// </summary>
        private bool _IsImage = false;
        /// <summary>
        /// RowIDが Imageかどうか
        /// </summary>
        public bool IsImage
        {
            get
            {
                return _IsImage;
            }
            set
            {
                if (_IsImage != value)
                {
                    _IsImage = value;
                    OnPropertyChanged("IsImage");
                }
            }
        }

        /// <summary>
        /// Stored only; this class never computes the score.
        /// </summary>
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
                    // The count is written back through this setter after taming. The inner call
                    // stops once the tamed value equals the stored one, and each call that changed
                    // the value raises "UsedCount".
                    PostUsedCountSet();
                    OnPropertyChanged("UsedCount");
                }
            }
        }

        private ObservableCollection<DateTime> _UsedDates;
        /// <summary>
        /// Replacing the collection raises "UsedDates". Adding or removing dates raises only the
        /// collection's CollectionChanged.
        /// </summary>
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

        /// <summary>
        /// Not serialized, so subscribers are not carried into a deserialized copy.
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

        public SalesPersonSealWithFrecency()
        {
            // Without this line UsedDates would be null, since its field has no initializer. No
            // handler is attached yet, so no event is raised.
            UsedDates = new ObservableCollection<DateTime>();
        }
    }
}
