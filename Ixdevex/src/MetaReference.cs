using System;
using System.Collections.Generic;
using System.Linq;
namespace Ixdevex {
    /// <summary>
    /// Name-based relative path to a root Ixdevex Persistent (persistent or meta-object)
    /// </summary>
    public struct MetaReference : IReference {
        public const string Separator = "/";
        public const char SeparatorChar = '/';
        private string[] nameSections;
        /// <summary>
        /// Construct a MetaReference from the elements of its path.
        /// </summary>
        public MetaReference(params string[] nameSections) {
            if (nameSections == null || nameSections.Length==0) {
                throw new ArgumentException("Invalid name array for MetaReference");
            }
            this.nameSections = nameSections;
        }
        /// <summary>
        /// Create a MetaReference from its string representation.
        /// </summary>
        public MetaReference(string namesJoined) {
            if (string.IsNullOrEmpty(namesJoined)) throw new ArgumentException("Invalid name string for MetaReference");
            nameSections = namesJoined.Split(SeparatorChar);
        }
        /// <summary>
        /// Get string representation of this MetaReference's path.
        /// </summary>
        public override string ToString() {
            if (nameSections == null) throw new InvalidOperationException("MetaReference has not been initialised");
            return string.Join(Separator, nameSections);
        }
        /// <summary>
        /// Return the root Persistent object (if any) that this MetaReference points to.
        /// </summary>
        /// <param name="parentObj">The object to which this reference is relative</param>
        public Persistent DeReference(Persistent parentObj) {
            IMetaReferable mo = null;
            try {
                mo = OwningDomain;
                int sectionCount = nameSections.Length;
                for (int i = 1; i < sectionCount; i++)
                    mo = mo.DeReferenceSection(nameSections[i]);        // de-reference each section of the path in turn
            } catch (IxdevexDeReferenceException deRefX) {           // if de-referencing fails...
                Session currentSession = Session.ActiveSession;
                Persistent resolvedRef = currentSession==null?null:currentSession.OnResolveReference(this);    // ... try resolving the reference in the session
                if (resolvedRef == null)                                // ... could not be resolved - throw exception again
                    throw new IxdevexDeReferenceException(deRefX, this);
                return resolvedRef;                                     // ... reference resolved, return the object it refers to
            }
            return (Persistent)mo;
        }
        /// <summary>
        /// Create this MetaReference from its string representation and return the object it refers to.
        /// </summary>
        public static Persistent DeReferenceNames(string namesJoined) {
            MetaReference mr = new MetaReference(namesJoined);
            return mr.DeReference(null);
        }

        public Reference ToReference() {
            return DeReference(null).ToReference();
        }

        /// <summary>
        /// Gets the Database for the Persistent object that this MetaReference points to (or null if none).
        /// </summary>
        public Database Database {
            get { return DeReference(null).Database; }
        }

        /// <summary>
        /// Gets whether the Persistent object that this MetaReference points to is persisted in a database.
        /// </summary>
        public bool IsPersisted {
            get { return DeReference(null).IsPersisted; }
        }
        /// <summary>
        /// Gets whether the Persistent object that this MetaReference points to is to be persisted in a database. See IReference.IsProvisional for more.
        /// </summary>
        public bool IsProvisional {
            get { return DeReference(null).IsProvisional; }
        }
        /// <summary>
        /// Gets the ObjectNumber of the Persistent object that this MetaReference points to (or 0 if none).
        /// </summary>
        public long ObjectNumber {
            get { return DeReference(null).ObjectNumber; }
        }
        /// <summary>
        /// Get whether the Persistent object that this MetaReference points to lives in a foreign Domain.
        /// </summary>
        public bool IsForeign {
            get { return nameSections[0] != The.Domain.Name && nameSections[0] != "*"; }
        }

        /// <summary>
        /// Gets the ObjectClass of the Persistent object that this MetaReference points to (or null if none).
        /// </summary>
        public ObjectClass Class {
            get {
                return DeReference(null).Class;
            }
        }
        /// <summary>
        /// Gets the Domain to which this reference refers.
        /// </summary>
        public Domain OwningDomain {
            get {
                if (nameSections == null) throw new InvalidOperationException("MetaReference has not been initialised");
                Domain domain = The.Domain;
                string node = nameSections[0];
                if (node == domain.Name || node == "*") // if this reference is always in our domain...
                    return domain;
                else throw new IxdevexDeReferenceException(this, "domain", nameSections[0]); ;
            }
        }
        /// <summary>
        /// Save this MetaReference to a Message for transmission to another Domain.
        /// </summary>
        public void SaveToMessage(Message message) {
            message.Append(nameSections.Length);
            foreach (string node in nameSections)
                message.Append(node);
        }
        /// <summary>
        /// Read a MetaReference from a Message transmitted from another Domain.
        /// </summary>
        public static MetaReference ReadFromMessage(Message message) {
            int nodeCount = message.ReadInt32();
            if (nodeCount <= 0) throw new ArgumentException("Invalid name array for MetaReference");
            List<string> nodes = new List<string>();
            for (int i = 0; i < nodeCount; i++)
                nodes.Add(message.ReadString());
            return new MetaReference(nodes.ToArray());
        }
        /// <summary>
        /// Create a copy of this MetaReference for foreign use.
        /// </summary>
        internal MetaReference Copy() {
            int count = nameSections.Length;
            string[] newSections = new string[count];
            Array.Copy(nameSections, newSections, count);
            return new MetaReference(newSections);
        }

        internal string this[int i] { get { return nameSections[i]; } set { nameSections[i] = value; } }
    }
}
