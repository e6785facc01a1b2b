/*
 * Ten menu actions: form edit and list, customers, products, settings, CSV import, four
 * data-management tasks.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum MenuActionType
    {
        FormEdit,
        FormList,
        Customers,
        Products,
        Setting,
        CSVImport,
        DataManagementCreate,
        DataManagementBackup, 
        DataManagementSelect,
        DataManagementRestore,
    }

}
