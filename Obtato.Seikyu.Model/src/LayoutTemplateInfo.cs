/*
 * Lightweight description of a layout template. It repeats the identifying and status fields of
 * LayoutBase (ID, form type, name, background image ID, flags and modification date) and adds an
 * OrderNo, without page dimensions, colours or controls. It does not derive from LayoutBase, so it
 * carries its own PropertyChanged plumbing with the same change-only notification. The
 * parameterless constructor hands a newly generated Guid to the Guid constructor.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// テンプレート情報
	/// </summary>
	[Serializable]
	public class LayoutTemplateInfo : INotifyPropertyChanged
	{
        #region プロパティ
		/// <summary> ID </summary>
		public Guid ID
		{
			get
			{
				return _ID;
			}
			set
			{
				if (_ID != value)
				{
					_ID = value;

					OnPropertyChanged("ID");
				}
			}
		}
		private Guid _ID;

		/// <summary> 並び順号 </summary>
		public int OrderNo
		{
			get
			{
				return _OrderNo;
			}
			set
			{
				// OrderNo has no range check, so duplicates and negative numbers are stored as
				// given.
				if (_OrderNo != value)
				{
					_OrderNo = value;

					OnPropertyChanged("OrderNo");
				}
			}
		}
		private int _OrderNo;

		/// <summary> 帳票書式 </summary>
		public FormType FormType
		{
			get
			{
				return _FormType;
			}
			set
			{
				if (_FormType != value)
				{
					_FormType = value;

					OnPropertyChanged("FormType");
				}
			}
		}
		private FormType _FormType;

		/// <summary> レイアウトの名称 </summary>
		public string LayoutName
		{
			get
			{
				return _LayoutName;
			}
			set
			{
				// Strings are compared by content, and _LayoutName starts empty, so assigning
				// string.Empty to a new instance raises nothing.
				if (_LayoutName != value)
				{
					_LayoutName = value;

					OnPropertyChanged("LayoutName");
				}
			}
		}
		private string _LayoutName = string.Empty;
		
		/// <summary>
		/// レイアウトを変更できるか
		/// </summary>
		public bool CanChange
		{
			get
			{
				return _CanChange;
			}
			set
			{
				if (_CanChange != value)
				{
					_CanChange = value;

					OnPropertyChanged("CanChange");
				}
			}
		}
		private bool _CanChange;

		/// <summary>
		/// レイアウト専用の背景画像ID
		/// </summary>
		public global::System.Nullable<Guid> ImageID
		{
			get
			{
				return _ImageID;
			}
			set
			{
				if (_ImageID != value)
				{
					_ImageID = value;

					OnPropertyChanged("ImageID");
				}
			}
		}
		private global::System.Nullable<Guid> _ImageID;

		/// <summary> よく使うレイアウト適用かどうか </summary>
		public bool UsuallyUse
		{
			get
			{
				return _UsuallyUse;
			}
			set
			{
				if (_UsuallyUse != value)
				{
					_UsuallyUse = value;

					OnPropertyChanged("UsuallyUse");
				}
			}
		}
		private bool _UsuallyUse;

		/// <summary>
		/// 表示・非表示切替
		/// </summary>
		public bool Visibility
		{
			get
			{
				return _Visibility;
			}
			set
			{
				if (_Visibility != value)
				{
					_Visibility = value;

					OnPropertyChanged("Visibility");
				}
			}
		}
		private bool _Visibility;

		/// <summary>
		/// 更新日付
		/// </summary>
		public DateTime LayoutModifiedDate
		{
			get
			{
				return _LayoutModifiedDate;
			}
			set
			{
				if (_LayoutModifiedDate != value)
				{
					_LayoutModifiedDate = value;

					OnPropertyChanged("LayoutModifiedDate");
				}
			}
		}
		private DateTime _LayoutModifiedDate;

		/// <summary>
		/// 削除したかどうか
		/// </summary>
		public bool Deleted
		{
			get
			{
				return _Deleted;
			}
			set
			{
				if (_Deleted != value)
				{
					_Deleted = value;

					OnPropertyChanged("Deleted");
				}
			}
		}
		private bool _Deleted;

        #endregion

        #region メソッド

		public LayoutTemplateInfo()
			: this(System.Guid.NewGuid())
		{
		}

		public LayoutTemplateInfo(Guid id)
		{
			// ID is set through the property, but no handler can be subscribed yet inside the
			// constructor, so the PropertyChanged event reaches no one.
			this.ID = id;
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				_propertyChanged += value;
			}
			remove
			{
				_propertyChanged -= value;
			}
		}

		/// <summary>
		/// Handlers are excluded from serialization, so a deserialized instance starts with no
		/// subscribers.
		/// </summary>
		[field: NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// Reports the changed property name to subscribers and does nothing when none are
		/// attached.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (_propertyChanged != null)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        #endregion
	}
}
