/*
 * Removes items from an ObservableCollection, first disposing any item that implements
 * IDisposable; other items are removed without disposal.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Obtato.Seikyu.BizLogic.DI.Extensions;

namespace Obtato.Seikyu.BizLogic.DI
{
    public static class ObservableCollectionExtensions
    {
        public static bool DisposeRemove<TItem>(this ObservableCollection<TItem> sequence, TItem item)
        {
            (item as IDisposable)?.Dispose();
            return sequence.Remove(item);
        }

        public static bool DisposeRemoveAt<TItem>(this ObservableCollection<TItem> sequence, int index)
        {
            // ElementAt throws on an out-of-range index before anything is disposed; removal then
            // goes by value, so with duplicates the first equal item is removed.
            var item = sequence.ElementAt(index);
            return sequence.DisposeRemove(item);
        }

        public static void DisposeClear<TItem>(this ObservableCollection<TItem> sequence)
        {
            // All disposable items are disposed first, then a single Clear empties the collection.
            sequence.ForEach(i => (i as IDisposable)?.Dispose());
            sequence.Clear();
        }
    }
}
