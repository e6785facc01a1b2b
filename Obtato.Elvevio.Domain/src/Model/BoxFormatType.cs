/*
 * Formats a box value can take: number, string, page or date.
 */
using System;

namespace Obtato.Elvevio.Domain.Model
{
    public enum BoxFormatType
    {
        Number,
        String,
        Page,
        Date,
    }
}
