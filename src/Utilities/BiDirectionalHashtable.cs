/*
 * Keeps a one-to-one map between keys of T1 and items of T2 in two dictionaries, one per
 * direction, so a lookup either way is a single dictionary lookup. AddItem keeps the two
 * dictionaries mirror images of each other, which lets Count read only the key side. The Get
 * methods return the type's default when nothing matches, while the Remove methods index directly
 * and throw for missing entries. CopyTo exposes only the items, whereas enumeration yields
 * key-item pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
    public class BiDirectionalHashtable<T1, T2> : ICollection
    {
        /// <summary>
        /// Both dictionaries must hold the same pairs, reversed; writing to one without the other
        /// breaks the symmetry of GetKey and GetItem.
        /// </summary>
        protected Dictionary<T1, T2> keysToItems;
        protected Dictionary<T2, T1> itemsToKeys;

        public BiDirectionalHashtable()
        {
            keysToItems = new Dictionary<T1, T2>();
            itemsToKeys = new Dictionary<T2, T1>();
        }

        public void Clear()
        {
            keysToItems.Clear();
            itemsToKeys.Clear();
        }

        public bool Contains(T2 item)
        {
            return itemsToKeys.ContainsKey(item);
        }

        public bool ContainsKey(T1 key)
        {
            return keysToItems.ContainsKey(key);
        }

        public ICollection Keys
        {
            get
            {
                return keysToItems.Keys;
            }
        }

        public ICollection Values
        {
            get
            {
                // The values are the items, taken from the keys of the reverse dictionary.
                return itemsToKeys.Keys;
            }
        }


        /// <summary>
        /// Adding a pair whose key or item is already present first drops that key's old item and
        /// that item's old key, so each keeps one partner.
        /// </summary>
        public void AddItem(T1 key, T2 item)
        {
            // With A↔1 and B↔2, AddItem(A, 2) removes both pairs first and leaves only A↔2, so
            // Count drops from 2 to 1.
            if (keysToItems.ContainsKey(key) || itemsToKeys.ContainsKey(item))
            {
                if (keysToItems.ContainsKey(key))
                    itemsToKeys.Remove(keysToItems[key]);
                if (itemsToKeys.ContainsKey(item))
                    keysToItems.Remove(itemsToKeys[item]);
                keysToItems.Remove(key);
                itemsToKeys.Remove(item);
            }

            keysToItems[key] = item;
            itemsToKeys [item] = key;
        }

        public void RemoveByKey(T1 key)
        {
            // For a value-type T1 this check never holds; a missing key makes the indexer below
            // throw KeyNotFoundException.
            if (key == null)
                throw new ArgumentNullException("key");

            T2 item = keysToItems[key];
            keysToItems.Remove(key);
            itemsToKeys.Remove(item);
        }

        public void RemoveByItem(T2 item)
        {
            // For a value-type T2 this check never holds; a missing item makes the indexer below
            // throw KeyNotFoundException.
            if (item == null)
                throw new ArgumentNullException("item");

            T1 key = itemsToKeys[item];
            keysToItems.Remove(key);
            itemsToKeys.Remove(item);
        }

        public T1 GetKey(T2 item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            T1 key;
            // Returns default(T1), which is null for reference types, when the item is unknown, so
            // a stored default key cannot be told apart from a miss.
            if (itemsToKeys.TryGetValue(item, out key))
                return key;
            return default(T1);
        }

        public T2 GetItem(T1 key)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            T2 item;
            if (keysToItems.TryGetValue(key, out item))
                return item;
            return default(T2);
        }

        /// <summary>
        /// Counting one side is enough because AddItem keeps both sides the same size.
        /// </summary>
        public int Count { get { return keysToItems.Count; } }

        /// <summary>
        ///  Copy the entire BiDirectionalHashtable to a compatible one-dimensional Array,
        /// starting at the specified index of the target array.  
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from BiDirectionalHashtable.</param>
        /// <param name="index">The zero-based index in array at which element copying begins.</param>
        /// <remarks>Only copies the values in the bi-directional hashtable.</remarks>
        public void CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (array.Rank != 1)
            {
                throw new ArgumentException("array is multidimensional.");
            }

            if (index > array.Length)
            {
                throw new ArgumentException("index is equal to or greater than the length of array.");
            }

            // With an array of length 5, index 2 and Count 3, exactly 3 slots remain, so the items
            // go to positions 2, 3 and 4; a Count of 4 would throw.
            if (array.Length - index < this.Count)
            {
                throw new ArgumentException("The number of elements in the source BiDirectionalHashtable is greater than the available space from index to the end of the destination array.");
            }

            int targetIndex = index;
            // The items come in the reverse dictionary's enumeration order.
            foreach(T2 value in itemsToKeys.Keys)
            {
                array.SetValue(value, targetIndex);
                targetIndex ++;
            }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        public IEnumerator GetEnumerator()
        {
            // Yields KeyValuePair<T1, T2> entries from the key side, unlike CopyTo, which copies
            // only the items.
            return keysToItems.GetEnumerator();
        }
    }
}
