/*
 * Extension helper that runs an action on each non-null item a collection-change event reports as
 * new, and does nothing when NewItems is null, as on removals and resets.
 */
using System;
using System.Collections.Specialized;
using System.Windows;

namespace Obtato.Elvevio.Domain.Model
{
    static class ModelHelper
    {
        public static void ForEachNewItems<T>(this NotifyCollectionChangedEventArgs target, Action<T> action)
        {
            if (target.NewItems != null)
            {
                foreach (T t in target.NewItems)
                {
                    if (t != null)
                    {
                        action(t);
                    }
                }
            }
        }
    }
}
