/*
 * Stores a saved set of form search conditions under a Guid identifier. Text filters default to
 * empty strings, the nullable enum filters default to null, and each of the three date filters
 * gets its own DateCriteria object. The parameterless constructor, which Unity's
 * InjectionConstructor attribute marks for container resolution, generates a fresh Guid and
 * delegates to the Guid constructor. Each setter raises PropertyChanged only when the value
 * differs. Replacing a DateCriteria object notifies, but edits inside it are reported only by that
 * object's own event.
 */
using System;
using System.ComponentModel;
using Unity;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 帳票お気に入りを表します。
	/// </summary>
	[Serializable]
	public class Favorite : INotifyPropertyChanged
	{
		/// <summary>
		/// 帳票お気に入りモデルの新しいインスタンスを生成します。
		/// </summary>
		[InjectionConstructor]
		public Favorite() : this(Guid.NewGuid())
		{
		}

		#region プライベート変数

		private Guid _ID;
		private string _FavoriteName = string.Empty;
		/// <summary>
		/// Nullable, so that "not specified" is distinct from every FormType value; PaidCriteria
		/// and PrintedCriteria follow the same pattern.
		/// </summary>
		private FormType? _FormTypeCriteria;
		private string _LayoutNameCriteria = string.Empty;
		private string _FormNoCriteria = string.Empty;
		private string _CustomerNameCriteria = string.Empty;
		private string _ContactPersonCriteria = string.Empty;
		private string _ProductNameCriteria = string.Empty;
		private DateCriteria _FormDateCriteria;
		private DateCriteria _DateUpdatedCriteria;
		private DateCriteria _DateCreatedCriteria;
		private PaidState? _PaidCriteria;
		private PrintState? _PrintedCriteria;
		private string _MemoCriteria = string.Empty;
		/// <summary>
		/// A new favorite starts with Visibility false until it is set explicitly.
		/// </summary>
		private bool _Visibility = false;
		private DateTime _DateUpdated;
		private DateTime _DateCreated;

		#endregion

		/// <summary>
		/// 帳票お気に入りモデルの新しいインスタンスを生成します。
		/// </summary>
		/// <param name="id">帳票お気に入りID</param>
		public Favorite(Guid id)
		{
			// The constructor assigns through the properties, but no handler can be attached to
			// the instance yet, so these calls only store values.
			ID = id;

			// Three separate instances, so editing one date filter never changes another; each
			// starts in its type's default search mode.
			FormDateCriteria = new DateCriteria();
			DateUpdatedCriteria = new DateCriteria();
			DateCreatedCriteria = new DateCriteria();

			// DateTime.MinValue equals the default the fields already hold, so the setters'
			// equality check skips the event here.
			DateUpdated = DateTime.MinValue;
			DateCreated = DateTime.MinValue;
		}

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
		/// お気に入り名を取得または設定します。
		/// </summary>
		public string FavoriteName
		{
			get { return _FavoriteName; }
			set
			{
				// String inequality compares by value, so reassigning the same text raises
				// nothing.
				if (_FavoriteName != value)
				{
					_FavoriteName = value;
					this.OnPropertyChanged("FavoriteName");
				}
			}
		}

		/// <summary>
		/// 帳票種別を取得または設定します。
		/// </summary>
		public FormType? FormTypeCriteria
		{
			get { return _FormTypeCriteria; }
			set
			{
				if (_FormTypeCriteria != value)
				{
					_FormTypeCriteria = value;
					this.OnPropertyChanged("FormTypeCriteria");
				}
			}
		}

		/// <summary>
		/// レイアウト名を取得または設定します。
		/// </summary>
		public string LayoutNameCriteria
		{
			get { return _LayoutNameCriteria; }
			set
			{
				if (_LayoutNameCriteria != value)
				{
					_LayoutNameCriteria = value;
					this.OnPropertyChanged("LayoutNameCriteria");
				}
			}
		}

		/// <summary>
		/// 伝票番号を取得または設定します。
		/// </summary>
		public string FormNoCriteria
		{
			get { return _FormNoCriteria; }
			set
			{
				if (_FormNoCriteria != value)
				{
					_FormNoCriteria = value;
					this.OnPropertyChanged("FormNoCriteria");
				}
			}
		}

		/// <summary>
		/// 取引先名を取得または設定します。
		/// </summary>
		public string CustomerNameCriteria
		{
			get { return _CustomerNameCriteria; }
			set
			{
				if (_CustomerNameCriteria != value)
				{
					_CustomerNameCriteria = value;
					this.OnPropertyChanged("CustomerNameCriteria");
				}
			}
		}

		/// <summary>
		/// 御中を取得または設定します。
		/// </summary>
		public string ContactPersonCriteria
		{
			get { return _ContactPersonCriteria; }
			set
			{
				if (_ContactPersonCriteria != value)
				{
					_ContactPersonCriteria = value;
					this.OnPropertyChanged("ContactPersonCriteria");
				}
			}
		}

		public string ProductNameCriteria
		{
			get { return _ProductNameCriteria; }
			set
			{
				if (_ProductNameCriteria != value)
				{
					_ProductNameCriteria = value;
					this.OnPropertyChanged("ProductNameCriteria");
				}
			}
		}

		/// <summary>
		/// 伝票日付を取得または設定します。
		/// </summary>
		public DateCriteria FormDateCriteria
		{
			get { return _FormDateCriteria; }
			set
			{
				// Compares object references. Assigning the same DateCriteria instance is silent
				// even if its contents changed, while a different instance with equal contents
				// still notifies.
				if (_FormDateCriteria != value)
				{
					_FormDateCriteria = value;
					this.OnPropertyChanged("FormDateCriteria");
				}
			}
		}

		/// <summary>
		/// 最終更新日を取得または設定します。
		/// </summary>
		public DateCriteria DateUpdatedCriteria
		{
			get { return _DateUpdatedCriteria; }
			set
			{
				if (_DateUpdatedCriteria != value)
				{
					_DateUpdatedCriteria = value;
					this.OnPropertyChanged("DateUpdatedCriteria");
				}
			}
		}

		/// <summary>
		/// 作成日を取得または設定します。
		/// </summary>
		public DateCriteria DateCreatedCriteria
		{
			get { return _DateCreatedCriteria; }
			set
			{
				if (_DateCreatedCriteria != value)
				{
					_DateCreatedCriteria = value;
					this.OnPropertyChanged("DateCreatedCriteria");
				}
			}
		}

		/// <summary>
		/// 入金状態を取得または設定します。
		/// </summary>
		public PaidState? PaidCriteria
		{
			get { return _PaidCriteria; }
			set
			{
				if (_PaidCriteria != value)
				{
					_PaidCriteria = value;
					this.OnPropertyChanged("PaidCriteria");
				}
			}
		}

		/// <summary>
		/// 印刷状態を取得または設定します。
		/// </summary>
		public PrintState? PrintedCriteria
		{
			get { return _PrintedCriteria; }
			set
			{
				if (_PrintedCriteria != value)
				{
					_PrintedCriteria = value;
					this.OnPropertyChanged("PrintedCriteria");
				}
			}
		}

		/// <summary>
		/// 備考を取得または設定します。
		/// </summary>
		public string MemoCriteria
		{
			get { return _MemoCriteria; }
			set
			{
				if (_MemoCriteria != value)
				{
					_MemoCriteria = value;
					this.OnPropertyChanged("MemoCriteria");
				}
			}
		}

		/// <summary>
		/// 表示状態を取得または設定します。
		/// </summary>
		public bool Visibility
		{
			get { return _Visibility; }
			set
			{
				if (_Visibility != value)
				{
					_Visibility = value;
					this.OnPropertyChanged("Visibility");
				}
			}
		}

		public DateTime DateUpdated
		{
			get { return _DateUpdated; }
			set
			{
				if (_DateUpdated != value)
				{
					_DateUpdated = value;
					this.OnPropertyChanged("DateUpdated");
				}
			}
		}

		public DateTime DateCreated
		{
			get { return _DateCreated; }
			set
			{
				if (_DateCreated != value)
				{
					_DateCreated = value;
					this.OnPropertyChanged("DateCreated");
				}
			}
		}

		#region INotifyPropertyChanged メンバ

		/// <summary>
		/// Excluded from serialization, so a deserialized favorite starts with no subscribers.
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
			if (_propertyChanged != null)
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
