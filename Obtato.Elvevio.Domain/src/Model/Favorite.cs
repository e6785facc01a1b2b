/*
 * Holds a named set of criteria values (text fields, nullable type and state choices, three
 * DateCriteria objects) plus updated and created timestamps, and reports changes through two
 * events. Every setter stores a value only when it differs from the current one, and then raises
 * PropertyChanged followed by ValueChanged with the property's name. Each DateCriteria assigned
 * through its setter gets a handler that turns its own ValueChanged into this object's
 * ValueChanged, so edits inside a criteria object bubble up without PropertyChanged. Both events
 * keep their subscribers in NonSerialized fields, so a serialized copy comes back with no
 * subscribers.
 */
using System;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
	[Serializable]
	public class Favorite : INotifyPropertyChanged, INotifyValueChanged
	{
		/// <summary>
		/// Custom add and remove store handlers in the NonSerialized field below, so serialization
		/// never tries to write the subscribers.
		/// </summary>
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
			// The null check makes raising the event a no-op when nobody has subscribed.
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
		/// <summary>
		/// ValueChanged is wider than PropertyChanged: it also fires when a nested DateCriteria
		/// reports a change, so listeners that track any edit should use this event.
		/// </summary>
		private void OnValueChanged(string propertyName)
		{
			if (_valueChanged != null)
				_valueChanged.Invoke(this, new ValueChangedEventArgs(propertyName));
		}


		public Favorite()
		{
			// Assigning through the setters rather than the fields makes each new DateCriteria get
			// its forwarding handler.
			this.FormDateCriteria = new DateCriteria();
			this.DateUpdatedCriteria = new DateCriteria();
			this.DateCreatedCriteria = new DateCriteria();
			// DateTime defaults already match the field initializers, so these setters find no
			// difference and raise no events.
			this.DateUpdated = default(DateTime);
			this.DateCreated = default(DateTime);
		}

		//名前
		private string _favoriteName = string.Empty;
		public string FavoriteName
		{
			get { return _favoriteName; }
			set
			{
				// String comparison is by value, so assigning the same text again raises nothing;
				// null is accepted and counts as different from the empty start value.
				if (_favoriteName != value)
				{
					_favoriteName = value;
					OnPropertyChanged(nameof(this.FavoriteName));
					OnValueChanged(nameof(this.FavoriteName));
				}
			}
		}


		//帳票形式
		private FormType? _formTypeCriteria = null;
		public FormType? FormTypeCriteria
		{
			get { return _formTypeCriteria; }
			set
			{
				// Nullable comparison treats null and null as equal, so null to 3 or 3 to null
				// raises both events, while null to null raises none.
				if (_formTypeCriteria != value)
				{
					_formTypeCriteria = value;
					OnPropertyChanged(nameof(this.FormTypeCriteria));
					OnValueChanged(nameof(this.FormTypeCriteria));
				}
			}
		}


		//レイアウト
		private string _layoutNameCriteria = string.Empty;
		public string LayoutNameCriteria
		{
			get { return _layoutNameCriteria; }
			set
			{
				if (_layoutNameCriteria != value)
				{
					_layoutNameCriteria = value;
					OnPropertyChanged(nameof(this.LayoutNameCriteria));
					OnValueChanged(nameof(this.LayoutNameCriteria));
				}
			}
		}


		//伝票No.
		private string _formNoCriteria = string.Empty;
		public string FormNoCriteria
		{
			get { return _formNoCriteria; }
			set
			{
				if (_formNoCriteria != value)
				{
					_formNoCriteria = value;
					OnPropertyChanged(nameof(this.FormNoCriteria));
					OnValueChanged(nameof(this.FormNoCriteria));
				}
			}
		}


		//得意先/仕入先
		private string _customerNameCriteria = string.Empty;
		public string CustomerNameCriteria
		{
			get { return _customerNameCriteria; }
			set
			{
				if (_customerNameCriteria != value)
				{
					_customerNameCriteria = value;
					OnPropertyChanged(nameof(this.CustomerNameCriteria));
					OnValueChanged(nameof(this.CustomerNameCriteria));
				}
			}
		}


		//ご担当者様
		private string _contactPersonCriteria = string.Empty;
		public string ContactPersonCriteria
		{
			get { return _contactPersonCriteria; }
			set
			{
				if (_contactPersonCriteria != value)
				{
					_contactPersonCriteria = value;
					OnPropertyChanged(nameof(this.ContactPersonCriteria));
					OnValueChanged(nameof(this.ContactPersonCriteria));
				}
			}
		}


		//品名
		private string _productNameCriteria = string.Empty;
		public string ProductNameCriteria
		{
			get { return _productNameCriteria; }
			set
			{
				if (_productNameCriteria != value)
				{
					_productNameCriteria = value;
					OnPropertyChanged(nameof(this.ProductNameCriteria));
					OnValueChanged(nameof(this.ProductNameCriteria));
				}
			}
		}


		//伝票日付
		private DateCriteria _formDateCriteria;
		public DateCriteria FormDateCriteria
		{
			get { return _formDateCriteria; }
			set
			{
				// A replaced DateCriteria keeps any handler this setter attached to it earlier.
				if (_formDateCriteria != value)
				{
					_formDateCriteria = value;
					// A null value gets no subscription; otherwise later edits inside the object
					// raise ValueChanged under this property's name, with no PropertyChanged.
					if (_formDateCriteria != null) _formDateCriteria.ValueChanged += (sender, e) => OnValueChanged(nameof(this.FormDateCriteria));
					OnPropertyChanged(nameof(this.FormDateCriteria));
					OnValueChanged(nameof(this.FormDateCriteria));
				}
			}
		}


		//更新日
		private DateCriteria _dateUpdatedCriteria;
		public DateCriteria DateUpdatedCriteria
		{
			get { return _dateUpdatedCriteria; }
			set
			{
				if (_dateUpdatedCriteria != value)
				{
					_dateUpdatedCriteria = value;
					if (_dateUpdatedCriteria != null) _dateUpdatedCriteria.ValueChanged += (sender, e) => OnValueChanged(nameof(this.DateUpdatedCriteria));
					OnPropertyChanged(nameof(this.DateUpdatedCriteria));
					OnValueChanged(nameof(this.DateUpdatedCriteria));
				}
			}
		}


		//作成日
		private DateCriteria _dateCreatedCriteria;
		public DateCriteria DateCreatedCriteria
		{
			get { return _dateCreatedCriteria; }
			set
			{
				if (_dateCreatedCriteria != value)
				{
					_dateCreatedCriteria = value;
					if (_dateCreatedCriteria != null) _dateCreatedCriteria.ValueChanged += (sender, e) => OnValueChanged(nameof(this.DateCreatedCriteria));
					OnPropertyChanged(nameof(this.DateCreatedCriteria));
					OnValueChanged(nameof(this.DateCreatedCriteria));
				}
			}
		}


		//支払状態
		private PaidState? _paidCriteria = null;
		public PaidState? PaidCriteria
		{
			get { return _paidCriteria; }
			set
			{
				// Same nullable rule as FormTypeCriteria: only a real switch between null and a
				// state, or between states, raises events.
				if (_paidCriteria != value)
				{
					_paidCriteria = value;
					OnPropertyChanged(nameof(this.PaidCriteria));
					OnValueChanged(nameof(this.PaidCriteria));
				}
			}
		}


		//印刷状態
		private PrintState? _printedCriteria = null;
		public PrintState? PrintedCriteria
		{
			get { return _printedCriteria; }
			set
			{
				if (_printedCriteria != value)
				{
					_printedCriteria = value;
					OnPropertyChanged(nameof(this.PrintedCriteria));
					OnValueChanged(nameof(this.PrintedCriteria));
				}
			}
		}


		//備忘録
		private string _memoCriteria = string.Empty;
		public string MemoCriteria
		{
			get { return _memoCriteria; }
			set
			{
				if (_memoCriteria != value)
				{
					_memoCriteria = value;
					OnPropertyChanged(nameof(this.MemoCriteria));
					OnValueChanged(nameof(this.MemoCriteria));
				}
			}
		}


		//更新日
		private DateTime _dateUpdated = default(DateTime);
		public DateTime DateUpdated
		{
			get { return _dateUpdated; }
			set
			{
				// DateTime comparison uses ticks only, so two values with the same ticks but
				// different Kind raise nothing.
				if (_dateUpdated != value)
				{
					_dateUpdated = value;
					OnPropertyChanged(nameof(this.DateUpdated));
					OnValueChanged(nameof(this.DateUpdated));
				}
			}
		}


		//作成日
		private DateTime _dateCreated = default(DateTime);
		public DateTime DateCreated
		{
			get { return _dateCreated; }
			set
			{
				if (_dateCreated != value)
				{
					_dateCreated = value;
					OnPropertyChanged(nameof(this.DateCreated));
					OnValueChanged(nameof(this.DateCreated));
				}
			}
		}
	}
}
