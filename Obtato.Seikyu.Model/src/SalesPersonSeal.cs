/*
 * Holds one sales person's seal: an optional image identifier, seal text and a flag saying whether
 * the image is meant. Each setter stores only changed values and raises PropertyChanged with the
 * property name. The three values are independent; setting one never clears or adjusts another, so
 * callers must keep them consistent.
 */
using System;
using System.ComponentModel;
using Obtato.Seikyu.Model.Helpers;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 担当者印情報を表すクラス
    /// </summary>
    [Serializable]
    public class SalesPersonSeal : ISalesPersonSeal
    {
        /// <summary>
        /// Nullable. Going from null to an ID or back raises the event, while assigning null over
        /// null does nothing.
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

        /// <summary>
        /// Keeps its text even while IsImage is true; nothing here clears it.
        /// </summary>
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
        /// Only a flag. It does not check that ImageID has a value.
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
        /// Excluded from serialization, so a deserialized seal starts without subscribers.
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
