/*
 * Holds an enable flag and a collection of layout controls. Any change to the flag, to the
 * collection, or to a control inside it is folded into ValueChanged. The Controls setter hooks
 * both the collection's CollectionChanged and each control's ValueChanged. The constructor assigns
 * an empty collection through that setter, so the hooks exist from the start.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
    [Serializable]
    public class RestPage : INotifyPropertyChanged, INotifyValueChanged
    {
        private bool _isEnable;
        public bool IsEnable
        {
            get { return _isEnable; }

            set
            {
                if (_isEnable != value)
                {
                    _isEnable = value;
                    OnPropertyChanged("IsEnable");
                    OnValueChanged("IsEnable");
                }
            }
        }

        private ObservableCollection<ILayoutControl> _controls;
        public ObservableCollection<ILayoutControl> Controls
        {
            get { return _controls; }

            set
            {
                // This is a reference comparison. Assigning the same collection instance again is
                // ignored, so its handlers are not attached twice.
                if (_controls != value)
                {
                    _controls = value;

                    if (_controls != null)
                    {
                        // Items added after assignment are hooked here; items already in the
                        // collection when it is assigned are hooked below.
                        _controls.CollectionChanged += (sender, e) =>
                        {
                            // Raised for every collection action, including Remove, Replace, Move
                            // and Reset, and raised before any newly added controls are hooked.
                            OnValueChanged("Controls");

                            ModelHelper.ForEachNewItems<ILayoutControl>(e, (o) =>
                            {
                                o.ValueChanged += (ss, ee) =>
                                {
                                    OnValueChanged("Controls");
                                };
                            });
                        };

                        // Each entry gets its own relay. A control that appears twice in the
                        // collection gets two handlers and raises "Controls" twice per change.
                        foreach (ILayoutControl o in _controls)
                        {
                            o.ValueChanged += (ss, ee) =>
                            {
                                OnValueChanged("Controls");
                            };
                        }
                    }

                    OnPropertyChanged("Controls");
                    OnValueChanged("Controls");
                }
            }
        }


        /// <summary>
        /// The field: target puts NonSerialized on the delegate field, so binary serialization
        /// omits subscribers.
        /// </summary>
        [field: NonSerialized()]
        private PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [field: NonSerialized()]
        private EventHandler<ValueChangedEventArgs> _valueChanged;
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged(string propertyName)
        {
            if (_valueChanged != null)
            {
                _valueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Assigning through the setter rather than the field installs the CollectionChanged hook.
        /// The events it raises reach no one, since nothing can subscribe before the constructor
        /// returns.
        /// </summary>
        public RestPage()
        {
            this.Controls = new ObservableCollection<ILayoutControl>();
        }
    }
}
