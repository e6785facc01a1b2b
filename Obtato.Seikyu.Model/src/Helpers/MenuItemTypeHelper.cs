/*
 * Turns MenuItemType values into menu data: ToDisplayString gives each member its Japanese label,
 * and CreateMenuItem builds a MenuItem whose Name comes from that label and whose IconType and
 * ActionType are the members of MenuIconType and MenuActionType with the same name. Creation items
 * carry a FormEditActionArgument, list items carry a FormListActionArgument keyed by a SystemID
 * favorite ID, and the rest carry ActionArgument.Empty. Neither method keeps state; CreateMenuItem
 * calls ToDisplayString in every case except Custom, so a new member needs a case in both switches
 * before it can be built.
 */
using System;

namespace Obtato.Seikyu.Model.Helpers
{
    /// <summary>
    /// Extension methods, so callers write itemType.ToDisplayString() or itemType.CreateMenuItem();
    /// a MenuItemType member with no case here falls to the default branch and throws
    /// NotSupportedException.
    /// </summary>
    public static class MenuItemTypeHelper
    {
        /// <summary>
        /// 表示用の文字列へ変換する
        /// </summary>
        /// <param name="type">変換対象</param>
        /// <returns>表示用文字列</returns>
        public static string ToDisplayString(this MenuItemType type)
        {
            // All 19 MenuItemType members have a case, so the default branch is reached only by an
            // integer cast to MenuItemType that names no member.
            switch (type)
            {
                // The creation and list labels pair up by form, with 作成 for creating and 一覧 for
                // listing after the same form name; the three forms are the ones CreateMenuItem
                // passes as FormType for the creation items.
                case MenuItemType.CreateQuote:
                    return "見積書の作成";
                case MenuItemType.CreateDeliveryInvoice:
                    return "納品書・請求書の作成";
                case MenuItemType.CreateReciept:
                    return "領収証の作成";
                case MenuItemType.ViewQuote:
                    return "見積書の一覧";
                case MenuItemType.ViewDeliveryInvoice:
                    return "納品書・請求書の一覧";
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
                case MenuItemType.FormTemplateList:
                    return "帳票テンプレート";
                case MenuItemType.FavoriteSearchList:
                    return "お気に入り検索";
                // Custom has a label here, but CreateMenuItem does not use it, because the Custom
                // case there sets no Name.
                case MenuItemType.Custom:
                    return "カスタム";
                case MenuItemType.VersionInfo:
                    return "バージョン情報";
                // This label text matches the doc comment of the InvokeObtatoDrive member in
                // MenuActionType and MenuIconType.
                case MenuItemType.InvokeObtatoDrive:
                    return "弥生ドライブを開く";
                // For a value with no member, ToString() yields the bare number, so the exception
                // message names the unknown value.
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// メニュー項目オブジェクトを生成する
        /// </summary>
        /// <param name="itemType">メニュー項目種別</param>
        /// <returns>メニュー項目</returns>
        public static MenuItem CreateMenuItem(this MenuItemType itemType)
        {
            // Every case copies the incoming value into ItemType, and every case but Custom takes
            // Name from ToDisplayString, so each label's text is kept in one place.
            switch (itemType)
            {
                // Creation items open the form editor (FormEdit) on stored data,
                // DataSourceType.Data rather than FormTemplate; the FormType in the argument picks
                // the form, here FormType.Quote, whose value is 1.
                case MenuItemType.CreateQuote:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.CreateQuote,
                        ActionType = MenuActionType.FormEdit,
                        Args = new FormEditActionArgument { DataSourceType = DataSourceType.Data, FormType = FormType.Quote }
                    };
                // Same shape as CreateQuote, with only the icon and FormType.DeliveryInvoice (2)
                // differing; a change to the shared FormEdit setup has to be made in all three
                // creation cases.
                case MenuItemType.CreateDeliveryInvoice:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.CreateDeliveryInvoice,
                        ActionType = MenuActionType.FormEdit,
                        Args = new FormEditActionArgument { DataSourceType = DataSourceType.Data, FormType = FormType.DeliveryInvoice }
                    };
                // Uses FormType.Reciept (5); the FormType members Detailed, Total and AddressLabel
                // get no creation item from this method.
                case MenuItemType.CreateReciept:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.CreateReciept,
                        ActionType = MenuActionType.FormEdit,
                        Args = new FormEditActionArgument { DataSourceType = DataSourceType.Data, FormType = FormType.Reciept }
                    };
                // List items open FormList with a FormListActionArgument that holds a fixed
                // SystemID favorite ID, not a FormType; no DataSourceType is set on this argument.
                case MenuItemType.ViewQuote:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.ViewQuote,
                        ActionType = MenuActionType.FormList,
                        Args = new FormListActionArgument { FavoriteID = SystemID.FavoriteIDViewQuote }
                    };
                // Each of the three list cases points at a different SystemID constant, one for
                // each form kind.
                case MenuItemType.ViewDeliveryInvoice:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.ViewDeliveryInvoice,
                        ActionType = MenuActionType.FormList,
                        Args = new FormListActionArgument { FavoriteID = SystemID.FavoriteIDViewDeliveryInvoice }
                    };
                case MenuItemType.ViewReciept:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.ViewReciept,
                        ActionType = MenuActionType.FormList,
                        Args = new FormListActionArgument { FavoriteID = SystemID.FavoriteIDViewReciept }
                    };
                // From here on, items take no parameters and pass the shared ActionArgument.Empty;
                // the icon and action are always the members with the item's own name.
                case MenuItemType.Customers:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.Customers,
                        ActionType = MenuActionType.Customers,
                        Args = ActionArgument.Empty
                    };
                case MenuItemType.Products:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.Products,
                        ActionType = MenuActionType.Products,
                        Args = ActionArgument.Empty
                    };
                case MenuItemType.Setting:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.Setting,
                        ActionType = MenuActionType.Setting,
                        Args = ActionArgument.Empty
                    };
                case MenuItemType.CSVImport:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.CSVImport,
                        ActionType = MenuActionType.CSVImport,
                        Args = ActionArgument.Empty
                    };
                // The four data-management cases come in the order Create, Restore, Select,
                // Backup, which differs from the enum order; the order of cases in a switch has no
                // effect on the result.
                case MenuItemType.DataManagementCreate:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.DataManagementCreate,
                        ActionType = MenuActionType.DataManagementCreate,
                        Args = ActionArgument.Empty
                    };
                case MenuItemType.DataManagementRestore:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.DataManagementRestore,
                        ActionType = MenuActionType.DataManagementRestore,
                        Args = ActionArgument.Empty
                    };
                case MenuItemType.DataManagementSelect:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.DataManagementSelect,
                        ActionType = MenuActionType.DataManagementSelect,
                        Args = ActionArgument.Empty
                    };
                case MenuItemType.DataManagementBackup:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.DataManagementBackup,
                        ActionType = MenuActionType.DataManagementBackup,
                        Args = ActionArgument.Empty
                    };
                // Maps to MenuIconType.FormTemplateList, not MenuIconType.FormTemplate;
                // FavoriteSearchList below does the same, so this method never produces the
                // FormTemplate or FavoriteSearch icons.
                case MenuItemType.FormTemplateList:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.FormTemplateList,
                        ActionType = MenuActionType.FormTemplateList,
                        Args = ActionArgument.Empty,
                    };
                case MenuItemType.FavoriteSearchList:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.FavoriteSearchList,
                        ActionType = MenuActionType.FavoriteSearchList,
                        Args = ActionArgument.Empty,
                    };
                // This is the only case that leaves Name, IconType and ActionType unset, so they
                // keep whatever initial values MenuItem gives them.
                case MenuItemType.Custom:
                    return new MenuItem
                    {
                        // カスタム項目はメニュー情報設定ファイルから取得されるため、
                        // 列挙子がCustomだった場合は名前はなんでもよい。
                        ItemType = itemType,
                        Args = ActionArgument.Empty,
                    };
                case MenuItemType.VersionInfo:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.VersionInfo,
                        ActionType = MenuActionType.VersionInfo,
                        Args = ActionArgument.Empty,
                    };
                // Built like the other parameterless items; its label is the last case of
                // ToDisplayString.
                case MenuItemType.InvokeObtatoDrive:
                    return new MenuItem
                    {
                        Name = itemType.ToDisplayString(),
                        ItemType = itemType,
                        IconType = MenuIconType.InvokeObtatoDrive,
                        ActionType = MenuActionType.InvokeObtatoDrive,
                        Args = ActionArgument.Empty,
                    };
                // Reached only by values that name no member; unlike ToDisplayString, this
                // exception carries no message naming the value.
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
