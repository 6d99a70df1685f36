/*
 * Describes a named class of values that belongs to a package. It has a Pascal-case name, a
 * friendly name, and a plural derived from the friendly name on demand. Only the two names are
 * stored: they travel through database rows, messages and the slot accessors as slots 1 and 2. The
 * plural is computed and appears as slot 3 and locator key 2. The class also removes view
 * placements in its package that refer to it, and supplies its own segment when a meta reference
 * name list is built from its parent downward.
 */
using System;
using System.Collections.Generic;
using Ixdevex.Util;
 
namespace Ixdevex
{
    /// <summary>
    /// A named class of values held within a package.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("PersistentClass {NominativeText}")]
    public class PersistentClass : Persistent, IMetaReferable
    {
        #region Integer Constants for Locator Keys

        /// <summary>
        /// LocatorKey constant for Name
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// LocatorKey constant for FriendlyName
        /// </summary>
        public const int FriendlyNameKey = 1;

        /// <summary>
        /// LocatorKey constant for Plural
        /// </summary>
        public const int PluralKey = 2;

        #endregion

        /// <summary>
        /// Pascal-case identifier; locator key 0 and the source of this class's segment in
        /// BuildNames.
        /// </summary>
        private string name;
        /// <summary>
        /// Text as supplied; locator key 1 and the source of Plural.
        /// </summary>
        private string friendlyName;

        #region Precoded

        /// <summary>
        /// Sets both names from one input: the supplied text is kept as the friendly name and
        /// PascalCase derives the identifier. It writes the fields directly, so unlike the Name and
        /// FriendlyName setters it records no modification.
        /// </summary>
        internal void SetNames(string suppliedName)
        {
            this.friendlyName = suppliedName;
            this.name = Utl.PascalCase(suppliedName);
        }

        /// <summary>
        /// Returns the CLR type implemented by instances of this class
        /// </summary>
        public virtual Type TargetType { get { return null; } }

        /// <summary>
        /// The fully qualified name (notably in Java or Microsoft.NET terms)
        /// of the actual type used in the target environment for this PersistentClass,
        /// e.g. System.Boolean
        /// </summary>
        public string FullyQualifiedName
        {
            // Joins the package name and class name with a dot; package "Sales" and name "Invoice"
            // give "Sales.Invoice". Needs a parent that is a Package.
            get { return ParentPackage.Name + "." + Name; }
        }

        /// <summary>
        /// Null in this class; virtual so that derived classes can supply a value.
        /// TypeDefinitionString and DefaultValue follow the same pattern.
        /// </summary>
        internal virtual string TargetTypeName { get { return null; } }

        internal virtual string TypeDefinitionString { get { return null; } }

        internal virtual object DefaultValue()
        {
            return null;
        }

        /// <summary>
        /// Removes, from every lookup layout in the same package, any placement whose member either
        /// has this class as its member class or has it as its parent object class. Only
        /// ObjectClass entries are searched, and only lookup layouts are changed.
        /// </summary>
        internal void RemoveLookupPlacements()
        {
            foreach (PersistentClass pc in this.ParentPackage.PersistentClasses)
            {
                ObjectClass oc = pc as ObjectClass;
                if (oc != null)
                {
                    foreach (Layout lay in oc.Layouts)
                    {
                        if (lay.LayoutType == LayoutType.Lookup)
                        {
                            // Walks backwards so that RemoveAt only shifts placements already
                            // checked: removing index 1 of three moves the old index 2 down, but
                            // that one was visited first.
                            for (int i = lay.PlacementsCount - 1; i >= 0; i--)
                            {
                                Member mem = lay.Placements[i].Member;
                                if (mem.MemberClass == this || mem.ParentObjectClass == this)
                                    lay.Placements.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }

        #region IMetaReferable interface

        /// <summary>
        /// Appends the names of this instance for persistence by IReferences
        /// </summary>
        /// <param name="names">The names are appended to this list</param>
        public void BuildNames(List<string> names)
        {
            ((IMetaReferable)this.Parent).BuildNames(names);
            // The parent's segments are added first, so the list runs from the outermost owner
            // down to this class. This class's segment is its name prefixed with P, for example
            // "PInvoice". The parent must implement IMetaReferable, otherwise the cast throws.
            names.Add("P" + this.name);
        }

        /// <summary>
        /// Returns a component of this IMetaReferable object designated by nameSection; 
        /// returns null if this section has no components
        /// </summary>
        /// <param name="nameSection">The discriminative name of the section sought</param>
        /// <returns>The IMetaReferable, or null if none</returns>
        public virtual IMetaReferable DeReferenceSection(string nameSection)
        {
            // Always throws here, so every section lookup fails for this class itself. The method
            // is virtual for subclasses, and the exception carries "ObjectClass" and this class's
            // name.
            throw new IxdevexDeReferenceException(null, "ObjectClass", this.name);
        }

        #endregion

        #endregion

        #region Common

        /// <summary>
        /// Sets the ObjectClass basis for the object; 
        /// called by ObjectStore initialisation code, not application programs.
        /// </summary>
        /// <param name="oc">The ObjectClass</param>
        public static void SetObjectClass(ObjectClass oc)
        {
            // Stored in a static field shared by every instance. Class, ItsObjectClass, Collection
            // and SaveToDatabase read it, so it must be set first.
            objClass = oc;
        }

        /// <summary>
        /// Returns the ObjectClass for this Persistent
        /// </summary>
        public override ObjectClass Class { get { return objClass; } }

        /// <summary>
        /// Returns the ObjectClass basis for this class used by Persistent
        /// </summary>
        public static ObjectClass ItsObjectClass { get { return objClass; } }

        /// <summary>
        /// Creates an object
        /// </summary>
        public PersistentClass() : this(true, true) { }

        /// <summary>
        /// Creates an object
        /// </summary>
        /// <param name="initScalars">True if scalar members are to be initialised
        ///     to their default values and the object marked modified</param>
        /// <param name="initCollections">True if collections are to be initialised
        ///     to empty</param>
        public PersistentClass(bool initScalars, bool initCollections)
            : base(false, false)
        {
            // The base constructor skips initialisation; this override runs the whole chain once
            // with the caller's flags.
            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Initialises an object with its Reference and its parent object,
        /// but no other members.
        /// Intended for use by Create After Query code.
        /// </summary>
        protected PersistentClass(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj)
        {
        }

        #endregion

        /// <summary>
        /// The class persistence flags
        /// </summary>
        public override FlagSet ClassFlags
        {
            // Returned as a new FlagSet on every read; the value is the same for every instance.
            get { return new FlagSet(1075052544); }
        }

        /// <summary>
        /// Materialises an object instance from a database read
        /// </summary>
        /// <param name="db">The database being queried</param>
        /// <param name="dr">The query result reader</param>
        /// <param name="thisObj">The reference of the new instance to create</param>
        /// <param name="parentObj">The parent of the new instance to create</param>
        /// <returns>The read object</returns>
        public static PersistentClass CreateFromDatabase(
            Database db, System.Data.IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // The bare protected constructor applies no defaults, so both names come only from the
            // row.
            PersistentClass result = new PersistentClass(thisObj, parentObj);
            result.FillFromDatabase(db, dr);
            return result;
        }

        /// <summary>
        /// Initialises the members of this instance from a database result row.
        /// </summary>
        /// <param name="db__">Database from query</param>
        /// <param name="dr__">The datareader positioned on the result row</param>
        public override void FillFromDatabase(Database db__, System.Data.IDataReader dr__)
        {
            base.FillFromDatabase(db__, dr__);
            // Column names follow the pattern PersistentClass_field; Plural has no column because
            // it is derived.
            this.name = db__.ReadString(dr__, "PersistentClass_name");
            this.friendlyName = db__.ReadString(dr__, "PersistentClass_friendlyName");
        }

        /// <summary>
        /// Saves the state of this instance in the database
        /// </summary>
        /// <param name="db__">The database to save to</param>
        /// <param name="id__">The reference of this instance</param>
        /// <param name="context__">The context as passed to the application InsertPreCheck</param>
        /// <returns>True iff successful</returns>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {
            // SaveObject may request another attempt through retry; the parameters are set again
            // on each pass, and a failed save returns false without retrying.
            bool retry;
            do
            {
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", this.ParentReference);
                // With a held PreviousVersion at version 2, oldVersion is 2 whatever the current
                // number is; with none, VersionNumber 3 gives 2.
                db__.SetParameter("oldVersion", this.PreviousVersion == null ? this.VersionNumber - 1 : this.PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", this.VersionNumber);
                db__.SetParameter("Name", this.name);
                db__.SetParameter("FriendlyName", this.friendlyName);
                if (!db__.SaveObject(context__, objClass, out retry)) return false;
            }
            while (retry);
            return true;
        }

        /// <summary>
        /// Creates and object from a message.
        /// </summary>
        /// <param name="message">The message without leading framing</param>
        /// <param name="thisObj">The reference of the new instance</param>
        /// <param name="parentObj">The parent of the new instance</param>
        /// <returns>The created object</returns>
        public static PersistentClass CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
        {
            PersistentClass result = new PersistentClass(thisObj, parentObj);
            result.FillFromMessage(message);
            return result;
        }

        /// <summary>
        /// Called by FillFromMessage for each member in the message.
        /// </summary>
        /// <param name="slot__">The member slot number</param>
        /// <param name="length__">The length of the data following</param>
        /// <param name="message__">The message being read from</param>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {
            // Only slots 1 and 2 carry data; Plural is never written to a message, and unknown
            // slots go to the base.
            switch (slot__)
            {
                case 1:
                    this.name = message__.ReadString();
                    break;
                case 2:
                    this.friendlyName = message__.ReadString();
                    break;
                default:
                    base.SetMemberFromMessage(slot__, length__, message__);
                    break;
            }
        }

        /// <summary>
        /// Serializes an object to a message
        /// </summary>
        /// <param name="message__">The message to append to</param>
        /// <param name="topLevel__">True if this is the top level object being saved</param>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {
            // The base writes with topLevel false, so only the outermost object appends the -1
            // terminator.
            base.SaveToMessage(message__, false);
            message__.Append(1, this.name);
            message__.Append(2, this.friendlyName);
            if (topLevel__)
                message__.Append(-1);
        }

        /// <summary>
        /// Initialise members of this instance
        /// </summary>
        /// <param name="initScalars__">Initialise scalar instance members?</param>
        /// <param name="initCollections__">Initialise collection instance members?</param>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {
            // A new object gets empty strings for both names. The protected constructor skips
            // this, leaving the names null until a row or message fills them.
            base.InitialiseMembers(initScalars__, initCollections__);
            if (initScalars__)
            {
                this.name = string.Empty;
                this.friendlyName = string.Empty;
            }
            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// Dereferences objects referenced directly by this instance.
        /// Invoked prior to deletion only.
        /// </summary>
        /// <param name="context__">Context as passed in to DeleteChecks()</param>
        public override void DePersist(object context__)
        {
            // Holds no references of its own to detach, so only the base runs.
            base.DePersist(context__);
        }

        /// <summary>
        /// Calls theCallTreeData__.TreeCall() as per Persistent
        /// and also calls it on each associated object
        /// </summary>
        /// <param name="callTreeData__">The CallTreeData as passed to the Call Tree method</param>
        /// <param name="slot__">The slot number of the member used to reach this object</param>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {
            // With no associated objects, both orders reduce to one base visit. Only the
            // root-first result can end the walk early, and the post-order result is ignored.
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);
            return true;
        }

        /// <summary>
        /// Returns the member value of the member in this persistent with the given slot number
        /// </summary>
        /// <param name="slot__">The member slot number</param>
        /// <returns>The member value</returns>
        public override object GetMemberValue(int slot__)
        {
            // Slot 3 returns the computed plural. It has no case in SetMemberValue, so a set on
            // slot 3 goes to the base.
            switch (slot__)
            {
                case 1:
                    return this.Name;
                case 2:
                    return this.FriendlyName;
                case 3:
                    return this.Plural;
                default:
                    return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Sets the member value of the member in this persistent with the given slot number.
        /// Records the object as modified if applicable.
        /// </summary>
        /// <param name="slot__">The member slot number</param>
        /// <param name="value__">The member value</param>
        public override void SetMemberValue(int slot__, object value__)
        {
            // Goes through the properties so that SetModified and OnModified run.
            switch (slot__)
            {
                case 1:
                    this.Name = Persistent.ValueOf<string>(value__);
                    break;
                case 2:
                    this.FriendlyName = Persistent.ValueOf<string>(value__);
                    break;
                default:
                    base.SetMemberValue(slot__, value__);
                    break;
            }
        }

        /// <summary>
        /// Gets the field value of the member in this persistent with the given slot number.
        /// This is intended for debugging purposes only.
        /// </summary>
        /// <param name="slot__">The member slot number</param>
        /// <returns>The member value</returns>
        public override object GetFieldValue(int slot__)
        {
            // Returns raw fields without modification tracking.
            switch (slot__)
            {
                case 1:
                    return this.name;
                case 2:
                    return this.friendlyName;
                default:
                    return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Sets the field value of the member in this persistent with the given slot number.
        /// This is intended for debugging purposes only.
        /// </summary>
        /// <param name="slot__">The member slot number</param>
        /// <param name="value__">The member value</param>
        public override void SetFieldValue(int slot__, object value__)
        {
            switch (slot__)
            {
                // Writes fields directly, bypassing modification tracking.
                case 1:
                    this.name = Persistent.ValueOf<string>(value__);
                    break;
                case 2:
                    this.friendlyName = Persistent.ValueOf<string>(value__);
                    break;
                default:
                    base.SetFieldValue(slot__, value__);
                    break;
            }
        }

        /// <summary>
        /// Returns a new (empty) PersistentList object of this type
        /// for First..Next access
        /// </summary>
        public static IndexedList<PersistentClass> Collection()
        {
            // Both overloads pass the same two trailing arguments, so lists built either way are
            // configured alike.
            return new IndexedList<PersistentClass>(PersistentClass.ItsObjectClass, (Persistent)null, (FlagSet)1, 0, false, 3, 0);
        }

        /// <summary>
        /// Returns a new PersistentList with the content of a member as determined by parent, slot number and getData
        /// </summary>
        public static IndexedList<PersistentClass> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<PersistentClass>(PersistentClass.ItsObjectClass, parent, flags, slot, getData, 3, 0);
        }

        /// <summary>
        /// The package holding this class
        /// </summary>
        public Package ParentPackage
        {
            // Null when the parent is not a Package. FullyQualifiedName and RemoveLookupPlacements
            // both dereference it.
            get { return this.Parent as Package; }
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                // SetModified runs before the change and OnModified after it, as in every scalar
                // setter here.
                SetModified();
                this.name = value;
                OnModified();
            }
        }

        public string FriendlyName
        {
            get { return this.friendlyName; }
            set
            {
                // Changing the friendly name also changes Plural, NominativeText and
                // DiscriminativeText, because they are computed from it.
                SetModified();
                this.friendlyName = value;
                OnModified();
            }
        }

        public string Plural
        {
            // Recomputed from the friendly name on every read and never stored.
            get { return Utl.PluralOf(this.friendlyName); }
        }

        public override object GetKey(int keyNum__)
        {
            // Key numbers match the constants at the top of the class; any other number goes to
            // the base.
            switch (keyNum__)
            {
                case NameKey:
                    return this.Name;
                case FriendlyNameKey:
                    return this.FriendlyName;
                case PluralKey:
                    return this.Plural;
                default:
                    return base.GetKey(keyNum__);
            }
        }

        public override string NominativeText
        {
            // Joins the base text and the friendly name with AnnotationSeparator.
            get { return Utl.Join(AnnotationSeparator, new string[] { base.NominativeText, this.FriendlyName }); }
        }

        public override string DiscriminativeText
        {
            // Adds all three name forms after the base text: identifier, friendly name and plural.
            get { return Utl.Join(AnnotationSeparator, new string[] { base.DiscriminativeText, this.Name, this.FriendlyName, this.Plural }); }
        }

        /// <summary>
        /// Null until SetObjectClass assigns it.
        /// </summary>
        private static ObjectClass objClass = null;
    }
}
