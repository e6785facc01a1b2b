/*
 * Names five product CSV columns, numbered 0 to 4 in declaration order.
 */
namespace Obtato.Seikyu.Model
{
    public enum ProductUnitCsvColumns
    {
        ProductID,
        ProductCode,
        ProductName,
        ProductEach,
        ProductEachWith
    }
}
