/*
 * Orders product IDs by ascending ProductCode priority, so unrecognized IDs, with priority 9999,
 * sort last and IDs with equal priority compare as 0.
 */
using System.Collections.Generic;

namespace Obtato.MessageCenter.Client
{
    class ProductCodeComparer : IComparer<int>
    {
        public int Compare(int x, int y)
        {
            ProductCode rx = ProductCode.FromID(x);
            ProductCode ry = ProductCode.FromID(y);

            return (rx.Priority - ry.Priority);
        }
    }
}
