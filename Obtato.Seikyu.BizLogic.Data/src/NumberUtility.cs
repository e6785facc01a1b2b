/*
 * Picks the next free number from an ascending, duplicate-free list of used numbers, starting from
 * 1 when the list is empty.
 */
using System.Collections.Generic;

namespace Obtato.Seikyu.BizLogic.Data
{
    public static class NumberUtility
    {
        public static int GetFirstNotUsed(List<int> sortedNumList)
        {
            if (sortedNumList.Count == 0)
            {
                return 1;
            }
            if (sortedNumList.Count == 1)
            {
                return sortedNumList[0] == 1 ? 2 : 1;
            }

            // Returns one past the first element whose neighbour is not exactly one higher:
            // [1,2,4] gives 3, and [1,2,3] gives 4.
            for (int i = 0; i < sortedNumList.Count - 1; i++)
            {
                if (sortedNumList[i] + 1 != sortedNumList[i + 1])
                {
                    return sortedNumList[i] + 1;
                }
            }

            return sortedNumList[sortedNumList.Count - 1] + 1;
        }
    }
}
