/*
 * Sort keys for forms: form date, date updated or date created.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum FormOrder
    {
        FormDate,
        DateUpdated,
        DateCreated,
    }
}
