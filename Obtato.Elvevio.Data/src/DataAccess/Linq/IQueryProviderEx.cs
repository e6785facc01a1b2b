/*
 * Adds to IQueryProvider a call that runs an expression and returns its results as an untyped
 * IEnumerable.
 */
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    public interface IQueryProviderEx : IQueryProvider
    {
        IEnumerable ExecuteEnumerable(Expression expression);
    }
}
