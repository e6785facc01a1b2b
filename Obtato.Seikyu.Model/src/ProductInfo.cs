/*
 * Holds one product entry: its ID, code, name, prices with and without tax, tax category ID, memo
 * and display order. Each setter raises PropertyChanged only when the new value differs, and the
 * handler field is excluded from serialization.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 品目情報クラス。
	/// </summary>
	[Serializable]
	public class ProductInfo : INotifyPropertyChanged
	{
		#region プライベート変数

		Guid _ID;
		private string _ProductCode = string.Empty;
		private string _ProductName = string.Empty;
		/// <summary>
		/// The prices are nullable so an unentered price stays distinct from zero. The two are
		/// stored independently, and nothing here keeps them consistent with each other or with
		/// TaxTypeID.
		/// </summary>
		decimal? _EachWithTax;
		decimal? _EachWithoutTax;
		/// <summary>
		/// Guid.Empty until set, as is _ID; unlike Favorite, no constructor here assigns a new
		/// Guid.
		/// </summary>
		Guid _TaxTypeID;
		private string _Memo = string.Empty;
		int _OrderNo;

		#endregion

		/// <summary>
		/// IDを取得または設定します。
		/// </summary>
		public Guid ID
		{
			get { return _ID; }
			set
			{
				if (_ID != value)
				{
					_ID = value;
					this.OnPropertyChanged("ID");
				}
			}
		}

		/// <summary>
		/// コードを取得または設定します。
		/// </summary>
		public string ProductCode
		{
			get { return _ProductCode; }
			set
			{
				if (_ProductCode != value)
				{
					_ProductCode = value;
					this.OnPropertyChanged("ProductCode");
				}
			}
		}

		/// <summary>
		/// 品目名を取得または設定します。
		/// </summary>
		public string ProductName
		{
			get { return _ProductName; }
			set
			{
				if (_ProductName != value)
				{
					_ProductName = value;
					this.OnPropertyChanged("ProductName");
				}
			}
		}

		/// <summary>
		/// 税込価格を取得または設定します。
		/// </summary>
		public decimal? EachWithTax
		{
			get { return _EachWithTax; }
			set
			{
				// Comparison of nullable values: changing null to 0 counts as a change and
				// notifies, while changing 100 to 100.00 does not, because decimal equality
				// ignores trailing zeros.
				if (_EachWithTax != value)
				{
					_EachWithTax = value;
					this.OnPropertyChanged("EachWithTax");
				}
			}
		}

		/// <summary>
		/// 本体価格を取得または設定します。
		/// </summary>
		public decimal? EachWithoutTax
		{
			get { return _EachWithoutTax; }
			set
			{
				if (_EachWithoutTax != value)
				{
					_EachWithoutTax = value;
					this.OnPropertyChanged("EachWithoutTax");
				}
			}
		}

		/// <summary>
		/// 消費税区分IDを取得または設定します。
		/// </summary>
		public Guid TaxTypeID
		{
			get { return _TaxTypeID; }
			set
			{
				if (_TaxTypeID != value)
				{
					_TaxTypeID = value;
					this.OnPropertyChanged("TaxTypeID");
				}
			}
		}

		/// <summary>
		/// 備考を取得または設定します。
		/// </summary>
		public string Memo
		{
			get { return _Memo; }
			set
			{
				if (_Memo != value)
				{
					_Memo = value;
					this.OnPropertyChanged("Memo");
				}
			}
		}

		/// <summary>
		/// 表示順序を取得または設定します。
		/// </summary>
		public int OrderNo
		{
			get { return _OrderNo; }
			set
			{
				if (_OrderNo != value)
				{
					_OrderNo = value;
					this.OnPropertyChanged("OrderNo");
				}
			}
		}

		#region INotifyPropertyChanged メンバ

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
			if (_propertyChanged != null)
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

	}
}
