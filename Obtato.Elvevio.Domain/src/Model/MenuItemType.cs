/*
 * Menu entry kinds, ordered like MenuIconType but without its FormTemplate and FavoriteSearch
 * members.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum MenuItemType
    {
        CreateQuote,
        CreateDelivery,
        CreateInvoice,
        CreateReciept,
        
        ViewQuote,
        ViewDelivery,
        ViewInvoice,
        ViewReciept,
        
        Customers,
        Products,
        Setting,
        CSVImport,

        /// <summary>
        /// データ管理機能
        /// </summary>
        DataManagementCreate,
        /// <summary>
        /// DataManagementCreate is 12 and this is 13, two below the same names in MenuIconType.
        /// </summary>
        DataManagementBackup,
        DataManagementSelect,
        DataManagementRestore,

        /// <summary>
        /// カスタムメニュー
        /// </summary>
        Custom,
    }
}
