/*
 * Keeps a list of arbitrary objects and raises CollectionChanged after each add, insert, remove
 * and clear done through its own methods, so bound views can follow the changes. The index-based
 * overloads pass the affected item and its position, and Clear reports a Reset. These methods hide
 * the Collection<object> ones rather than overriding them, so the event fires only when they are
 * called through a StampCollection-typed reference.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Obtato.Elvevio.Presentation.UIComponents
{
    public class StampCollection : Collection<object>, INotifyCollectionChanged
    {
        public StampCollection()
        {
            // 何もしません
        }

        /// <summary>
        /// Fills the list with base.Add, which raises no event, so building from an enumerable
        /// produces no notifications.
        /// </summary>
        public StampCollection(IEnumerable enumrater)
        {
            foreach (var item in enumrater)
            {
                base.Add(item);
            }
        }

        public new void Add(object item)
        {
            base.Add(item);
            // The item is appended, so the reported index is the last position.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, Count - 1));
        }

        public new void Clear()
        {
            base.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public new void Insert(int index, object item)
        {
            base.Insert(index, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public new void Remove(object item)
        {
            // The index is read before removal because the item can no longer be located
            // afterwards.
            int index = IndexOf(item);
            base.Remove(item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public new void RemoveAt(int index)
        {
            var item = this[index];
            base.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public event NotifyCollectionChangedEventHandler? CollectionChanged;

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
        }
    }
}
