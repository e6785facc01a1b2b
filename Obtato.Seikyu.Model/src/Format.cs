/*
 * Holds display and print options for a form: top and left margins plus a set of on/off switches,
 * each raising PropertyChanged when its value changes. The constructor turns most switches on and
 * leaves ShowTaxTypeString, PrintSameItem and both margins at their defaults of false and 0.
 */
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 帳票を表示する際の書式です。
	/// </summary>
	[System.SerializableAttribute()]
	public class Format : INotifyPropertyChanged
	{
		#region フィールド
		/// <summary>
		/// The constructor never sets the margins, so a new Format prints at 0 mm from the top and
		/// left edges.
		/// </summary>
		private double _MarginTop;
		private double _MarginLeft;
		/// <summary>
		/// Binary serialization stores these fields by name, so renaming one breaks loading data
		/// saved before the rename.
		/// </summary>
		private bool _ShowCustomerCode;
		private bool _ShowCustomerTitle;
		private bool _ShowCustomerTel;
		private bool _ShowCustomerFax;
		private bool _ShowCustomerDepartment;
		private bool _ShowCustomerPosition;
		private bool _ShowRecieptIncludedTax;
		private bool _PrintSameItem;
		private bool _ShowProductCode;
		private bool _ShowTaxTypeString;
		private bool _ShowPageNo;
		private bool _ShowOwnAddress;
		private bool _ShowConsumptionTax;
		private bool _ShowTotalWithoutTax;
		/// <summary>
		/// Excluded from serialization, so a deserialized Format starts with no subscribers.
		/// </summary>
		[System.NonSerializedAttribute()]
		private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 帳票書式の初期化を行います。
		/// </summary>
		public Format()
		{
			#region 初期値設定
			// These assignments go through the setters. Each one that sets true changes the field
			// from its default of false. The two that set false find no change and do nothing, so
			// they only restate the default.
			this.ShowConsumptionTax = true;
			this.ShowCustomerCode = true;
			this.ShowCustomerDepartment = true;
			this.ShowCustomerFax = true;
			this.ShowCustomerPosition = true;
			this.ShowCustomerTel = true;
			this.ShowCustomerTitle = true;
			this.ShowOwnAddress = true;
			this.ShowPageNo = true;
			this.ShowProductCode = true;
			this.ShowTaxTypeString = false;
			this.ShowRecieptIncludedTax = true;
			this.ShowTotalWithoutTax = true;
			this.PrintSameItem = false;
			#endregion
		}
		#endregion

		#region プロパティ(公開)
		/// <summary>
		/// 帳票の最上部からの印刷位置（ミリ単位）を取得します。
		/// </summary>
		public double MarginTop
		{
			get { return this._MarginTop; }
			set
			{
				// double != is true for NaN against NaN, so assigning double.NaN when the margin
				// is already NaN raises PropertyChanged every time. 0.0 and -0.0 compare equal, so
				// switching between them raises nothing.
				if (this._MarginTop != value)
				{
					this._MarginTop = value;
					this.OnPropertyChanged("MarginTop");
				}
			}
		}

		/// <summary>
		/// 帳票の左端からの印刷位置（ミリ単位）を取得します。
		/// </summary>
		public double MarginLeft
		{
			get { return this._MarginLeft; }
			set
			{
				if (this._MarginLeft != value)
				{
					this._MarginLeft = value;
					this.OnPropertyChanged("MarginLeft");
				}
			}
		}

		/// <summary>
		/// 顧客コードを表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowCustomerCode
		{
			get { return this._ShowCustomerCode; }
			set
			{
				// The name passed must match the property name exactly, or bindings on this switch
				// never see the change.
				if (this._ShowCustomerCode != value)
				{
					this._ShowCustomerCode = value;
					this.OnPropertyChanged("ShowCustomerCode");
				}
			}
		}

		/// <summary>
		/// 敬称を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowCustomerTitle
		{
			get { return this._ShowCustomerTitle; }
			set
			{
				if (this._ShowCustomerTitle != value)
				{
					this._ShowCustomerTitle = value;
					this.OnPropertyChanged("ShowCustomerTitle");
				}
			}
		}

		/// <summary>
		/// 顧客の電話番号を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowCustomerTel
		{
			get { return this._ShowCustomerTel; }
			set
			{
				if (this._ShowCustomerTel != value)
				{
					this._ShowCustomerTel = value;
					this.OnPropertyChanged("ShowCustomerTel");
				}
			}
		}

		/// <summary>
		/// 顧客の FAX 番号を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowCustomerFax
		{
			get { return this._ShowCustomerFax; }
			set
			{
				if (this._ShowCustomerFax != value)
				{
					this._ShowCustomerFax = value;
					this.OnPropertyChanged("ShowCustomerFax");
				}
			}
		}

		/// <summary>
		/// 部署を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowCustomerDepartment
		{
			get { return this._ShowCustomerDepartment; }
			set
			{
				if (this._ShowCustomerDepartment != value)
				{
					this._ShowCustomerDepartment = value;
					this.OnPropertyChanged("ShowCustomerDepartment");
				}
			}
		}

		/// <summary>
		/// 役職を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowCustomerPosition
		{
			get { return this._ShowCustomerPosition; }
			set
			{
				if (this._ShowCustomerPosition != value)
				{
					this._ShowCustomerPosition = value;
					this.OnPropertyChanged("ShowCustomerPosition");
				}
			}
		}

		/// <summary>
		/// 領収書に内税表記にするかを取得します
		/// </summary>
		public bool ShowRecieptIncludedTax
		{
			get { return this._ShowRecieptIncludedTax; }
			set
			{
				if (this._ShowRecieptIncludedTax != value)
				{
					this._ShowRecieptIncludedTax = value;
					this.OnPropertyChanged("ShowRecieptIncludedTax");
				}
			}
		}

		/// <summary>
		/// 先頭と同じ項目が続く場合は印字を省略するかどうかを取得します
		/// </summary>
		public bool PrintSameItem
		{
			get { return this._PrintSameItem; }
			set
			{
				if (this._PrintSameItem != value)
				{
					this._PrintSameItem = value;
					this.OnPropertyChanged("PrintSameItem");
				}
			}
		}

		/// <summary>
		/// 品番・型式を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowProductCode
		{
			get { return this._ShowProductCode; }
			set
			{
				if (this._ShowProductCode != value)
				{
					this._ShowProductCode = value;
					this.OnPropertyChanged("ShowProductCode");
				}
			}
		}

		/// <summary>
		/// 消費税の課税方式を表示または印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowTaxTypeString
		{
			get { return this._ShowTaxTypeString; }
			set
			{
				if (this._ShowTaxTypeString != value)
				{
					this._ShowTaxTypeString = value;
					this.OnPropertyChanged("ShowTaxTypeString");
				}
			}
		}

		/// <summary>
		/// ページ番号を印字するかどうかを表す値を取得します。
		/// </summary>
		public bool ShowPageNo
		{
			get { return this._ShowPageNo; }
			set
			{
				if (this._ShowPageNo != value)
				{
					this._ShowPageNo = value;
					this.OnPropertyChanged("ShowPageNo");
				}
			}
		}

		/// <summary>
		/// 発行者の住所を表示または印字するかを取得します。
		/// </summary>
		public bool ShowOwnAddress
		{
			get { return this._ShowOwnAddress; }
			set
			{
				if (this._ShowOwnAddress != value)
				{
					this._ShowOwnAddress = value;
					this.OnPropertyChanged("ShowOwnAddress");
				}
			}
		}

		/// <summary>
		/// 消費税表記するかを取得します。
		/// </summary>
		public bool ShowConsumptionTax
		{
			get { return this._ShowConsumptionTax; }
			set
			{
				if (this._ShowConsumptionTax != value)
				{
					this._ShowConsumptionTax = value;
					this.OnPropertyChanged("ShowConsumptionTax");
				}
			}
		}

		/// <summary>
		/// Starts true from the constructor, like ShowConsumptionTax.
		/// </summary>
		public bool ShowTotalWithoutTax
		{
			get { return this._ShowTotalWithoutTax; }
			set
			{
				if (this._ShowTotalWithoutTax != value)
				{
					this._ShowTotalWithoutTax = value;
					this.OnPropertyChanged("ShowTotalWithoutTax");
				}
			}
		}
		#endregion

		#region イベント(公開)
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this._propertyChanged += value; }
			remove { this._propertyChanged -= value; }
		}
		#endregion

		#region メソッド(保護)
		/// <summary>
		/// Runs handlers synchronously before the setter returns; with no subscribers, nothing is
		/// raised.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (this._propertyChanged != null)
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
