/*
 * Comparison kinds: equality, four orderings and containment.
 */
namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    internal enum OperatorType
    {
        Equal, LessThan, LessThanOrEqual, GreaterThan, GreaterThanOrEqual, Contains
    }
}
