/*
 * Holds bank account details as ten string fields and raises PropertyChanged, named after the
 * property, whenever a setter receives a value that differs from the stored one. HasInput reads
 * the same ten properties to report whether anything has been entered at all. The event handler
 * lives in a field that is excluded from serialization, so a deserialized copy starts with no
 * subscribers.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 口座情報クラス。
	/// </summary>
	[Serializable]
	public class AccountInfo : INotifyPropertyChanged
	{
		#region プライベート変数

		/// <summary>
		/// Every field starts as an empty string rather than null, so HasInput is false for a fresh
		/// instance. A setter can still store null, and IsNullOrEmpty treats that as no input as
		/// well.
		/// </summary>
		private string _BankName = string.Empty;
		private string _BankKana = string.Empty;
		private string _BankCode = string.Empty;
		private string _BranchName = string.Empty;
		private string _BranchKana = string.Empty;
		private string _BranchCode = string.Empty;
		private string _AccountType = string.Empty;
		private string _AccountNumber = string.Empty;
		private string _AccountName = string.Empty;
		private string _AccountKana = string.Empty;

		#endregion

		/// <summary>
		/// いずれかの口座情報項目が入力されているか
		/// </summary>
		public bool HasInput
		{
			// True as soon as any one of the ten properties is neither null nor empty; for
			// example, setting only AccountNumber to "1" makes it true. Being computed, it raises
			// no notification of its own, so a binding to it refreshes only when something reads
			// it again.
			get { return (!string.IsNullOrEmpty(this.BankName) || !string.IsNullOrEmpty(this.BankKana) || !string.IsNullOrEmpty(this.BankCode) || !string.IsNullOrEmpty(this.BranchName) || !string.IsNullOrEmpty(this.BranchKana) || !string.IsNullOrEmpty(this.BranchCode) || !string.IsNullOrEmpty(this.AccountType) || !string.IsNullOrEmpty(this.AccountNumber) || !string.IsNullOrEmpty(this.AccountName) || !string.IsNullOrEmpty(this.AccountKana)); }
		}

		/// <summary>
		/// 銀行名を取得または設定します。
		/// </summary>
		public string BankName
		{
			get { return this._BankName; }
			set
			{
				// String inequality compares contents, so assigning equal text raises no event.
				// The field is written before the event fires, so handlers read the new value.
				if (this._BankName != value)
				{
					this._BankName = value;
					this.OnPropertyChanged("BankName");
				}
			}
		}

		/// <summary>
		/// 銀行名カナを取得または設定します。
		/// </summary>
		public string BankKana
		{
			get { return this._BankKana; }
			set
			{
				if (this._BankKana != value)
				{
					this._BankKana = value;
					this.OnPropertyChanged("BankKana");
				}
			}
		}

		/// <summary>
		/// 銀行コードを取得または設定します。
		/// </summary>
		public string BankCode
		{
			get { return this._BankCode; }
			set
			{
				if (this._BankCode != value)
				{
					this._BankCode = value;
					this.OnPropertyChanged("BankCode");
				}
			}
		}

		/// <summary>
		/// 支店名を取得または設定します。
		/// </summary>
		public string BranchName
		{
			get { return this._BranchName; }
			set
			{
				if (this._BranchName != value)
				{
					this._BranchName = value;
					this.OnPropertyChanged("BranchName");
				}
			}
		}

		/// <summary>
		/// 支店名カナを取得または設定します。
		/// </summary>
		public string BranchKana
		{
			get { return this._BranchKana; }
			set
			{
				if (this._BranchKana != value)
				{
					this._BranchKana = value;
					this.OnPropertyChanged("BranchKana");
				}
			}
		}

		/// <summary>
		/// 支店コードを取得または設定します。
		/// </summary>
		public string BranchCode
		{
			get { return this._BranchCode; }
			set
			{
				if (this._BranchCode != value)
				{
					this._BranchCode = value;
					this.OnPropertyChanged("BranchCode");
				}
			}
		}

		/// <summary>
		/// 口座種類を取得または設定します。
		/// </summary>
		public string AccountType
		{
			get { return this._AccountType; }
			set
			{
				if (this._AccountType != value)
				{
					this._AccountType = value;
					this.OnPropertyChanged("AccountType");
				}
			}
		}

		/// <summary>
		/// 口座番号を取得または設定します。
		/// </summary>
		public string AccountNumber
		{
			get { return this._AccountNumber; }
			set
			{
				if (this._AccountNumber != value)
				{
					this._AccountNumber = value;
					this.OnPropertyChanged("AccountNumber");
				}
			}
		}

		/// <summary>
		/// 口座名義を取得または設定します。
		/// </summary>
		public string AccountName
		{
			get { return this._AccountName; }
			set
			{
				if (this._AccountName != value)
				{
					this._AccountName = value;
					this.OnPropertyChanged("AccountName");
				}
			}
		}

		/// <summary>
		/// 口座名義カナを取得または設定します。
		/// </summary>
		public string AccountKana
		{
			get { return this._AccountKana; }
			set
			{
				if (this._AccountKana != value)
				{
					this._AccountKana = value;
					this.OnPropertyChanged("AccountKana");
				}
			}
		}

		#region INotifyPropertyChanged メンバ

		/// <summary>
		/// Keeps the subscribers out of the serialized object graph; after deserialization the
		/// field is null until someone subscribes again.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// Custom accessors store handlers in the field above so that the NonSerialized attribute
		/// applies to them.
		/// </summary>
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
			// Null when nobody has subscribed or right after deserialization, and in that case no
			// event is raised.
			if (this._propertyChanged != null)
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
