/*
 * Marks a source as plain data or as a form template.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum DataSourceType
    {
        Data,
        FormTemplate,
    }
}
