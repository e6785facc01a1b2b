/*
 * Turns a MenuItemType into its display label and into a configured MenuItem. Each named MenuItem
 * pairs the type with a matching icon type, an action type and an action argument. Create items
 * use the FormEdit action with a FormEditActionArgument. View items use the FormList action with a
 * Favorite search filtered by form type. Ledger, setting, import and data-management items carry
 * ActionArgument.Empty. MenuCategoryTypeHelper calls CreateMenuItem when it fills default
 * categories.
 */
using System;

using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Domain.Helpers
{
	/// <summary>
	/// メニュー項目要素に対するヘルパクラスです。
	/// </summary>
	public static class MenuItemTypeHelper
	{
		/// <summary>
		/// 表示文字列に変換します。
		/// </summary>
		/// <param name="type">メニュー項目種別。</param>
		/// <returns>表示文字列。</returns>
		public static string ToDisplayString(this MenuItemType type)
		{
			// These labels also become MenuItem.Name in CreateMenuItem, so changing a label
			// renames newly created items.
			switch (type)
			{
				case MenuItemType.CreateQuote:
					return "見積書の作成";
				case MenuItemType.CreateDelivery:
					return "納品書の作成";
				case MenuItemType.CreateInvoice:
					return "請求書の作成";
				case MenuItemType.CreateReciept:
					return "領収証の作成";
				case MenuItemType.ViewQuote:
					return "見積書の一覧";
				case MenuItemType.ViewDelivery:
					return "納品書の一覧";
				case MenuItemType.ViewInvoice:
					return "請求書の一覧";
				case MenuItemType.ViewReciept:
					return "領収証の一覧";
				case MenuItemType.Customers:
					return "得意先台帳";
				case MenuItemType.Products:
					return "商品台帳";
				case MenuItemType.Setting:
					return "設定";
				case MenuItemType.CSVImport:
					return "CSVインポート";
				case MenuItemType.DataManagementCreate:
					return "新規作成";
				case MenuItemType.DataManagementBackup:
					return "バックアップ";
				case MenuItemType.DataManagementSelect:
					return "データの選択";
				case MenuItemType.DataManagementRestore:
					return "データの復元";
				case MenuItemType.Custom:
					return "カスタム";
				default:
					// The message is the value's name, or its number for a value that has no name.
					throw new NotSupportedException(type.ToString());
			}
		}

		/// <summary>
		/// 新しいメニュー項目要素のインスタンスを作成します。
		/// </summary>
		/// <param name="itemType">項目種別。</param>
		/// <returns>メニュー項目。</returns>
		public static MenuItem CreateMenuItem(this MenuItemType itemType)
		{
			// Every named case takes Name from ToDisplayString, so the two switches must cover the
			// same types. Only Custom skips ToDisplayString.
			switch (itemType)
			{
				// Create items use the FormEdit action. Their argument names DataSourceType.Data
				// and the FormType of the form to create, here a quote, and the icon type has the
				// same name as the item type.
				case MenuItemType.CreateQuote:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.CreateQuote, ActionType = MenuActionType.FormEdit,
							       Args = new FormEditActionArgument
								              { DataSourceType = DataSourceType.Data, FormType = FormType.Quote }
						       };
				// This case matches CreateQuote except that FormType is Delivery.
				case MenuItemType.CreateDelivery:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.CreateDelivery, ActionType = MenuActionType.FormEdit,
							       Args = new FormEditActionArgument
								              { DataSourceType = DataSourceType.Data, FormType = FormType.Delivery }
						       };
				case MenuItemType.CreateInvoice:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.CreateInvoice, ActionType = MenuActionType.FormEdit,
							       Args = new FormEditActionArgument
								              { DataSourceType = DataSourceType.Data, FormType = FormType.Invoice }
						       };
				// Receipt creation uses FormType.Reciept, spelled as in the enums, for the item,
				// icon and form type alike.
				case MenuItemType.CreateReciept:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.CreateReciept, ActionType = MenuActionType.FormEdit,
							       Args = new FormEditActionArgument
								              { DataSourceType = DataSourceType.Data, FormType = FormType.Reciept }
						       };
				// View items use the FormList action. Their search criteria is a new Favorite with
				// only FormTypeCriteria set, and the value matches the form type that the
				// corresponding create item uses.
				case MenuItemType.ViewQuote:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.ViewQuote, ActionType = MenuActionType.FormList,
							       Args = new FormListActionArgument
								              {
									              SearchCriteria = new Favorite
										                               { FormTypeCriteria = FormType.Quote }
								              }
						       };
				// This case matches ViewQuote except that the criteria is Delivery.
				case MenuItemType.ViewDelivery:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.ViewDelivery, ActionType = MenuActionType.FormList,
							       Args = new FormListActionArgument
								              {
									              SearchCriteria = new Favorite
										                               {
											                               FormTypeCriteria = FormType.Delivery
										                               }
								              }
						       };
				case MenuItemType.ViewInvoice:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.ViewInvoice, ActionType = MenuActionType.FormList,
							       Args = new FormListActionArgument
								              {
									              SearchCriteria = new Favorite
										                               { FormTypeCriteria = FormType.Invoice }
								              }
						       };
				case MenuItemType.ViewReciept:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.ViewReciept, ActionType = MenuActionType.FormList,
							       Args = new FormListActionArgument
								              {
									              SearchCriteria = new Favorite
										                               { FormTypeCriteria = FormType.Reciept }
								              }
						       };
				// Ledger, setting and import items take no argument. Each one gets
				// ActionArgument.Empty and an action type and icon type with the same name as the
				// item type.
				case MenuItemType.Customers:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.Customers, ActionType = MenuActionType.Customers,
							       Args = ActionArgument.Empty
						       };
				case MenuItemType.Products:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.Products, ActionType = MenuActionType.Products,
							       Args = ActionArgument.Empty
						       };
				case MenuItemType.Setting:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.Setting, ActionType = MenuActionType.Setting,
							       Args = ActionArgument.Empty
						       };
				case MenuItemType.CSVImport:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.CSVImport, ActionType = MenuActionType.CSVImport,
							       Args = ActionArgument.Empty
						       };
				// The four data-management items follow the same pattern, with action and icon
				// types named after each item type and no argument.
				case MenuItemType.DataManagementCreate:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.DataManagementCreate,
							       ActionType = MenuActionType.DataManagementCreate, Args = ActionArgument.Empty
						       };
				case MenuItemType.DataManagementRestore:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.DataManagementRestore,
							       ActionType = MenuActionType.DataManagementRestore,
							       Args = ActionArgument.Empty
						       };
				case MenuItemType.DataManagementSelect:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.DataManagementSelect,
							       ActionType = MenuActionType.DataManagementSelect, Args = ActionArgument.Empty
						       };
				case MenuItemType.DataManagementBackup:
					return new MenuItem
						       {
							       Name = ToDisplayString(itemType), ItemType = itemType,
							       IconType = MenuIconType.DataManagementBackup,
							       ActionType = MenuActionType.DataManagementBackup, Args = ActionArgument.Empty
						       };
				// Custom gets only its type and an empty argument; Name, IconType and ActionType
				// keep their default values.
				case MenuItemType.Custom:
					return new MenuItem { ItemType = itemType, Args = ActionArgument.Empty };
				default:
					// Unlike ToDisplayString, this exception carries no message.
					throw new NotSupportedException();
			}
		}
	}
}
