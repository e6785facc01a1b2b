/*
 * Finds the smallest positive integer missing from an ascending list without duplicates. It is
 * used to pick the next free number.
 */
using System.Collections.Generic;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    public static class NumberUtility
    {
        public static int GetFirstNotUsed(List<int> sortedNumList)
        {
            // 空の場合は 1 を返す
            if (sortedNumList.Count == 0) return 1;

            // 要素 1 個の場合 1 が来ていれば 2、それ以外であれば 1 を返す
            if (sortedNumList.Count == 1)
            {
                if (sortedNumList[0] == 1)
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }

            // 先頭が 1 より大きければ 1 は未使用
            if (sortedNumList[0] > 1) return 1;

            // 要素 2 個以上の場合、先頭から順に見て要素間に差が開いていたらその間を返す
            for (int i = 0; i < sortedNumList.Count - 1; i++)
            {
                // For [1, 2, 4], the check fails at i = 1 because 2 + 1 is not 4, so 3 is
                // returned. For [2, 3], the earlier check already returned 1.
                if (sortedNumList[i]+1 != sortedNumList[i+1])
                {
                    return sortedNumList[i]+1;
                }
            }

            // 差が開いているところが無ければ、最後の数字 + 1 を返す
            return sortedNumList[sortedNumList.Count - 1]+1;
        }
    }
}
