using System;
using System.Collections.Generic;

namespace Ixdevex
{
    /// <summary>
    /// Tells of a link made or removed between a parent (or one of its collections) and an object,
    /// or of a collection refreshed from the database.
    /// </summary>
    public class LinkageEventArgs : EventArgs
    {
        public enum EventReason { LinkCreation, LinkDeletion, LinkRefresh }

        private Persistent parent;
        private Persistent containee;
        private IIxdevexList collection;
        private int slot;
        private EventReason reason;

        internal LinkageEventArgs(Persistent parent, Persistent child, IIxdevexList list, int slot)
        {
            this.parent = parent;
            this.containee = child;
            this.collection = list;
            this.slot = slot;
            this.reason = EventReason.LinkCreation;
        }

        internal LinkageEventArgs(IIxdevexList list, Persistent obj, EventReason reason)
            : this(list.Parent, obj, list, list.Slot)
        {
            this.reason = reason;
        }

        /// <summary>
        /// The collection changed; null for a link held in a scalar member.
        /// </summary>
        public IIxdevexList Collection
        {
            get { return collection; }
        }

        /// <summary>
        /// The object linked or unlinked; null for a refresh.
        /// </summary>
        public Persistent Containee
        {
            get { return containee; }
        }

        public EventReason Reason
        {
            get { return reason; }
        }

        /// <summary>
        /// Writes the change of a collection: the collection's parent and slot, the containee and
        /// the reason.
        /// </summary>
        internal void AppendToMessage(Message message)
        {
            message.Append((IReference)parent);
            message.Append(slot);
            message.Append((IReference)containee);
            message.Append((int)reason);
        }

        /// <summary>
        /// Reads a change written by AppendToMessage; objects sent in the same message are taken
        /// from newObjects, others are dereferenced.
        /// </summary>
        internal static LinkageEventArgs CreateFromMessage(Message message, Dictionary<Reference, Persistent> newObjects)
        {
            Persistent parent = Find(message.ReadIReference(), newObjects);
            int slot = message.ReadInt32();
            Persistent containee = Find(message.ReadIReference(), newObjects);
            EventReason reason = (EventReason)message.ReadInt32();
            return new LinkageEventArgs((IIxdevexList)parent.GetMemberValue(slot), containee, reason);
        }

        private static Persistent Find(Reference reference, Dictionary<Reference, Persistent> newObjects)
        {
            Persistent obj;
            return newObjects.TryGetValue(reference, out obj) ? obj : reference.DeReference(null);
        }
    }
}
