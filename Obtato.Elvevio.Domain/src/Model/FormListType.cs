/*
 * Two kinds of form list: Contents or Detail.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum FormListType
    {
        Contents,
        Detail,
    }
}
