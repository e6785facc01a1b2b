/*
 * Holds an observable collection of ILayoutControl items and reports every change in it as
 * ValueChanged with the name Controls. The collection setter attaches a CollectionChanged handler
 * that raises that event and subscribes to each new item's ValueChanged, so edits inside a control
 * bubble up the same way. Event subscribers sit in NonSerialized fields and are absent after
 * deserialization.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
	[Serializable]
	public class FirstPage : INotifyPropertyChanged, INotifyValueChanged
	{
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { _propertyChanged += value; }
			remove { _propertyChanged -= value; }
		}
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			if (_propertyChanged != null)
				_propertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}


		[field: NonSerialized]
		public event EventHandler<ValueChangedEventArgs> ValueChanged
		{
			add { _valueChanged += value; }
			remove { _valueChanged -= value; }
		}
		[NonSerialized]
		private EventHandler<ValueChangedEventArgs> _valueChanged;
		private void OnValueChanged(string propertyName)
		{
			if (_valueChanged != null)
				_valueChanged.Invoke(this, new ValueChangedEventArgs(propertyName));
		}


		public FirstPage()
		{
			// Going through the setter attaches the collection handler from the start.
			this.Controls = new ObservableCollection<ILayoutControl>();
		}


		//子コントロールコレクション
		private ObservableCollection<ILayoutControl> _controls;
		public ObservableCollection<ILayoutControl> Controls
		{
			get { return _controls; }
			set
			{
				if (_controls != value)
				{
					_controls = value;
					// Controls already inside a collection when it is assigned get no item
					// subscription here; only items arriving through later CollectionChanged
					// events do.
					if (_controls != null)
						_controls.CollectionChanged += (sender, e) =>
						{
							OnValueChanged(nameof(this.Controls));
							// ModelHelper.ForEachNewItems receives the change arguments and a
							// callback for ILayoutControl items, which subscribes each one so its
							// own edits raise ValueChanged for Controls.
							ModelHelper.ForEachNewItems(e, (ILayoutControl o) =>
							{
								o.ValueChanged += (ss, ee) =>
								{
									OnValueChanged(nameof(this.Controls));
								};
							});
						};
					OnPropertyChanged(nameof(this.Controls));
					OnValueChanged(nameof(this.Controls));
				}
			}
		}
	}
}
