using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdevex.Util
{
    /// <summary>
    /// A first-in first-out queue shared between threads: Dequeue and Peek wait until an item
    /// is there. Holding a lock on SyncRoot keeps other threads out across several calls.
    /// </summary>
    public class BlockingQueue<T>
    {
        private Queue<T> queue = new Queue<T>();
        private object syncRoot = new object();

        public object SyncRoot { get { return syncRoot; } }

        public int Count { get { lock (syncRoot) return queue.Count; } }

        public void Enqueue(T item)
        {
            lock (syncRoot)
            {
                queue.Enqueue(item);
                Monitor.PulseAll(syncRoot);
            }
        }

        public T Dequeue()
        {
            lock (syncRoot)
            {
                while (queue.Count == 0)
                    Monitor.Wait(syncRoot);
                return queue.Dequeue();
            }
        }

        public T Peek()
        {
            lock (syncRoot)
            {
                while (queue.Count == 0)
                    Monitor.Wait(syncRoot);
                return queue.Peek();
            }
        }

        public void Clear()
        {
            lock (syncRoot)
                queue.Clear();
        }
    }
}
