/*
 * Defines a menu category holding a name, a category type and an observable list of menu items. It
 * raises PropertyChanged when a property is replaced, and ValueChanged for those replacements and
 * for changes inside the item list. CategoryType is stored in XML through the string property
 * CategoryTypeForStore, which converts to and from the enum name. Both event delegates are
 * excluded from serialization.
 */
using System;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
	/// <summary>
	/// ボタンメニューカテゴリを定義します。
	/// </summary>
	[Serializable]
	public class CommandMenuCategory : IMenuCategory, INotifyPropertyChanged, INotifyValueChanged
	{
		#region プロパティ

		private System.Collections.ObjectModel.ObservableCollection<MenuItem> _menuItems;
		/// <summary>
		/// メニュー項目
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<MenuItem> MenuItems
		{
			get
			{
				return this._menuItems;
			}
			set
			{
				// This is a reference comparison: assigning the same collection again does
				// nothing, so its CollectionChanged handler is not attached twice.
				if (this._menuItems != value)
				{
					this._menuItems = value;

					if (this._menuItems != null)
					{
						// Items already in the collection when it is assigned do not pass through
						// this lambda. Only items that ModelHelper.ForEachNewItems yields for
						// later CollectionChanged events get the ValueChanged hook.
						this._menuItems.CollectionChanged += (sender, e) =>
						{
							OnValueChanged("MenuItems");
							ModelHelper.ForEachNewItems<MenuItem>(e, o =>
							{
								o.ValueChanged += (ss, ee) =>
								{
									OnValueChanged("MenuItems");
								};
							});
						};
					}

					// PropertyChanged fires before ValueChanged, and both fire only when the
					// reference actually changed.
					OnPropertyChanged("MenuItems");
					OnValueChanged("MenuItems");
				}
			}
		}

		private MenuCategoryType _categoryType;
		/// <summary>カテゴリタイプを取得します。<br />
		/// このプロパティはシリアライズされません。<br />
		/// このプロパティは、Storeされません。代わりに、CategoryTypeForStoreがStoreされます。<br />
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public override MenuCategoryType CategoryType
		{
			get
			{
				return this._categoryType;
			}
			set
			{
				if (this._categoryType != value)
				{
					this._categoryType = value;

					OnPropertyChanged("CategoryType");
					OnValueChanged("CategoryType");
				}
			}
		}

		/// <summary>カテゴリタイプを取得します。<br />
		/// このプロパティはStoreされるXMLの要素名を決めるために存在します。<br /> 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("CategoryType")]
		public string CategoryTypeForStore
		{
			get
			{
				// Writes the enum member name, which is the form that the setter's Enum.Parse
				// reads back.
				return this.CategoryType.ToString();
			}
			set
			{
				// Enum.Parse is case-sensitive here; an unknown name throws ArgumentException and
				// null throws ArgumentNullException.
				this.CategoryType = (MenuCategoryType)Enum.Parse(typeof(MenuCategoryType), value);
			}
		}

		private string _name = string.Empty;
		/// <summary>
		/// 名称
		/// </summary>
		public override string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				if (this._name != value)
				{
					this._name = value;

					OnPropertyChanged("Name");
					OnValueChanged("Name");
				}
			}
		}
		#endregion

		public CommandMenuCategory()
		{
			// Assigning through the property, not the field, so the initial collection gets its
			// CollectionChanged handler.
			this.MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuItem>();
		}

		#region INotifyPropertyChanged メンバ

		[field: NonSerialized()]
		private PropertyChangedEventHandler _propertyChanged;

		public override event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				this._propertyChanged += value;
			}
			remove
			{
				this._propertyChanged -= value;
			}
		}

		private void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate to a local first means an unsubscribe between the null check
			// and the call cannot leave a null reference to invoke.
			var ev = this._propertyChanged;
			if (ev != null)
			{
				ev(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region INotifyValueChanged メンバ

		[field: NonSerialized()]
		private EventHandler<ValueChangedEventArgs> _valueChanged;

		public override event EventHandler<ValueChangedEventArgs> ValueChanged
		{
			add
			{
				this._valueChanged += value;
			}
			remove
			{
				this._valueChanged -= value;
			}
		}

		private void OnValueChanged(string propertyName)
		{
			var ev = this._valueChanged;
			if (ev != null)
			{
				ev(this, new ValueChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
