using System;
using System.IO;

namespace Ixdevex
{
    /// <summary>
    /// The identity of a persistent object: the number of its database (of its domain when foreign),
    /// the number of its class and its object number, held as the one integer that the database
    /// stores: database * 10^14 + class * 10^10 + object number (the link procedures decode it so).
    /// A reference with database 0 is provisional: its object is not yet persisted.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Reference {ToString()}")]
    public sealed class Reference : IReference, IEquatable<Reference>
    {
        private const long DatabaseFactor = 100000000000000L;
        private const long ClassFactor = 10000000000L;

        private readonly long id;
        private readonly bool foreign;

        /// <summary>
        /// The reference to no object.
        /// </summary>
        public static readonly Reference Empty = new Reference(0, 0, 0L);

        public Reference(int dbOrDomainNumber, int classNumber, long objectNumber)
            : this(dbOrDomainNumber, classNumber, objectNumber, false)
        {
        }

        public Reference(int dbOrDomainNumber, int classNumber, long objectNumber, bool foreign)
        {
            this.id = dbOrDomainNumber * DatabaseFactor + classNumber * ClassFactor + objectNumber;
            this.foreign = foreign;
        }

        /// <summary>
        /// A reference from the value a database returns for an id (a number of any integral or
        /// decimal type); null or DBNull gives the empty reference.
        /// </summary>
        public Reference(object dbScalar)
        {
            this.id = dbScalar == null || dbScalar is DBNull ? 0L : Convert.ToInt64(dbScalar);
        }

        /// <summary>
        /// A copy of the reference of the object; null gives the empty reference.
        /// </summary>
        public Reference(Persistent obj)
        {
            if (obj != null)
            {
                Reference r = obj.ToReference();
                this.id = r.id;
                this.foreign = r.foreign;
            }
        }

        #region Parts

        public int DbOrDomainNumber
        {
            get { return (int)(id / DatabaseFactor); }
        }

        public int ClassNumber
        {
            get { return (int)(id % DatabaseFactor / ClassFactor); }
        }

        public long ObjectNumber
        {
            get { return id % ClassFactor; }
        }

        /// <summary>
        /// The value stored in the database's id, parent and reference columns.
        /// </summary>
        public long ToDatabaseParameter()
        {
            return id;
        }

        #endregion

        #region IReference

        public bool IsProvisional
        {
            get { return DbOrDomainNumber == 0; }
        }

        public bool IsPersisted
        {
            get { return DbOrDomainNumber > 0 && !foreign; }
        }

        public bool IsForeign
        {
            get { return foreign; }
        }

        public Reference ToReference()
        {
            return this;
        }

        public Database Database
        {
            get { return IsPersisted ? Database.Find(DbOrDomainNumber) : null; }
        }

        public ObjectClass Class
        {
            get { return ObjectClass.FindClass(ClassNumber); }
        }

        public Domain OwningDomain
        {
            get
            {
                if (foreign)
                    throw new IxdevexDeReferenceException(this, "domain", DbOrDomainNumber);
                return The.Domain;
            }
        }

        /// <summary>
        /// The object referred to: a provisional object from the provisional pool, a loaded object
        /// from the cache, else the object read from its database.  The empty reference gives null.
        /// </summary>
        public Persistent DeReference(Persistent parentObj)
        {
            if (id == 0L)
                return null;
            if (foreign)
            {
                Session session = Session.ActiveSession;
                Persistent resolved = session == null ? null : session.OnResolveReference(this);
                if (resolved == null)
                    throw new IxdevexDeReferenceException(this, "domain", DbOrDomainNumber);
                return resolved;
            }
            if (IsProvisional)
                return ProvisionalPool.DeReference(this, true);
            Persistent obj = ObjectCache.Lookup(this);
            if (obj != null)
                return obj;
            return ObjectRetriever.GetObject(this, parentObj);
        }

        #endregion

        #region Messages and streams

        public void SaveToMessage(Message message)
        {
            message.Append(id);
        }

        public static Reference ReadFromMessage(Message message)
        {
            return new Reference(message.ReadInt64());
        }

        public static Reference PeekFromMessage(Message message)
        {
            return new Reference(message.PeekInt64());
        }

        internal void AppendToStream(Stream stream)
        {
            Message.WriteInt64(stream, id);
        }

        internal static Reference ReadFromStream(Stream stream)
        {
            long value;
            if (!Message.ReadInt64(stream, out value))
                throw new IxdevexNetException("Missing session reference in stream");
            return new Reference(value);
        }

        #endregion

        #region Equality

        public bool Equals(Reference other)
        {
            return !ReferenceEquals(other, null) && other.id == id && other.foreign == foreign;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Reference);
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public static bool operator ==(Reference a, Reference b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Reference a, Reference b)
        {
            return !(a == b);
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}{1}.{2}.{3}", foreign ? "F" : "", DbOrDomainNumber, ClassNumber, ObjectNumber);
        }
    }
}
