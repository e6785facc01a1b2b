/*
 * Adds a ForEach extension that calls the given action on each item of any sequence, in
 * enumeration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Obtato.Seikyu.BizLogic.DI.Extensions
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            foreach (var item in sequence)
            {
                action.Invoke(item);
            }
        }
    }
}
