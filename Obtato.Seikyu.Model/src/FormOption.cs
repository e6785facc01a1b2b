/*
 * Holds form settings: the date default, rounding for amounts and tax, era display, default tax
 * counting, a form serial number starting at 1, auto-save and display switches, and printing by
 * tax rate. The constructor sets its defaults through the properties; no handler is attached to a
 * new instance yet, so this only fills fields. Each setter raises PropertyChanged only on a real
 * change, and the handler field is excluded from serialization, so deserialized copies start
 * without subscribers.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// オプションです。
	/// </summary>
	[Serializable]
	public class FormOption : INotifyPropertyChanged
	{
		/// <summary>
		/// オプションの新しいインスタンスを初期化します。
		/// </summary>
		public FormOption()
		{
			// Amount and tax rounding both default to RoundDown. They are separate settings, so
			// changing one leaves the other as it is.
			DefaultFormDate = DefaultFormDate.SysDate;
			BasicFractionHandling = FractionHandling.RoundDown;
			TaxFractionHandling = FractionHandling.RoundDown;
			Era = Era.Western;
			DefaultTaxCounting = TaxCounting.Included;
			// Starts at 1 rather than the int default of 0.
			FormSerialNo = 1;
			// Auto-save for customers and for products, the form total and the candidate tab all
			// start enabled.
			CustomerAutoSave = true;
			ProductAutoSave = true;
			ShowFormTotal = true;
			ShowCandidateTab = true;

			// These four flags already hold false, so the assignments change nothing and raise no
			// event. The tax counting for detailed per-rate printing is set to Included separately
			// from DefaultTaxCounting.
			this.ShowTaxBySubtotal = false;
			this.CalcUnitPriceByTaxClass = false;
			this.PrintByTaxRate_DeliveryInvoice = false;
			this.PrintByTaxRate_Detailed = false;
			this.PrintByTaxRate_DetailedTaxCounting = TaxCounting.Included;
		}

		#region プライベート変数

		private DefaultFormDate _DefaultFormDate;
		private FractionHandling _BasicFractionHandling;
		private FractionHandling _TaxFractionHandling;
		private Era _Era;
		private TaxCounting _DefaultTaxCounting;
		private int _FormSerialNo;
		private bool _CustomerAutoSave;
		private bool _ProductAutoSave;
		private bool _ShowFormTotal;
		/// <summary>
		/// _ShowTaxWarning and _PrintPreviewPageCount are not set by the constructor, so they start
		/// at false and at the enum's zero value.
		/// </summary>
		private bool _ShowTaxWarning;
		private bool _ShowCandidateTab;
		private PrintPreviewPageCount _PrintPreviewPageCount;
		private bool _ShowTaxBySubtotal;
		private bool _CalcUnitPriceByTaxClass;
		private bool _PrintByTaxRate_DeliveryInvoice;
		private bool _PrintByTaxRate_Detailed;
		private TaxCounting _PrintByTaxRate_DetailedTaxCounting;

		#endregion

		/// <summary>
		/// 日付に関するデフォルト値を指定するオプションを取得または設定します。
		/// </summary>
		public DefaultFormDate DefaultFormDate
		{
			get { return _DefaultFormDate; }
			set
			{
				// Enums compare by value, so assigning the current value is silent. Every property
				// below follows this pattern with its own name string, which must match the
				// property name for bindings to refresh.
				if (_DefaultFormDate != value)
				{
					_DefaultFormDate = value;
					OnPropertyChanged("DefaultFormDate");
				}
			}
		}

		/// <summary>
		/// 本体の端数処理を取得または設定します。
		/// </summary>
		public FractionHandling BasicFractionHandling
		{
			get { return _BasicFractionHandling; }
			set
			{
				if (_BasicFractionHandling != value)
				{
					_BasicFractionHandling = value;
					OnPropertyChanged("BasicFractionHandling");
				}
			}
		}

		/// <summary>
		/// 消費税の端数処理を取得または設定します。
		/// </summary>
		public FractionHandling TaxFractionHandling
		{
			get { return _TaxFractionHandling; }
			set
			{
				if (_TaxFractionHandling != value)
				{
					_TaxFractionHandling = value;
					OnPropertyChanged("TaxFractionHandling");
				}
			}
		}

		/// <summary>
		/// 元号指定を取得または設定します。
		/// </summary>
		public Era Era
		{
			get { return _Era; }
			set
			{
				if (_Era != value)
				{
					_Era = value;
					OnPropertyChanged("Era");
				}
			}
		}

		/// <summary>
		/// 明細の消費税の種類を取得または設定します。
		/// </summary>
		public TaxCounting DefaultTaxCounting
		{
			get { return _DefaultTaxCounting; }
			set
			{
				if (_DefaultTaxCounting != value)
				{
					_DefaultTaxCounting = value;
					OnPropertyChanged("DefaultTaxCounting");
				}
			}
		}

		/// <summary>
		/// 帳票番号の連番を取得または設定します。
		/// </summary>
		public int FormSerialNo
		{
			get { return _FormSerialNo; }
			set
			{
				// A plain int with no range check: any value, including 0 or a negative number, is
				// stored and notified.
				if (_FormSerialNo != value)
				{
					_FormSerialNo = value;
					OnPropertyChanged("FormSerialNo");
				}
			}
		}

		/// <summary>
		/// 取引先の自動保存を行うかどうかを示す値を取得または設定します。
		/// </summary>
		public bool CustomerAutoSave
		{
			get { return _CustomerAutoSave; }
			set
			{
				if (_CustomerAutoSave != value)
				{
					_CustomerAutoSave = value;
					OnPropertyChanged("CustomerAutoSave");
				}
			}
		}

		/// <summary>
		/// 品目の自動保存を行うかどうかを示す値を取得または設定します。
		/// </summary>
		public bool ProductAutoSave
		{
			get { return _ProductAutoSave; }
			set
			{
				if (_ProductAutoSave != value)
				{
					_ProductAutoSave = value;
					OnPropertyChanged("ProductAutoSave");
				}
			}
		}

		/// <summary>
		/// 帳票の合計を表示するかどうかを示す値を取得または設定します。
		/// </summary>
		public bool ShowFormTotal
		{
			get { return _ShowFormTotal; }
			set
			{
				if (_ShowFormTotal != value)
				{
					_ShowFormTotal = value;
					OnPropertyChanged("ShowFormTotal");
				}
			}
		}


		/// <summary>
		/// 消費税に関する警告の表示を行うかどうかを示す値を取得または設定します。
		/// </summary>
		public bool ShowTaxWarning
		{
			get { return _ShowTaxWarning; }
			set
			{
				if (_ShowTaxWarning != value)
				{
					_ShowTaxWarning = value;
					OnPropertyChanged("ShowTaxWarning");
				}
			}
		}

		/// <summary>
		/// 候補タブを表示するかどうかを取得または設定します。
		/// </summary>
		public bool ShowCandidateTab
		{
			get { return _ShowCandidateTab; }
			set
			{
				if (_ShowCandidateTab != value)
				{
					_ShowCandidateTab = value;
					OnPropertyChanged("ShowCandidateTab");
				}
			}
		}

		/// <summary>
		/// 印刷プレビュー時に一度に表示する頁数を取得または設定します。
		/// </summary>
		public PrintPreviewPageCount PrintPreviewPageCount
		{
			get { return _PrintPreviewPageCount; }
			set
			{
				if (_PrintPreviewPageCount != value)
				{
					_PrintPreviewPageCount = value;
					OnPropertyChanged("PrintPreviewPageCount");
				}
			}
		}

		/// <summary>
		/// 消費税を小計ごとに表示するかどうかを示す値を取得または設定します。
		/// </summary>
		public bool ShowTaxBySubtotal
		{
			get { return _ShowTaxBySubtotal; }
			set
			{
				if (_ShowTaxBySubtotal != value)
				{
					_ShowTaxBySubtotal = value;
					OnPropertyChanged("ShowTaxBySubtotal");
				}
			}
		}

		/// <summary>
		/// 単価を消費税区分ごとに計算するかどうかを示す値を取得または設定します。
		/// </summary>
		public bool CalcUnitPriceByTaxClass
		{
			get { return _CalcUnitPriceByTaxClass; }
			set
			{
				if (_CalcUnitPriceByTaxClass != value)
				{
					_CalcUnitPriceByTaxClass = value;
					OnPropertyChanged("CalcUnitPriceByTaxClass");
				}
			}
		}

		/// <summary>
		/// 納品書・請求書を税率ごとに印刷するかどうかを示す値を取得または設定します。
		/// </summary>
		public bool PrintByTaxRate_DeliveryInvoice
		{
			get { return _PrintByTaxRate_DeliveryInvoice; }
			set
			{
				if (_PrintByTaxRate_DeliveryInvoice != value)
				{
					_PrintByTaxRate_DeliveryInvoice = value;
					OnPropertyChanged("PrintByTaxRate_DeliveryInvoice");
				}
			}
		}

		/// <summary>
		/// 明細を税率ごとに印刷するかどうかを示す値を取得または設定します。
		/// </summary>
		public bool PrintByTaxRate_Detailed
		{
			get { return _PrintByTaxRate_Detailed; }
			set
			{
				if (_PrintByTaxRate_Detailed != value)
				{
					_PrintByTaxRate_Detailed = value;
					OnPropertyChanged("PrintByTaxRate_Detailed");
				}
			}
		}

		/// <summary>
		/// 明細を税率ごとに印刷する場合の消費税の種類を取得または設定します。
		/// </summary>
		public TaxCounting PrintByTaxRate_DetailedTaxCounting
		{
			get { return _PrintByTaxRate_DetailedTaxCounting; }
			set
			{
				// Kept apart from DefaultTaxCounting; changing the default does not update this
				// value.
				if (_PrintByTaxRate_DetailedTaxCounting != value)
				{
					_PrintByTaxRate_DetailedTaxCounting = value;
					OnPropertyChanged("PrintByTaxRate_DetailedTaxCounting");
				}
			}
		}

		#region INotifyPropertyChanged メンバ

		/// <summary>
		/// Keeps the subscribers out of serialization; the field is null after deserialization.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this._propertyChanged += value; }
			remove { this._propertyChanged -= value; }
		}

		/// <summary>
		/// プロパティの変更を通知します。
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			// Null means nobody has subscribed, and then nothing is raised.
			if (_propertyChanged != null)
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
