using System;
using System.Collections.Generic;

namespace Ixdevex.Util
{
    /// <summary>
    /// Holds resources in numbered slots, numbered from 1, so a holder can give its slot back by
    /// number. A freed slot is reused; when every slot is taken the capacity doubles.
    /// </summary>
    public class ResourceSlotSet<T> where T : class
    {
        private T[] slots;
        private object syncRoot = new object();

        public ResourceSlotSet(int capacity)
        {
            slots = new T[capacity + 1];
        }

        public int Capacity { get { return slots.Length - 1; } }

        /// <summary>Puts the resource in the first free slot and returns that slot's number.</summary>
        public int Add(T resource)
        {
            lock (syncRoot)
            {
                for (int slot = 1; slot < slots.Length; slot++)
                    if (slots[slot] == null)
                    {
                        slots[slot] = resource;
                        return slot;
                    }
                int added = slots.Length;
                Array.Resize(ref slots, slots.Length * 2 - 1);
                slots[added] = resource;
                return added;
            }
        }

        public void Remove(int slot)
        {
            lock (syncRoot)
                slots[slot] = null;
        }

        /// <summary>A copy of the list of resources held.</summary>
        public List<T> Resources
        {
            get
            {
                lock (syncRoot)
                {
                    var resources = new List<T>();
                    foreach (T resource in slots)
                        if (resource != null)
                            resources.Add(resource);
                    return resources;
                }
            }
        }
    }
}
