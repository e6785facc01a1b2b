/*
 * Lists directions as single-bit flags, so several can be combined with bitwise OR and tested with
 * HasFlag.
 */
using System;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    [Flags]
    internal enum Direction
    {
        Top        = 0x0001,
        Down       = 0x0002,
        Left       = 0x0004,
        Right      = 0x0008,
        Next       = 0x0010,
        Previous   = 0x0020,
        First      = 0x0040,
        Last       = 0x0080,
        /// <summary>
        /// Each member has its own bit, so any new member needs the next unused power of two,
        /// 0x0200.
        /// </summary>
        Rest       = 0x0100,
    }
}
