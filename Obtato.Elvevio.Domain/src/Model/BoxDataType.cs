/*
 * Tells whether a box holds a data item or a fixed item.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum BoxDataType
    {
        DataItem,
        FixedItem
    }
}
