/*
 * Menu category that holds a flat, unlimited list of menu items; the list is created empty in the
 * constructor.
 */
using System;
using System.Collections.ObjectModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// コマンドメニューのメニューカテゴリです。自由メニューのメニューカテゴリとは違い、カテゴリ名称を持たず、階層を持たないので存在できる配下数は無制限です。メニュー一覧画面等での上下端系メニュー項目や現在検索結果件数メニュー項目などの様々な単発のメニュー項目のために定義されています。
	/// </summary>
	[Serializable]
	public class CommandMenuCategory : MenuCategoryBase
	{
		public CommandMenuCategory()
		{
			this.MenuItems = new ObservableCollection<MenuItem>();
		}

		/// <summary>
		/// Replacing the whole collection raises a notification, while adding or removing items is
		/// reported by the ObservableCollection itself.
		/// </summary>
		ObservableCollection<MenuItem> _MenuItems;
		/// <summary>
		/// 配下のメニュー項目を取得または設定します。
		/// </summary>
		public ObservableCollection<MenuItem> MenuItems
		{
			get { return _MenuItems; }
			set
			{
				if (_MenuItems != value)
				{
					_MenuItems = value;
					this.OnPropertyChanged("MenuItems");
				}
			}
		}
	}
}
