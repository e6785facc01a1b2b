/*
 * Menu icon kinds: create and view icons for four form kinds, then tool and data-management icons.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum MenuIconType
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

        FormTemplate,

        FavoriteSearch,

        /// <summary>
        /// FormTemplate and FavoriteSearch before these push them to values 14 through 17.
        /// </summary>
        DataManagementCreate,
        DataManagementBackup,
        DataManagementSelect,
        DataManagementRestore,
    }
}
