/*
 * Holds the form settings that a form editor reads: the default issue date, the rounding rules for
 * amounts and for tax, the era display, the default tax counting, the next form number, the
 * auto-save flags and the show-total flag. Every setter assigns and notifies only when the value
 * actually changes, raising PropertyChanged and then ValueChanged with the property name. The enum
 * properties are excluded from XML and stored through string companions, so the saved XML holds
 * the enum names rather than their numbers. The event handlers live in non-serialized fields, so
 * binary serialization never carries subscribers along.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
	/// <summary>
	/// 帳票設定
	/// </summary>
	[Serializable]
	public class FormOption : INotifyPropertyChanged, INotifyValueChanged
	{
		private DefaultFormDate _defaultFormDate;
		private FractionHandling _basicFractionHandling;
		private FractionHandling _taxFractionHandling;
		private Era _era;
		private TaxCounting _defaultTaxCounting;
		private int _formSerialNo;
		private bool _customerAutoSave;
		private bool _productAutoSave;
		private bool _showFormTotal;

		/// <summary>
		/// The field is non-serialized because the class is [Serializable] and the handler delegate
		/// points to subscribers. This is also why the events below use explicit add/remove
		/// accessors: the attribute can only be placed on a field.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		[NonSerialized]
		private EventHandler<ValueChangedEventArgs> _valueChanged;

		/// <summary>
		/// 初期化
		/// </summary>
		public FormOption()
		{
			// The constructor sets every value through its property. The events fire here, but no
			// handler can be attached yet, so in effect only the fields are set.
			DefaultFormDate = DefaultFormDate.SysDate;
			BasicFractionHandling = FractionHandling.RoundDown;
			TaxFractionHandling = FractionHandling.RoundDown;
			Era = Era.Western;
			DefaultTaxCounting = TaxCounting.Included;
			// This is the next form number to issue, not the last one used. The setter accepts any
			// int value without a range check.
			FormSerialNo = 1;
			CustomerAutoSave = true;
			ProductAutoSave = true;
			ShowFormTotal = true;
		}

		/// <summary>
		/// 新規登録の帳票の初期の発行日を取得する
		/// </summary>
		[XmlIgnore]
		public DefaultFormDate DefaultFormDate
		{
			get => _defaultFormDate;
			set
			{
				if (_defaultFormDate != value)
				{
					_defaultFormDate = value;
					// PropertyChanged is always raised before ValueChanged, so binding listeners
					// see the change first.
					OnPropertyChanged(nameof(DefaultFormDate));
					OnValueChanged(nameof(DefaultFormDate));
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("DefaultFormDate")]
		public string DefaultFormDateForStore
		{
			get => DefaultFormDate.ToString();
			// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name. For
			// example, "SysDate" becomes DefaultFormDate.SysDate, while "sysdate" throws.
			set => DefaultFormDate = (DefaultFormDate)Enum.Parse(typeof(DefaultFormDate), value);
		}

		/// <summary>
		/// 帳票計算の端数処理の種類を取得または設定する
		/// </summary>
		[XmlIgnore]
		public FractionHandling BasicFractionHandling
		{
			get => _basicFractionHandling;
			set
			{
				if (_basicFractionHandling != value)
				{
					_basicFractionHandling = value;
					OnPropertyChanged(nameof(BasicFractionHandling));
					OnValueChanged(nameof(BasicFractionHandling));
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("BasicFractionHandling")]
		public string BasicFractionHandlingForStore
		{
			get => BasicFractionHandling.ToString();
			set => BasicFractionHandling = (FractionHandling)Enum.Parse(typeof(FractionHandling), value);
		}

		/// <summary>
		/// The rounding rule for tax is kept separate from BasicFractionHandling, and both default
		/// to RoundDown.
		/// </summary>
		[XmlIgnore]
		public FractionHandling TaxFractionHandling
		{
			get => _taxFractionHandling;
			set
			{
				if (_taxFractionHandling != value)
				{
					_taxFractionHandling = value;
					OnPropertyChanged(nameof(TaxFractionHandling));
					OnValueChanged(nameof(TaxFractionHandling));
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("TaxFractionHandling")]
		public string TaxFractionHandlingForStore
		{
			get => TaxFractionHandling.ToString();
			set => TaxFractionHandling = (FractionHandling)Enum.Parse(typeof(FractionHandling), value);
		}

		/// <summary>
		/// 帳票の和暦西暦表示
		/// </summary>
		[XmlIgnore]
		public Era Era
		{
			get => _era;
			set
			{
				if (_era != value)
				{
					_era = value;
					OnPropertyChanged(nameof(Era));
					OnValueChanged(nameof(Era));
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("Era")]
		public string EraForStore
		{
			get => Era.ToString();
			set => Era = (Era)Enum.Parse(typeof(Era), value);
		}

		/// <summary>
		/// 新規の帳票の消費税計算方法を取得または設定する
		/// </summary>
		[XmlIgnore]
		public TaxCounting DefaultTaxCounting
		{
			get => _defaultTaxCounting;
			set
			{
				if (_defaultTaxCounting != value)
				{
					_defaultTaxCounting = value;
					OnPropertyChanged(nameof(DefaultTaxCounting));
					OnValueChanged(nameof(DefaultTaxCounting));
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("DefaultTaxCounting")]
		public string DefaultTaxCountingForStore
		{
			get => DefaultTaxCounting.ToString();
			set => DefaultTaxCounting = (TaxCounting)Enum.Parse(typeof(TaxCounting), value);
		}

		/// <summary>
		/// 帳票番号の次の番号を取得または設定する
		/// </summary>
		public int FormSerialNo
		{
			get => _formSerialNo;
			set
			{
				if (_formSerialNo != value)
				{
					_formSerialNo = value;
					OnPropertyChanged(nameof(FormSerialNo));
					OnValueChanged(nameof(FormSerialNo));
				}
			}
		}

		/// <summary>
		/// 得意先情報の自動登録
		/// </summary>
		public bool CustomerAutoSave
		{
			get => _customerAutoSave;
			set
			{
				if (_customerAutoSave != value)
				{
					_customerAutoSave = value;
					OnPropertyChanged(nameof(CustomerAutoSave));
					OnValueChanged(nameof(CustomerAutoSave));
				}
			}
		}

		/// <summary>
		/// 商品情報の自動登録
		/// </summary>
		public bool ProductAutoSave
		{
			get => _productAutoSave;
			set
			{
				if (_productAutoSave != value)
				{
					_productAutoSave = value;
					OnPropertyChanged(nameof(ProductAutoSave));
					OnValueChanged(nameof(ProductAutoSave));
				}
			}
		}

		/// <summary>
		/// Unlike the enum settings, bool and int properties are serialized directly and need no
		/// string companion.
		/// </summary>
		public bool ShowFormTotal
		{
			get => _showFormTotal;
			set
			{
				if (_showFormTotal != value)
				{
					_showFormTotal = value;
					OnPropertyChanged(nameof(ShowFormTotal));
					OnValueChanged(nameof(ShowFormTotal));
				}
			}
		}


		/// <summary>
		/// プロパティ値が変更されたときに発生する
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add => _propertyChanged += value;
			remove => _propertyChanged -= value;
		}
		private void OnPropertyChanged(string propertyName)
		{
			// The null-conditional call means that raising the event with no subscribers does
			// nothing.
			_propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// プロパティ値が変更されたときに発生する
		/// </summary>
		public event EventHandler<ValueChangedEventArgs> ValueChanged
		{
			add => _valueChanged += value;
			remove => _valueChanged -= value;
		}
		private void OnValueChanged(string propertyName)
		{
			// ValueChanged carries the same property name as PropertyChanged, but in its own
			// event-args type.
			_valueChanged?.Invoke(this, new ValueChangedEventArgs(propertyName));
		}
	}
}
