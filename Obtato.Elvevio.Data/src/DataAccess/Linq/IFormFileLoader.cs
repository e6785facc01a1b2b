/*
 * Loads FormProxy lists either from a set of file paths or by a single Guid.
 */
using System;
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    internal interface IFormFileLoader
    {
        List<FormProxy> Load(IEnumerable<string> files);
        List<FormProxy> Load(Guid id);
    }
}
