/*
 * Builds menu categories by type: their display labels, new categories that hold only a type and
 * name, and default categories filled with menu items. RestoreDefaultMenuCategory does one of two
 * things. For Normal, Control and DataManagement it calls a private builder, which creates the
 * category through CreateMenuCategory and then appends items from
 * MenuItemTypeHelper.CreateMenuItem in a fixed order. For the other supported types it returns the
 * category exactly as CreateMenuCategory makes it. So the two public factories and the item helper
 * must agree on which types exist.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
	/// <summary>
	/// メニューカテゴリ種別に対するヘルパクラスです。
	/// </summary>
	public static class MenuCategoryTypeHelper
	{
		/// <summary>
		/// 表示文字列に変換します。
		/// </summary>
		/// <param name="type">メニューカテゴリ種別。</param>
		/// <returns>表示文字列。</returns>
		public static string ToDisplayString(this MenuCategoryType type)
		{
			// These labels also become the category Name set by CreateMenuCategory, so changing a
			// label renames newly created categories.
			switch (type)
			{
				case MenuCategoryType.Normal:
					return "日常業務";
				case MenuCategoryType.Control:
					return "得意先・商品・設定";
				case MenuCategoryType.FormTemplate:
					return "帳票テンプレート";
				case MenuCategoryType.FavoriteSearch:
					return "お気に入り検索";
				case MenuCategoryType.DataManagement:
					return "事業所データ";
				case MenuCategoryType.SupportAndService:
					return "サポート & サービス";
				case MenuCategoryType.Custom:
					return "カスタム";
				case MenuCategoryType.LayoutTemplate:
					return "レイアウト";
				default:
					// The message is the value's name, or its number for a value that has no name.
					throw new NotSupportedException(type.ToString());
			}
		}

		/// <summary>
		/// 新しいメニューカテゴリのインスタンスを作成します。
		/// </summary>
		/// <param name="categoryType">カテゴリ種別。</param>
		/// <returns>作成したメニューカテゴリ。</returns>
		public static IMenuCategory CreateMenuCategory(this MenuCategoryType categoryType)
		{
			// Normal, Control, DataManagement and Custom become CommandMenuCategory, and the other
			// types become FreeMenuCategory. The private builders below cast the result with "as"
			// and then add to MenuItems, so they depend on their three types staying
			// CommandMenuCategory.
			switch (categoryType)
			{
				case MenuCategoryType.Normal:
					return new CommandMenuCategory
						       { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				case MenuCategoryType.Control:
					return new CommandMenuCategory
						       { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				case MenuCategoryType.FormTemplate:
					return new FreeMenuCategory { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				case MenuCategoryType.FavoriteSearch:
					return new FreeMenuCategory { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				case MenuCategoryType.DataManagement:
					return new CommandMenuCategory
						       { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				case MenuCategoryType.SupportAndService:
					return new FreeMenuCategory { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				case MenuCategoryType.Custom:
					// Custom is the only case that sets no Name; the category keeps whatever
					// default Name it has.
					return new CommandMenuCategory { CategoryType = categoryType };
				case MenuCategoryType.LayoutTemplate:
					return new FreeMenuCategory { CategoryType = categoryType, Name = ToDisplayString(categoryType) };
				default:
					// Unlike ToDisplayString, this exception carries no message.
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// 既定値を復元します。
		/// </summary>
		/// <param name="categoryType">カテゴリ種別。</param>
		/// <returns>メニューカテゴリ。</returns>
		public static IMenuCategory RestoreDefaultMenuCategory(this MenuCategoryType categoryType)
		{
			// Custom has no case here, so restoring its default throws NotSupportedException even
			// though CreateMenuCategory supports Custom.
			switch (categoryType)
			{
				case MenuCategoryType.Normal:
					return RestoreDefaultNormalMenuCategory();
				case MenuCategoryType.Control:
					return RestoreDefaultControlMenuCategory();
				case MenuCategoryType.FormTemplate:
					// The template, favorite-search, support and layout categories have no default
					// items, so restoring one gives the same result as creating it new.
					return CreateMenuCategory(MenuCategoryType.FormTemplate);
				case MenuCategoryType.FavoriteSearch:
					return CreateMenuCategory(MenuCategoryType.FavoriteSearch);
				case MenuCategoryType.DataManagement:
					return RestoreDefaultDataManagementMenuCategory();
				case MenuCategoryType.SupportAndService:
					return CreateMenuCategory(MenuCategoryType.SupportAndService);
				case MenuCategoryType.LayoutTemplate:
					return CreateMenuCategory(MenuCategoryType.LayoutTemplate);
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// The Normal default holds the four create commands (quote, delivery, invoice, receipt)
		/// followed by the four matching list views, added in that order.
		/// </summary>
		private static CommandMenuCategory RestoreDefaultNormalMenuCategory()
		{
			var category = CreateMenuCategory(MenuCategoryType.Normal) as CommandMenuCategory;

			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateQuote));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateDelivery));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateInvoice));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateReciept));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewQuote));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewDelivery));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewInvoice));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewReciept));

			return category;
		}

		/// <summary>
		/// The Control default holds products, customers, settings and CSV import, added in that
		/// order.
		/// </summary>
		private static CommandMenuCategory RestoreDefaultControlMenuCategory()
		{
			var category = CreateMenuCategory(MenuCategoryType.Control) as CommandMenuCategory;

			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.Products));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.Customers));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.Setting));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CSVImport));

			return category;
		}

		/// <summary>
		/// The DataManagement default holds create, restore, select and backup in this order, which
		/// differs from the order in MenuItemTypeHelper.ToDisplayString.
		/// </summary>
		private static CommandMenuCategory RestoreDefaultDataManagementMenuCategory()
		{
			var category = CreateMenuCategory(MenuCategoryType.DataManagement) as CommandMenuCategory;

			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementCreate));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementRestore));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementSelect));
			category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementBackup));

			return category;
		}
	}
}
