/*
 * Abstract base for every form document. It holds issuer, bank account, customer, quote, optional
 * and layout values behind setters that raise PropertyChanged only when a value actually changes.
 * SetUserInfo and SetAccountInfo bulk-copy issuer and account data through those same setters, so
 * bindings hear about each field that differs. FormBase never creates its collections, Layout or
 * Format, so they stay null until a derived constructor such as FormDetailed's or a caller assigns
 * them. Copy returns a shallow clone that shares those reference members with the original.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// XmlSerializer can write or read a derived form through a FormBase-typed reference only if
	/// that type is listed here, so each new form type needs its own XmlInclude.
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(FormQuoteDeliveryInvoice))]
	[XmlInclude(typeof(FormRecipt))]
	[XmlInclude(typeof(FormDetailed))]
	public abstract class FormBase : INotifyPropertyChanged
	{
		#region フィールド
		/// <summary>
		/// Value-type fields start at their defaults: Guid.Empty, DateTime.MinValue, the zero value
		/// of FormType, and false. FormDetailed's constructor overwrites ID and both dates.
		/// </summary>
		private Guid _ID;
		private DateTime _DateCreated;
		private DateTime _DateUpdated;
		/// <summary>
		/// Stored independently of the runtime class; nothing here checks that it matches the
		/// derived type.
		/// </summary>
		private FormType _FormType;
		private bool _Printed;

		/// <summary>
		/// Text fields start as string.Empty so a new form shows empty text rather than null. The
		/// setters still accept null, and null and string.Empty count as different values, so
		/// switching between them raises PropertyChanged.
		/// </summary>
		private string _FormName = string.Empty;
		private string _Memo = string.Empty;

		private string _SystemMemo = string.Empty;

		/// <summary>
		/// Nullable so that "not given" stays distinct from every real date or number, including
		/// zero.
		/// </summary>
		private DateTime? _FormDate;
		private int? _FormNo;

		private string _BusinessName = string.Empty;
		private string _OwnZip = string.Empty;
		private string _OwnAddress1 = string.Empty;
		private string _OwnAddress2 = string.Empty;
		private string _OwnTel = string.Empty;
		private string _OwnFax = string.Empty;
		private string _BusinessNumber = string.Empty;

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

		private string _SalesPerson = string.Empty;

		private string _CustomerCode = string.Empty;
		private string _CustomerName = string.Empty;
		private string _CustomerZip = string.Empty;
		private string _CustomerAddress1 = string.Empty;
		private string _CustomerAddress2 = string.Empty;
		private string _CustomerTel = string.Empty;
		private string _CustomerFax = string.Empty;
		private string _CustomerPosition = string.Empty;
		private string _CustomerDepartment = string.Empty;
		private string _CustomerContactPerson = string.Empty;
		private string _CustomerTitle = string.Empty;

		private string _QuoteSubject = string.Empty;
		private string _QuoteDeliveryDueDate = string.Empty;
		private string _QuoteDealProcess = string.Empty;
		private string _QuoteDeliveryPlace = string.Empty;
		private string _QuoteExpirationDate = string.Empty;

		private string _Abstract = string.Empty;

		/// <summary>
		/// These three collections are null until assigned. Code handling a FormBase that is not a
		/// FormDetailed cannot assume they exist.
		/// </summary>
		private ObservableCollection<string> _OptionalStrings;

		private ObservableCollection<decimal?> _OptionalNumbers;

		private ObservableCollection<DateTime?> _OptionalDates;

		/// <summary>
		/// Nested lists: the SealList setter reports only replacement of the outer list. Edits to
		/// the outer or inner lists are reported only by those collections' own events.
		/// </summary>
		private ObservableCollection<ObservableCollection<SalesPersonSeal>> _SealList;

		/// <summary>
		/// Kept out of binary serialization, so serializing a form does not write its handlers, and
		/// a deserialized form starts with no subscribers.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// Layout, LayoutID and LayoutName are independent fields; nothing in this class updates
		/// one when another is set.
		/// </summary>
		private LayoutBase _Layout;
		private Guid _LayoutID;
		private string _LayoutName = string.Empty;

		private Format _Format;
		#endregion

		#region メソッド(公開)
		/// <summary>
		/// Copies seven issuer fields from userInfo through the property setters, so only fields
		/// whose value differs raise PropertyChanged. Calling it twice with the same data raises
		/// nothing the second time. A null userInfo throws NullReferenceException on the first
		/// assignment, before any field changes.
		/// </summary>
		public void SetUserInfo(UserInfo userInfo)
		{
			// The assignment order fixes the event order: BusinessName, OwnAddress1, OwnAddress2,
			// OwnFax, OwnTel, OwnZip, BusinessNumber. A handler that throws stops the copy
			// partway, leaving the earlier fields updated and the later ones unchanged.
			this.BusinessName = userInfo.BusinessName;
			this.OwnAddress1 = userInfo.Address1;
			this.OwnAddress2 = userInfo.Address2;
			this.OwnFax = userInfo.Fax;
			this.OwnTel = userInfo.Tel;
			this.OwnZip = userInfo.Zip;
			this.BusinessNumber = userInfo.BusinessNumber;
		}

		/// <summary>
		/// Copies all ten bank and account fields in the same way as SetUserInfo. A null
		/// accountInfo throws before anything is assigned.
		/// </summary>
		public void SetAccountInfo(AccountInfo accountInfo)
		{
			// If a handler throws during one of these notifications, the fields before it stay
			// updated and the remaining ones keep their old values.
			this.BankName = accountInfo.BankName;
			this.BankKana = accountInfo.BankKana;
			this.BankCode = accountInfo.BankCode;
			this.BranchName = accountInfo.BranchName;
			this.BranchKana = accountInfo.BranchKana;
			this.BranchCode = accountInfo.BranchCode;
			this.AccountType = accountInfo.AccountType;
			this.AccountNumber = accountInfo.AccountNumber;
			this.AccountName = accountInfo.AccountName;
			this.AccountKana = accountInfo.AccountKana;
		}
		#endregion

		#region プロパティ(公開)
		/// <summary>
		/// 帳票IDを取得します。<para/>
		/// デフォルト値: Guid.Empty.
		/// </summary>
		public Guid ID
		{
			get { return this._ID; }
			set
			{
				// Every setter in this class has this shape: compare with the stored value, store
				// it, then raise PropertyChanged with the property's name as a literal string.
				// Renaming a property without changing that string leaves bindings listening for
				// the old name.
				if (this._ID != value)
				{
					// The field is assigned before notifying, so a handler that reads the property
					// sees the new value.
					this._ID = value;
					this.OnPropertyChanged("ID");
				}
			}
		}

		/// <summary>
		/// 帳票作成日時を取得します。<para/>
		/// デフォルト値: DateTime.MinValue.
		/// </summary>
		public DateTime DateCreated
		{
			get { return this._DateCreated; }
			set
			{
				// DateTime equality compares ticks only, so a value that differs just in Kind
				// (local vs UTC) counts as unchanged and raises nothing.
				if (this._DateCreated != value)
				{
					this._DateCreated = value;
					this.OnPropertyChanged("DateCreated");
				}
			}
		}

		/// <summary>
		/// 帳票更新日時を取得します。<para/>
		/// デフォルト値: DateTime.MinValue.
		/// </summary>
		public DateTime DateUpdated
		{
			get { return this._DateUpdated; }
			set
			{
				if (this._DateUpdated != value)
				{
					this._DateUpdated = value;
					this.OnPropertyChanged("DateUpdated");
				}
			}
		}

		/// <summary>
		/// 帳票の型を取得します。<para/>
		/// デフォルト値: FormType.None.
		/// </summary>
		public FormType FormType
		{
			get { return this._FormType; }
			set
			{
				if (this._FormType != value)
				{
					this._FormType = value;
					this.OnPropertyChanged("FormType");
				}
			}
		}

		/// <summary>
		/// 印刷したかどうかを示す値を取得します。<para/>
		/// デフォルト値: false.
		/// </summary>
		public bool Printed
		{
			get { return this._Printed; }
			set
			{
				if (this._Printed != value)
				{
					this._Printed = value;
					this.OnPropertyChanged("Printed");
				}
			}
		}
		#endregion

		#region プロパティ(帳票作成者が記入する項目群)
		/// <summary>
		/// 名称を取得します。主に見積書に記載されます。<para/>
		/// デフォルト値: string.Empty.
		/// </summary>
		public string FormName
		{
			get { return this._FormName; }
			set
			{
				// String != compares contents, so assigning a different string object with the
				// same text raises nothing.
				if (this._FormName != value)
				{
					this._FormName = value;
					this.OnPropertyChanged("FormName");
				}
			}
		}

		/// <summary>
		/// 摘要を取得または設定します。<para/>
		/// デフォルト値: string.Empty.
		/// </summary>
		public string Memo
		{
			get { return this._Memo; }
			set
			{
				if (this._Memo != value)
				{
					this._Memo = value;
					this.OnPropertyChanged("Memo");
				}
			}
		}
		/// <summary>
		/// システム用のメモを取得または設定します。
		/// </summary>
		public string SystemMemo
		{
			get { return this._SystemMemo; }
			set
			{
				if (this._SystemMemo != value)
				{
					this._SystemMemo = value;
					this.OnPropertyChanged("SystemMemo");
				}
			}
		}
		/// <summary>
		/// 作成日時を取得します。null が指定された場合、ユーザー入力画面で作成日時を入力できます。
		/// </summary>
		public DateTime? FormDate
		{
			get { return this._FormDate; }
			set
			{
				// Lifted comparison on the nullable: null to null raises nothing, while null to a
				// date or a date to null raises PropertyChanged.
				if (this._FormDate != value)
				{
					this._FormDate = value;
					this.OnPropertyChanged("FormDate");
				}
			}
		}
		/// <summary>
		/// 帳票管理番号を取得します。null が指定された場合、ユーザー入力画面で帳票管理番号を入力できます。
		/// </summary>
		public int? FormNo
		{
			get { return this._FormNo; }
			set
			{
				if (this._FormNo != value)
				{
					this._FormNo = value;
					this.OnPropertyChanged("FormNo");
				}
			}
		}
		#endregion

		#region プロパティ(発行者情報)
		/// <summary>
		/// 帳票発行会社名を取得または設定します。
		/// </summary>
		public string BusinessName
		{
			get { return this._BusinessName; }
			set
			{
				if (this._BusinessName != value)
				{
					this._BusinessName = value;
					this.OnPropertyChanged("BusinessName");
				}
			}
		}

		/// <summary>
		/// 発行会社の郵便番号を取得または設定します。
		/// </summary>
		public string OwnZip
		{
			get { return this._OwnZip; }
			set
			{
				if (this._OwnZip != value)
				{
					this._OwnZip = value;
					this.OnPropertyChanged("OwnZip");
				}
			}
		}

		/// <summary>
		/// 発行会社の住所 1 行目を取得または設定します。
		/// </summary>
		public string OwnAddress1
		{
			get { return this._OwnAddress1; }
			set
			{
				if (this._OwnAddress1 != value)
				{
					this._OwnAddress1 = value;
					this.OnPropertyChanged("OwnAddress1");
				}
			}
		}

		/// <summary>
		/// 発行会社の住所 2 行目を取得または設定します。
		/// </summary>
		public string OwnAddress2
		{
			get { return this._OwnAddress2; }
			set
			{
				if (this._OwnAddress2 != value)
				{
					this._OwnAddress2 = value;
					this.OnPropertyChanged("OwnAddress2");
				}
			}
		}

		/// <summary>
		/// 発行会社の電話番号を取得または設定します。
		/// </summary>
		public string OwnTel
		{
			get { return this._OwnTel; }
			set
			{
				if (this._OwnTel != value)
				{
					this._OwnTel = value;
					this.OnPropertyChanged("OwnTel");
				}
			}
		}

		/// <summary>
		/// 発行会社の FAX 番号を取得または設定します。
		/// </summary>
		public string OwnFax
		{
			get { return this._OwnFax; }
			set
			{
				if (this._OwnFax != value)
				{
					this._OwnFax = value;
					this.OnPropertyChanged("OwnFax");
				}
			}
		}

		/// <summary>
		/// 発行会社の法人番号を取得または設定します。
		/// </summary>
		public string BusinessNumber
		{
			get { return this._BusinessNumber; }
			set
			{
				if (this._BusinessNumber != value)
				{
					this._BusinessNumber = value;
					this.OnPropertyChanged("BusinessNumber");
				}
			}
		}
		#endregion

		#region プロパティ(発行者の振込口座情報)
		/// <summary>
		/// 金融機関名を取得または設定します。
		/// </summary>
		public string BankName
		{
			get { return this._BankName; }
			set
			{
				if (this._BankName != value)
				{
					this._BankName = value;
					this.OnPropertyChanged("BankName");
				}
			}
		}

		/// <summary>
		/// 金融機関名(ふりがな)を取得または設定します。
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
		/// 金融機関コード（銀行コード）を取得または設定します。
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
		/// 支店名(ふりがな)を取得または設定します。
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
		/// 口座種別を取得または設定します。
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
		/// 口座名義(ふりがな)を取得または設定します。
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
		#endregion

		#region プロパティ(帳票作成者情報)
		public string SalesPerson
		{
			get { return this._SalesPerson; }
			set
			{
				if (this._SalesPerson != value)
				{
					this._SalesPerson = value;
					this.OnPropertyChanged("SalesPerson");
				}
			}
		}
		#endregion

		#region プロパティ(顧客情報)
		/// <summary>
		/// 顧客コードを取得または設定します。
		/// </summary>
		public string CustomerCode
		{
			get { return this._CustomerCode; }
			set
			{
				if (this._CustomerCode != value)
				{
					this._CustomerCode = value;
					this.OnPropertyChanged("CustomerCode");
				}
			}
		}

		/// <summary>
		/// 顧客の企業名を取得または設定します。
		/// </summary>
		public string CustomerName
		{
			get { return this._CustomerName; }
			set
			{
				if (this._CustomerName != value)
				{
					this._CustomerName = value;
					this.OnPropertyChanged("CustomerName");
				}
			}
		}

		/// <summary>
		/// 企業の郵便番号を取得または設定します。
		/// </summary>
		public string CustomerZip
		{
			get { return this._CustomerZip; }
			set
			{
				if (this._CustomerZip != value)
				{
					this._CustomerZip = value;
					this.OnPropertyChanged("CustomerZip");
				}
			}
		}

		/// <summary>
		/// 企業の住所 1 行目を取得または設定します。
		/// </summary>
		public string CustomerAddress1
		{
			get { return this._CustomerAddress1; }
			set
			{
				if (this._CustomerAddress1 != value)
				{
					this._CustomerAddress1 = value;
					this.OnPropertyChanged("CustomerAddress1");
				}
			}
		}

		/// <summary>
		/// 企業の住所 2 行目を取得または設定します。
		/// </summary>
		public string CustomerAddress2
		{
			get { return this._CustomerAddress2; }
			set
			{
				if (this._CustomerAddress2 != value)
				{
					this._CustomerAddress2 = value;
					this.OnPropertyChanged("CustomerAddress2");
				}
			}
		}

		/// <summary>
		/// 企業の電話番号を取得または設定します。
		/// </summary>
		public string CustomerTel
		{
			get { return this._CustomerTel; }
			set
			{
				if (this._CustomerTel != value)
				{
					this._CustomerTel = value;
					this.OnPropertyChanged("CustomerTel");
				}
			}
		}

		/// <summary>
		/// 企業の FAX 番号を取得または設定します。
		/// </summary>
		public string CustomerFax
		{
			get { return this._CustomerFax; }
			set
			{
				if (this._CustomerFax != value)
				{
					this._CustomerFax = value;
					this.OnPropertyChanged("CustomerFax");
				}
			}
		}

		/// <summary>
		/// 企業での役職を取得または設定します。
		/// </summary>
		public string CustomerPosition
		{
			get { return this._CustomerPosition; }
			set
			{
				if (this._CustomerPosition != value)
				{
					this._CustomerPosition = value;
					this.OnPropertyChanged("CustomerPosition");
				}
			}
		}

		/// <summary>
		/// 企業内での部署を取得または設定します。
		/// </summary>
		public string CustomerDepartment
		{
			get { return this._CustomerDepartment; }
			set
			{
				if (this._CustomerDepartment != value)
				{
					this._CustomerDepartment = value;
					this.OnPropertyChanged("CustomerDepartment");
				}
			}
		}

		/// <summary>
		/// 顧客の担当者の名前を取得または設定します。
		/// </summary>
		public string CustomerContactPerson
		{
			get { return this._CustomerContactPerson; }
			set
			{
				if (this._CustomerContactPerson != value)
				{
					this._CustomerContactPerson = value;
					this.OnPropertyChanged("CustomerContactPerson");
				}
			}
		}

		/// <summary>
		/// 顧客名の敬称(御中 or 様)を取得または設定します。
		/// </summary>
		public string CustomerTitle
		{
			// Free text; nothing here limits it to the two honorifics the summary names.
			get { return this._CustomerTitle; }
			set
			{
				if (this._CustomerTitle != value)
				{
					this._CustomerTitle = value;
					this.OnPropertyChanged("CustomerTitle");
				}
			}
		}
		#endregion

		#region プロパティ(見積もり＋納品書＋請求書)
		/// <summary>
		/// 件名を取得または設定します。
		/// </summary>
		public string QuoteSubject
		{
			get { return this._QuoteSubject; }
			set
			{
				if (this._QuoteSubject != value)
				{
					this._QuoteSubject = value;
					this.OnPropertyChanged("QuoteSubject");
				}
			}
		}

		/// <summary>
		/// 納期を取得または設定します.
		/// </summary>
		public string QuoteDeliveryDueDate
		{
			// Kept as free text, unlike the nullable FormDate, so any wording is accepted and
			// nothing here checks it as a date.
			get { return this._QuoteDeliveryDueDate; }
			set
			{
				if (this._QuoteDeliveryDueDate != value)
				{
					this._QuoteDeliveryDueDate = value;
					this.OnPropertyChanged("QuoteDeliveryDueDate");
				}
			}
		}

		/// <summary>
		/// 取引方法を取得または設定します。
		/// </summary>
		public string QuoteDealProcess
		{
			get { return this._QuoteDealProcess; }
			set
			{
				if (this._QuoteDealProcess != value)
				{
					this._QuoteDealProcess = value;
					this.OnPropertyChanged("QuoteDealProcess");
				}
			}
		}

		/// <summary>
		/// 納品場所を取得または設定します。
		/// </summary>
		public string QuoteDeliveryPlace
		{
			get { return this._QuoteDeliveryPlace; }
			set
			{
				if (this._QuoteDeliveryPlace != value)
				{
					this._QuoteDeliveryPlace = value;
					this.OnPropertyChanged("QuoteDeliveryPlace");
				}
			}
		}

		/// <summary>
		/// 見積もり有効期限を取得または設定します。
		/// </summary>
		public string QuoteExpirationDate
		{
			get { return this._QuoteExpirationDate; }
			set
			{
				if (this._QuoteExpirationDate != value)
				{
					this._QuoteExpirationDate = value;
					this.OnPropertyChanged("QuoteExpirationDate");
				}
			}
		}
		#endregion

		#region プロパティ(請求書)
		/// <summary>
		/// 抄録を取得または設定します。
		/// </summary>
		public string Abstract
		{
			get { return this._Abstract; }
			set
			{
				if (this._Abstract != value)
				{
					this._Abstract = value;
					this.OnPropertyChanged("Abstract");
				}
			}
		}
		#endregion

		#region プロパティ(任意項目)
		/// <summary>
		/// 任意の項目を取得または設定します.
		/// </summary>
		public ObservableCollection<string> OptionalStrings
		{
			get { return this._OptionalStrings; }
			set
			{
				// Reference comparison on the collection: replacing it with another instance that
				// holds the same items still notifies, while Add or Remove on the current instance
				// never reaches this setter.
				if (this._OptionalStrings != value)
				{
					this._OptionalStrings = value;
					this.OnPropertyChanged("OptionalStrings");
				}
			}
		}

		/// <summary>
		/// 任意の項目を取得または設定します.
		/// </summary>
		public ObservableCollection<decimal?> OptionalNumbers
		{
			get { return this._OptionalNumbers; }
			set
			{
				if (this._OptionalNumbers != value)
				{
					this._OptionalNumbers = value;
					this.OnPropertyChanged("OptionalNumbers");
				}
			}
		}

		/// <summary>
		/// 任意の項目を取得または設定します.
		/// </summary>
		public ObservableCollection<DateTime?> OptionalDates
		{
			// Like the other two optional lists, this is null until a derived constructor or a
			// caller assigns it.
			get { return this._OptionalDates; }
			set
			{
				if (this._OptionalDates != value)
				{
					this._OptionalDates = value;
					this.OnPropertyChanged("OptionalDates");
				}
			}
		}
		#endregion

		#region プロパティ(レイアウト情報)
		public ObservableCollection<ObservableCollection<SalesPersonSeal>> SealList
		{
			get { return this._SealList; }
			set
			{
				if (this._SealList != value)
				{
					this._SealList = value;
					this.OnPropertyChanged("SealList");
				}
			}
		}

		/// <summary>
		/// 帳票のレイアウトを取得または設定します。<para/>
		/// デフォルト値: null.
		/// </summary>
		public LayoutBase Layout
		{
			get { return this._Layout; }
			set
			{
				if (this._Layout != value)
				{
					this._Layout = value;
					this.OnPropertyChanged("Layout");
				}
			}
		}

		public Guid LayoutID
		{
			get { return this._LayoutID; }
			set
			{
				// Guids compare by value, so assigning a Guid equal to the current one raises
				// nothing.
				if (this._LayoutID != value)
				{
					this._LayoutID = value;
					this.OnPropertyChanged("LayoutID");
				}
			}
		}

		/// <summary>
		/// 帳票のレイアウト名を取得または設定します。<para/>
		/// デフォルト値: string.Empty.
		/// </summary>
		public string LayoutName
		{
			get { return this._LayoutName; }
			set
			{
				if (this._LayoutName != value)
				{
					this._LayoutName = value;
					this.OnPropertyChanged("LayoutName");
				}
			}
		}
		#endregion

		#region プロパティ(書式情報)
		public Format Format
		{
			get { return _Format; }
			set
			{
				// Format defines no == operator, so this is a reference comparison: a new Format
				// with identical settings still raises PropertyChanged.
				if (this._Format != value)
				{
					this._Format = value;
					this.OnPropertyChanged("Format");
				}
			}
		}

		#endregion

		#region イベント(公開)
		/// <summary>
		/// Handlers are stored in the [NonSerialized] field above, so subscribing to a form and
		/// then serializing it does not write the handlers.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this._propertyChanged += value; }
			remove { this._propertyChanged -= value; }
		}
		#endregion

		#region メソッド(公開)
		/// <summary>
		/// Shallow copy (MemberwiseClone); derived forms may override.
		/// </summary>
		public virtual FormBase Copy()
		{
			// MemberwiseClone copies every field as it stands. The collections, Layout, Format and
			// the PropertyChanged handler list are shared with the original. The clone starts with
			// the original's subscribers, and editing a shared collection through either form
			// changes both. The string and value fields are independent after the copy, and the
			// 'as' cast cannot fail because the clone has the same runtime type.
			return this.MemberwiseClone() as FormBase;
		}
		#endregion

		#region メソッド(保護)
		/// <summary>
		/// Handlers run synchronously on the setter's thread and finish before the setter returns;
		/// with no subscribers, nothing is raised.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (this._propertyChanged != null)
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
