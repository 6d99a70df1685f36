/*
 * Holds at most capacity items in a fixed array used as a ring, oldest first. head marks the
 * oldest item and tail the next write slot, both wrapping modulo capacity, and count tells full
 * apart from empty when head equals tail. Adding to a full buffer overwrites the oldest item;
 * Remove, the indexer and enumeration all read from head forward.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Ixdevex.Util
{
    /// <summary>
    /// Represents a fixed length buffer implemented as a circular array
    /// </summary> 
    public class CircularBuffer<T>: IEnumerable<T>
    {
        private T[] buffer;
        private int head; // location of earliest element
        private int tail; // location just after last element
        private int capacity; // capacity of array
        private int count; // number of elements currently stored
        public int Count
        {
            get { return count; }
        }
        public CircularBuffer(int capacity)
        {
            this.capacity = capacity;
            buffer = new T[capacity];
            tail = 0;
            head = 0;
            count = 0;
        }
        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(T item)
        {
            buffer[tail] = item;
            tail = ++tail % capacity;
            // When full, the write at tail has just replaced the oldest item, so head moves on
            // instead of count growing. With capacity 3 holding a, b, c, adding d writes slot 0
            // and moves head to 1, leaving b, c, d.
            if (count == capacity)
                head = ++head % capacity;
            else
                ++count;
        }
        /// <summary>
        /// Removes the first element.
        /// </summary>
        /// <returns>first element</returns>
        public T Remove()
        {
            // An empty buffer yields the type's default instead of throwing.
            if (count == 0) return default(T);
            T answer = buffer[head];
            head = ++head % capacity;
            --count;
            return answer;
        }
        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        public T this[int index]
        {
            get { 
                // Index is relative to the oldest item, so 0 is the earliest still held and the
                // modulo wraps past the array end.
                if (index >= 0 && index < count) 
                    return buffer[(head + index) % capacity];
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        
        public IEnumerator<T> GetEnumerator()
        {
            // Yields items from oldest to newest.
            for (int i = 0; i < count; ++i)
                yield return buffer[(head + i) % capacity];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
