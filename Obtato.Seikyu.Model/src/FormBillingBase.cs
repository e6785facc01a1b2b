/*
 * Adds nullable money amounts and a nullable paid flag to FormBase for billing forms. Each uses
 * the same compare-store-notify setter, raising PropertyChanged through
 * FormBase.OnPropertyChanged. The values are only stored: nothing here computes one amount from
 * another, so keeping them consistent is up to the callers.
 */
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	[System.SerializableAttribute()]
	public abstract class FormBillingBase : FormBase, INotifyPropertyChanged
	{
		#region フィールド
		/// <summary>
		/// All amounts start null, which keeps "not entered" distinct from 0.
		/// </summary>
		private decimal? _Total;
		private decimal? _ConsumptionTax;
		private decimal? _GensenZeigaku;
		private decimal? _TotalWithoutTax;

		private decimal? _PrevTotal;
		private decimal? _PaidMoney;
		private decimal? _CarryOver;
		private decimal? _ThisBuy;
		private decimal? _ThisTotal;
		/// <summary>
		/// Three-state and null until set; FormDetailed's constructor sets it to false.
		/// </summary>
		private bool? _Paid;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 請求系の書類の基底クラス。請求書、明細付き請求書、領収書などが対象
		/// </summary>
		protected FormBillingBase()
		{
		}
		#endregion

		#region プロパティ(公開)
		public decimal? Total
		{
			get { return this._Total; }
			set
			{
				// Lifted decimal comparison ignores scale. Changing 1.0m to 1.00m raises nothing
				// and keeps the stored 1.0m, so the scale first stored is what later formatting
				// sees.
				if (this._Total != value)
				{
					this._Total = value;
					this.OnPropertyChanged("Total");
				}
			}
		}
		public decimal? ConsumptionTax
		{
			get { return this._ConsumptionTax; }
			set
			{
				if (this._ConsumptionTax != value)
				{
					this._ConsumptionTax = value;
					this.OnPropertyChanged("ConsumptionTax");
				}
			}
		}
		public decimal? GensenZeigaku
		{
			get { return this._GensenZeigaku; }
			set
			{
				if (this._GensenZeigaku != value)
				{
					this._GensenZeigaku = value;
					this.OnPropertyChanged("GensenZeigaku");
				}
			}
		}
		public decimal? TotalWithoutTax
		{
			get { return this._TotalWithoutTax; }
			set
			{
				if (this._TotalWithoutTax != value)
				{
					this._TotalWithoutTax = value;
					this.OnPropertyChanged("TotalWithoutTax");
				}
			}
		}

		/// <summary>
		/// 前回御請求額
		/// </summary>
		public decimal? PrevTotal
		{
			get { return this._PrevTotal; }
			set
			{
				if (this._PrevTotal != value)
				{
					this._PrevTotal = value;
					this.OnPropertyChanged("PrevTotal");
				}
			}
		}

		/// <summary>
		/// 御入金額
		/// </summary>
		public decimal? PaidMoney
		{
			get { return this._PaidMoney; }
			set
			{
				if (this._PaidMoney != value)
				{
					this._PaidMoney = value;
					this.OnPropertyChanged("PaidMoney");
				}
			}
		}

		/// <summary>
		/// 繰越金額
		/// </summary>
		public decimal? CarryOver
		{
			get { return this._CarryOver; }
			set
			{
				if (this._CarryOver != value)
				{
					this._CarryOver = value;
					this.OnPropertyChanged("CarryOver");
				}
			}
		}

		/// <summary>
		/// 今回御買上額
		/// </summary>
		public decimal? ThisBuy
		{
			get { return this._ThisBuy; }
			set
			{
				if (this._ThisBuy != value)
				{
					this._ThisBuy = value;
					this.OnPropertyChanged("ThisBuy");
				}
			}
		}

		/// <summary>
		/// 今回御請求額
		/// </summary>
		public decimal? ThisTotal
		{
			get { return this._ThisTotal; }
			set
			{
				if (this._ThisTotal != value)
				{
					this._ThisTotal = value;
					this.OnPropertyChanged("ThisTotal");
				}
			}
		}

		/// <summary>
		/// 入金済みか
		/// </summary>
		public bool? Paid
		{
			get { return this._Paid; }
			set
			{
				// null, false and true are three distinct values here, so going from null to false
				// raises PropertyChanged.
				if (this._Paid != value)
				{
					this._Paid = value;
					this.OnPropertyChanged("Paid");
				}
			}
		}
		#endregion
	}
}
