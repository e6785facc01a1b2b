/*
 * Builds one list of T from a sequence of file paths.
 */
using System.Collections.Generic;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    internal interface IMultiFileLoader<T>
    {
        List<T> Load(IEnumerable<string> files);
    }
}
