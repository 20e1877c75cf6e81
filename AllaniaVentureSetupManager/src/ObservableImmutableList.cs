using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.Threading;

namespace Allania.VentureSetupManager
{
    /// <summary>
    /// The items sit in an immutable list that each change swaps atomically, so a change may come
    /// from a device thread while the window reads the items.
    /// </summary>
    public class ObservableImmutableList<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        private ImmutableList<T> _items;

        public ObservableImmutableList(IEnumerable<T> items)
        {
            _items = ImmutableList.CreateRange(items);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Removes every item that matches, and raises CollectionChanged when one was removed.
        /// </summary>
        /// <returns>how many items were removed</returns>
        public int RemoveAll(Predicate<T> match)
        {
            ImmutableList<T> before, after;
            do
            {
                before = _items;
                after = before.RemoveAll(match);
            }
            while (Interlocked.CompareExchange(ref _items, after, before) != before);

            int removed = before.Count - after.Count;
            if (removed > 0)
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            return removed;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)_items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
