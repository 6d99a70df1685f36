/*
 * Keeps a collection of distinct items in an open-addressed array, using each item's hash code for
 * its home slot and linear probing past occupied slots, with a parallel bit array marking which
 * slots hold items. Add, Contains and Remove all walk the same probe chain from the home slot
 * until they reach an unused slot, so that chain must stay unbroken, and Remove closes the gap it
 * leaves by shifting later items back. The array doubles and is rehashed before it passes half
 * full, so every probe always finds an unused slot to stop at. CheckSet, AverageAdvance and
 * MaxAdvance inspect the layout for diagnostics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
namespace Ixdevex.Util
{
    /// <summary>
    /// Represents an unordered, unsorted set of items 
    /// based on hashing and linear probing
    /// </summary> 
    public class Set<T>: ICollection<T> 
    {
        private const int DefaultCapacity = 20;
        /// <summary>
        /// Percentage of capacity that may fill before growing; with the default 20 slots, growth
        /// happens once 10 items are stored.
        /// </summary>
        private const int LoadFactor = 50; // load factor in %

        private T[] entries;
        private BitArray used; // used slots
        private int count; // number of elements currently stored
        private int capacity; // capacity of array
        private int maxCount; // maximum number of elements given load factor

        public Set(): this(DefaultCapacity){}
        public Set(int capacity)
        {
            this.capacity = capacity;
            entries = new T[capacity];
            used = new BitArray(capacity);
            count = 0;
            maxCount = capacity * LoadFactor / 100;
        }
        /// <summary>
        /// Adds item to set;
        /// if an equal item is already present, nothing is added
        /// </summary>
        public void Add(T item)
        {
            // Growing before the insert keeps at least one unused slot, so the probe loop below
            // always ends.
            if (count >= maxCount)
                BumpCapacity();
            int loc = GetLocation(item);
            // Walks the probe chain from the home slot; an equal item ends the call without
            // change, otherwise the first unused slot receives the item.
            while (used[loc])
            {
                if (entries[loc].Equals(item))
                    return;
                loc = Next(loc);
            }
            entries[loc] = item;
            used[loc] = true;
            ++count;
        }
        /// <summary>
        /// Add the items from the collection that are not already in the set
        /// </summary>
        /// <returns>the number added</returns>
        public int AddRange(ICollection<T> items)
        {
            // Counting the difference rather than the calls means duplicates, whether inside items
            // or already stored, are not counted.
            int oldCount = this.count;
            foreach (T item in items)
                Add(item);
            return count- oldCount;
        }

        /// <summary>
        /// Works like AddRange but skips items equal to exception, as judged by the item's Equals;
        /// returns how many were newly stored.
        /// </summary>
        public int AddRangeExcept(ICollection<T> items, T exception)
        {
            int oldCount = this.count;
            foreach (T item in items)
                if (!item.Equals(exception))
                    Add(item);
            return count - oldCount;
        }
        public void Clear()
        {
            // Capacity is kept; only contents, used bits and count are reset.
            Array.Clear(entries, 0, capacity);
            used.SetAll(false);
            count = 0;
        }
        public bool Contains(T item)
        {
            int loc = GetLocation(item);
            while (used[loc])
            {
                if (entries[loc].Equals(item))
                    return true;
                loc = Next(loc);
            }
            return false;
        }


        /// <summary>
        /// Copy the elements in this Set to an array starting at index index
        /// </summary>
        /// <param name="index">index of first element</param>
        public void CopyTo(T[] array, int index)
        {
            // Items are written in slot order and index advances once per stored item, so array
            // needs Count free places from index.
            for (int i = 0; i < capacity; ++i)
            {
                if (used[i])
                    array[index++] = entries[i];
            }  
        }
        public int Count
        {
            get { return count; }
        }
        public bool IsReadOnly
        {
            get { return false; }
        }
        public bool Remove(T item)
        {
            int loc = GetLocation(item);
            while (used[loc])
            {
                if (entries[loc].Equals(item))
                {
                    // The slot is cleared, then later chain members may move back into it; the
                    // slot left empty at the end is the one whose used bit is cleared.
                    entries[loc] = default(T);
                    loc = ShuffleHole(loc);
                    used[loc] = false;
                    --count;
                    return true;
                }
                else
                    loc = Next(loc);
            }
            return false;
        }

        /// <summary>
        /// Yields items in slot order, which follows hashes rather than insertion order.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < capacity; ++i)
                if (used[i])
                    yield return entries[i];
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int GetLocation(T item)
        {
            // Masking clears the sign bit so the remainder is never negative; for example hash -7
            // with capacity 20 gives 2147483641 % 20 = 1.
            return (item.GetHashCode() & int.MaxValue ) % capacity;
        }
        int Next(int location)
        {
            // Steps to the following slot, wrapping from the last slot back to 0.
            return ++location%capacity;
        }
        int Distance(int from, int to)
        {
            // Forward distance around the ring from from to to; with capacity 20, from 18 to 2 is
            // 2 + 20 - 18 = 4.
            return to < from ? to + capacity - from : to - from;
        }
        void BumpCapacity()
        {
            int oldCapacity = capacity;
            T[] oldData = entries;
            BitArray oldUsed = used;
            capacity *= 2;
            maxCount = capacity * LoadFactor / 100;
            entries = new T[capacity];
            used = new BitArray(capacity);
            // count restarts at zero because Add recounts each re-inserted item; the doubled
            // maxCount keeps these Adds from growing the array again.
            count = 0;
            for (int i = 0; i < oldCapacity; ++i)
                if(oldUsed[i]) 
                    Add(oldData[i]);
        }
        /// <summary>
        /// if this removal will make a hole for 
        /// a subsequent item, that item is moved
        /// back up to the hole
        /// </summary>
        /// <returns>index of position of hole after moving whatever need be moved</returns>
        int ShuffleHole(int removedLocation)
        {
            int hole = removedLocation;
            // deletion made a hole, fill it back in
            for (int subsequent = Next(hole); used[subsequent]; subsequent = Next(subsequent))
            {
                T item = entries[subsequent];
                int loc = GetLocation(item); 
                int homeDist = Distance(loc, subsequent);// how far item is from where it should be
                int deleteDist = Distance(hole, subsequent);
                // An item may fill the hole only if its home slot lies at or before the hole along
                // the chain, so it stays reachable from home. With capacity 8 and hole 2, an item
                // at 4 with home 1 gives 3 >= 2 and moves; one with home 3 gives 1 < 2 and stays.
                if (homeDist >= deleteDist)// item should not have been past hole, move it back
                {
                    entries[hole] = item;
                    entries[subsequent] = default(T);
                    hole = subsequent;
                }
            }
            // The returned slot is the last place vacated, which Remove then marks unused.
            return hole;
        }
        public string CheckSet()
        {
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < capacity;++i)
            {
                T item = entries[i];
                if (used[i])
                {
                    int loc = GetLocation(item);
                    // An item away from its home needs only used slots between home and its own
                    // slot, or probes would stop short of it; each gap found is reported.
                    if (loc != i)
                        for (int j = loc; j != i; j = Next(j))
                            if (!used[j])
                                sb.AppendFormat("Item at {0}(value{1}) has loc {2}, hole at {3}\n", i, item, loc, j);
                }
                else
                    if (item != null)
                        sb.AppendFormat("Used mismatch at: {0}\n", i);
            }
            // Returns null when no inconsistency was found, otherwise one line per problem.
            return sb.Length == 0 ? null : sb.ToString();
        }
        /// <summary>
        /// to determine if Set^2 is O(n)
        /// </summary>
        public double AverageAdvance()
        {
            long adv = 0;
            for (int i = 0; i < capacity; ++i)
                if (used[i])
                {
                    int origin = GetLocation(entries[i]);
                    // Advance is the forward ring distance from the home index to the slot index.
                    adv += Distance(origin, i);
                }
            // Mean advance over all stored items.
            return (double)adv / count;
        }
        public int MaxAdvance()
        {
            int maxAdv=0;
            for (int i = 0; i < capacity; ++i)
                if (used[i])
                {
                    int origin = GetLocation(entries[i]);
                    // Keeps the largest advance seen over stored items.
                    maxAdv =Math.Max(maxAdv,Distance(origin, i)); 
                }
            return maxAdv;
        }
    }
}
