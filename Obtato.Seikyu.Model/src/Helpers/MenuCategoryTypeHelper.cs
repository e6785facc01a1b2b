/*
 * Builds menu categories from their type: a display label, a bare category object, and a default
 * category filled with its standard menu items. CreateMenuCategory chooses between a command
 * category, which holds MenuItems, and a free category. The RestoreDefault helpers build on it and
 * append items made by MenuItemTypeHelper. Defaults exist only for Normal, Control, DataManagement
 * and SupportAndService.
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    public static class MenuCategoryTypeHelper
    {
        /// <summary>
        /// Every MenuCategoryType listed here gets a fixed label; an unknown value throws
        /// NotSupportedException.
        /// </summary>
        public static string ToDisplayString(this MenuCategoryType type)
        {
            switch (type)
            {
                case MenuCategoryType.Normal: return "日常業務";
                case MenuCategoryType.Control: return "得意先・商品・設定";
                case MenuCategoryType.FormTemplate: return "帳票テンプレート";
                case MenuCategoryType.FavoriteSearch: return "お気に入り検索";
                case MenuCategoryType.DataManagement: return "事業所データ";
                case MenuCategoryType.SupportAndService: return "サポート ・ サービス";
                case MenuCategoryType.Custom: return "カスタム";
                default: throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// Normal, Control, DataManagement and Custom give a CommandMenuCategory; FormTemplate,
        /// FavoriteSearch and SupportAndService give a FreeMenuCategory. Each takes its Name from
        /// ToDisplayString except Custom.
        /// </summary>
        public static MenuCategoryBase CreateMenuCategory(this MenuCategoryType categoryType)
        {
            switch (categoryType)
            {
                case MenuCategoryType.Normal:
                    return new CommandMenuCategory
                    {
                        CategoryType = categoryType,
                        Name = categoryType.ToDisplayString(),
                    };
                case MenuCategoryType.Control:
                    return new CommandMenuCategory
                    {
                        CategoryType = categoryType,
                        Name = categoryType.ToDisplayString(),
                    };
                case MenuCategoryType.FormTemplate:
                    return new FreeMenuCategory
                    {
                        CategoryType = categoryType,
                        Name = categoryType.ToDisplayString(),
                    };
                case MenuCategoryType.FavoriteSearch:
                    return new FreeMenuCategory
                    {
                        CategoryType = categoryType,
                        Name = categoryType.ToDisplayString(),
                    };
                case MenuCategoryType.DataManagement:
                    return new CommandMenuCategory
                    {
                        CategoryType = categoryType,
                        Name = categoryType.ToDisplayString(),
                    };
                case MenuCategoryType.SupportAndService:
                    return new FreeMenuCategory
                    {
                        CategoryType = categoryType,
                        Name = categoryType.ToDisplayString(),
                    };
                // Custom is the only type created without a Name.
                case MenuCategoryType.Custom:
                    return new CommandMenuCategory
                    {
                        CategoryType = categoryType,
                    };
                // Unlike ToDisplayString, this exception carries no message.
                default: throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns a new category on each call; FormTemplate, FavoriteSearch and Custom have no
        /// default and throw NotSupportedException.
        /// </summary>
        public static MenuCategoryBase RestoreDefaultMenuCategory(this MenuCategoryType categoryType)
        {
            switch (categoryType)
            {
                case MenuCategoryType.Normal: return RestoreDefaultNormalMenuCategory();
                case MenuCategoryType.Control: return RestoreDefaultControlMenuCategory();
                case MenuCategoryType.DataManagement: return RestoreDefaultDataManagementMenuCategory();
                // The support category's default is empty: no items are added.
                case MenuCategoryType.SupportAndService: return MenuCategoryTypeHelper.CreateMenuCategory(MenuCategoryType.SupportAndService);
                default: throw new NotSupportedException();
            }
        }
        /// <summary>
        /// The as cast depends on CreateMenuCategory returning a CommandMenuCategory for Normal.
        /// Were that changed to a free category, category would be null and the first Add would
        /// throw NullReferenceException.
        /// </summary>
        private static CommandMenuCategory RestoreDefaultNormalMenuCategory()
        {
            var category = MenuCategoryTypeHelper.CreateMenuCategory(MenuCategoryType.Normal) as CommandMenuCategory;
            // Items are appended in this order: quote, delivery-invoice and receipt creation, the
            // template list, the three matching views, then the favorite-search list.
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateQuote));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateDeliveryInvoice));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CreateReciept));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.FormTemplateList));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewQuote));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewDeliveryInvoice));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.ViewReciept));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.FavoriteSearchList));
            return category;
        }
        /// <summary>
        /// Control defaults are products, customers, settings and CSV import, and rely on the same
        /// CommandMenuCategory cast.
        /// </summary>
        private static CommandMenuCategory RestoreDefaultControlMenuCategory()
        {
            var category = MenuCategoryTypeHelper.CreateMenuCategory(MenuCategoryType.Control) as CommandMenuCategory;
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.Products));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.Customers));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.Setting));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.CSVImport));
            return category;
        }
        /// <summary>
        /// Data-management defaults are create, restore, select and back up, followed by
        /// VersionInfo and InvokeObtatoDrive.
        /// </summary>
        private static CommandMenuCategory RestoreDefaultDataManagementMenuCategory()
        {
            var category = MenuCategoryTypeHelper.CreateMenuCategory(MenuCategoryType.DataManagement) as CommandMenuCategory;
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementCreate));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementRestore));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementSelect));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.DataManagementBackup));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.VersionInfo));
            category.MenuItems.Add(MenuItemTypeHelper.CreateMenuItem(MenuItemType.InvokeObtatoDrive));
            return category;
        }
    }
}
