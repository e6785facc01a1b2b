/*
 * Holds a single flag, HasDataName, and reports each real change of it through both
 * PropertyChanged and ValueChanged. Both events are marked NonSerialized, so their subscribers are
 * not written out when the object is binary-serialized.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Logic;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// データ管理
    /// </summary>
    [Serializable]
    public class DataManagement : INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>
        /// データ名保持フラグ
        /// </summary>
        private bool _hasDataName;

        /// <summary>
        /// データ名保持フラグ
        /// </summary>
        public bool HasDataName
        {
            get
            {
                return _hasDataName;
            }
            set
            {
                // Assigning the current value raises no event; a change raises PropertyChanged
                // first and then ValueChanged, both after the field is updated.
                if (_hasDataName != value)
                {
                    _hasDataName = value;
                    OnPropertyChanged(nameof(HasDataName));
                    OnValueChanged(nameof(HasDataName));
                }
            }
        }

        /// <summary>
        /// プロパティ通知
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        private void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event field is null and nothing happens.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// 値の変更を通知する
        /// </summary>
        /// <param name="propertyName">The name of the property which value is changed.</param>
        private void OnValueChanged(String propertyName)
        {
            if (ValueChanged != null)
            {
                // The property name is passed along so listeners can tell which value changed.
                ValueChanged(this, new ValueChangedEventArgs(propertyName));
            };
        }
    }
}
