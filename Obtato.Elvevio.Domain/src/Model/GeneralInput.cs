/*
 * Holds one text entry together with its usage record (a score, a use count and the dates of use),
 * with change notification on every property. Setters store only changed values and raise
 * PropertyChanged then ValueChanged, and edits to the UsedDates list are forwarded as
 * ValueChanged. Setting UsedCount passes the new value through IFrecencyHelper.TameUsedCount
 * before the events fire.
 */
using System;
using System.ComponentModel;
using Obtato.Elvevio.Domain.Helpers;
using System.Collections.ObjectModel;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class GeneralInput : IFrecency, INotifyPropertyChanged, INotifyValueChanged
    {
        #region Initializer
        /// <summary>
        /// UsedDates is assigned through its setter so the list's CollectionChanged handler is in
        /// place from the start.
        /// </summary>
        public GeneralInput()
        {
            this.UsedDates = new ObservableCollection<DateTime>();
        }
        #endregion

        private string _text = String.Empty;

        public string Text
        {
            get { return _text; }
            set
            {
                if (this._text != value)
                {
                    this._text = value;
                    OnPropertyChanged("Text");
                    OnValueChanged("Text");
                }
            }
        }

        /// <summary>
        /// The score is stored as given; nothing in this class computes it.
        /// </summary>
        private int _frecencyScore;
        /// <summary>
        /// フレセンシーのスコアを取得または設定します。
        /// </summary>
        public int FrecencyScore
        {
            get { return _frecencyScore; }
            set
            {
                if (this._frecencyScore != value)
                {
                    this._frecencyScore = value;
                    OnPropertyChanged("FrecencyScore");
                    OnValueChanged("FrecencyScore");
                }
            }
        }

        private int _usedCount;
        /// <summary>
        /// 文字列使用期限リストを使った回数を取得します。
        /// </summary>
        public int UsedCount
        {
            get { return _usedCount; }
            set
            {
                if (this._usedCount != value)
                {
                    this._usedCount = value;
                    // PostUsedCountSet reassigns UsedCount through this same setter, so the setter
                    // recurses until TameUsedCount returns the value already stored. If 5 is set
                    // and the helper returns 5, 5 is stored and each event is raised once; if it
                    // returns 3, the inner call stores 3 and raises its events, then this outer
                    // call raises them again, both times while the stored value is 3.
                    PostUsedCountSet();
                    OnPropertyChanged("UsedCount");
                    OnValueChanged("UsedCount");

                }

            }
        }

        private ObservableCollection<DateTime> _usedDates;
        /// <summary>
        /// 文字列を使用した期限リストを取得します。
        /// </summary>
        public ObservableCollection<DateTime> UsedDates
        {
            get { return _usedDates; }
            set
            {
                if (_usedDates != value)
                {
                    _usedDates = value;

                    if (_usedDates != null)
                    {
                        // Adding or removing a date raises ValueChanged only; this handler does
                        // not update UsedCount.
                        _usedDates.CollectionChanged += (sender, e) =>
                        {
                            OnValueChanged("UsedDates");
                        };
                    }

                    OnPropertyChanged("UsedDates");
                    OnValueChanged("UsedDates");
                }

            }
        }

        /// <summary>
        /// UsedCountをセットした後に呼ばれます。
        /// </summary>
        private void PostUsedCountSet()
        {
            // Runs inside the UsedCount setter after the field is written, so TameUsedCount sees
            // the new count on this object.
            this.UsedCount = IFrecencyHelper.TameUsedCount(this);
        }

        /// <summary>
        /// Kept NonSerialized so serialized copies carry no listeners.
        /// </summary>
        [NonSerialized()]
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
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized()]
        private EventHandler<ValueChangedEventArgs> _valueChanged;

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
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
        /// プロパティ変更イベントを呼び出します。
        /// </summary>
        /// <param name="propertyName">値が変更されたプロパティの名前</param>
        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }
    }
}
