/*
 * Records that a principal holds a permit: which permit, when it was granted, when it expires, how
 * many sessions it allows, and a target object of any persistent type. The principal is the
 * grant's parent, reached through ParentPrincipal. The permit and target are held as IReference
 * fields that become resolved objects the first time their properties are read. All five members
 * use slots 1 to 5 consistently across database columns, message slots, DePersist, CallTree and
 * the slot accessors. SetObjectClass must run before saving or building collections, since both
 * read the static class reference.
 */
using System;
using System.Data;
using Ixdevex;
using Ixdevex.Util;
 
namespace Ixdevex
{
    /// <summary>
    /// Expresses that a particular permit is held by a particular principal.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("PermitGrant {NominativeText}")]
    public class PermitGrant : Ixdevex.Persistent
    {
        /// <summary>
        /// Slot 1; holds either an unresolved reference or the resolved Permit.
        /// </summary>
        private IReference permit;
        /// <summary>
        /// Slots 2 and 3 stay at DateTime's default, DateTime.MinValue, on a new grant until they
        /// are set.
        /// </summary>
        private DateTime granted;
        private DateTime expires;
        /// <summary>
        /// Slot 4; 0 on a new grant.
        /// </summary>
        private int maximumSessionCount;
        /// <summary>
        /// Slot 5; may point at any Persistent, so the getter casts only to Persistent.
        /// </summary>
        private IReference target;

        #region Precoded

        #region Common

        /// <summary>
        /// Sets the ObjectClass basis for the object; 
        /// called by ObjectStore initialisation code, not application programs.
        /// </summary>
        /// <param name="oc">The ObjectClass</param>
        public static void SetObjectClass(ObjectClass oc)
        {
            // Stored in a static field shared by every grant; Class, ItsObjectClass, Collection
            // and SaveToDatabase all read it.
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
		public PermitGrant() : this(true,true) {}
		
		/// <summary>
		/// Creates an object
		/// </summary>
		/// <param name="initScalars">True if scalar members are to be initialised
		///     to their default values and the object marked modified</param>
		/// <param name="initCollections">True if collections are to be initialised
		///     to empty</param>
		public  PermitGrant(bool initScalars, bool initCollections)
            : base(false, false)
		{
		    // The base constructor skips initialisation; this override then runs the chain once
		    // with the caller's flags.
		    InitialiseMembers(initScalars, initCollections);
        }
		
        /// <summary>
        /// Initialises an object with its Reference and its parent object,
        /// but no other members.
        /// Intended for use by Create After Query code.
        /// </summary>
        protected PermitGrant(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj)
        {
        }

        #endregion

        /// <summary>
        /// The class persistence flags
        /// </summary>
        public override FlagSet ClassFlags
        {
            // The same value for every grant, built afresh on each read.
            get { return (FlagSet)0; }
        }

        /// <summary>
        /// Materialises an object instance from a database read
        /// </summary>
        /// <param name="db">The database being queried</param>
        /// <param name="dr">The query result reader</param>
        /// <param name="thisObj">The reference of the new instance to create</param>
        /// <param name="parentObj">The parent of the new instance to create</param>
        /// <returns>The read object</returns>
        public static PermitGrant CreateFromDatabase(
		    Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
		{
		    // The bare protected constructor applies no defaults, so every field comes from the
		    // row.
		    PermitGrant result = new PermitGrant(thisObj, parentObj);
		    result.FillFromDatabase(db, dr);
		    return result;
		}

        /// <summary>
        /// Initialises the members of this instance from a database result row.
        /// </summary>
        /// <param name="db__">Database from query</param>
        /// <param name="dr__">The datareader positioned on the result row</param>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {
            base.FillFromDatabase(db__, dr__);
            // Column names follow the pattern PermitGrant_field. The references stay unresolved
            // until Permit or Target is read.
            this.permit = db__.ReadIReference(dr__, "PermitGrant_permit");
            this.granted = db__.ReadDateTime(dr__, "PermitGrant_granted");
            this.expires = db__.ReadDateTime(dr__, "PermitGrant_expires");
            this.maximumSessionCount = db__.ReadInt32(dr__, "PermitGrant_maximumSessionCount");
            this.target = db__.ReadIReference(dr__, "PermitGrant_target");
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
            // SaveObject may request another attempt through retry; all parameters are set again
            // on every pass.
            bool retry;
            do
            {
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", this.ParentReference);
                // Expected stored version: the held previous version's number, or one less than
                // the current; VersionNumber 7 with no PreviousVersion gives 6.
                db__.SetParameter("oldVersion", this.PreviousVersion == null ? this.VersionNumber - 1 : this.PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", this.VersionNumber);
                db__.SetParameter("Permit", this.permit);
                db__.SetParameter("Granted", this.granted);
                db__.SetParameter("Expires", this.expires);
                db__.SetParameter("MaximumSessionCount", this.maximumSessionCount);
                db__.SetParameter("Target", this.target);
                // A failed save returns false immediately and does not retry.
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
        public static PermitGrant CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
        {
            // Same pattern as CreateFromDatabase, with the fields filled slot by slot from the
            // message.
            PermitGrant result = new PermitGrant(thisObj, parentObj);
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
            // Each case reads the type that SaveToMessage wrote for that slot; a slot read as the
            // wrong type would misread the rest of the message.
            switch (slot__)
            {
                case 1:
                    this.permit = message__.ReadIReference();
                    break;
                case 2:
                    this.granted = message__.ReadDateTime();
                    break;
                case 3:
                    this.expires = message__.ReadDateTime();
                    break;
                case 4:
                    this.maximumSessionCount = message__.ReadInt32();
                    break;
                case 5:
                    this.target = message__.ReadIReference();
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
            // The base writes with topLevel false, so the -1 terminator is appended once, only for
            // the outermost object.
            base.SaveToMessage(message__, false);
            message__.Append(1, this.permit);
            message__.Append(2, this.granted);
            message__.Append(3, this.expires);
            message__.Append(4, this.maximumSessionCount);
            message__.Append(5, this.target);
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
            // Adds no defaults of its own, so a new grant keeps DateTime.MinValue dates, a count
            // of 0 and null references. The flags are still passed on so that the base applies its
            // own defaults.
            base.InitialiseMembers(initScalars__, initCollections__);
            if (initScalars__)
            {
            }
            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// Dereferences objects referenced directly by this instance.
        /// Invoked prior to deletion  only.
        /// </summary>
        /// <param name="context__">Context as passes in to DeleteChecks()</param>
        public override void DePersist(object context__)
        {
            // Slots 1 and 5 match those the Permit and Target setters pass to Associate, so these
            // links are undone before the base runs.
            DeAssociate(this, this.permit, 1);
            DeAssociate(this, this.target, 5);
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
            // With RootFirst, this grant is visited before the permit and target, and a false
            // result stops the walk. Otherwise they go first and the base visit's result is
            // ignored.
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;
            // Passing the properties resolves each reference before it is handed on with its slot
            // number.
            callTreeData__.TreeCallAssociated.Invoke(this.Permit, this, 1, callTreeData__);
            callTreeData__.TreeCallAssociated.Invoke(this.Target, this, 5, callTreeData__);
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
            // Reads through the properties, so the reference slots come back resolved.
            switch (slot__)
            {
                case 1:
                    return this.Permit;
                case 2:
                    return this.Granted;
                case 3:
                    return this.Expires;
                case 4:
                    return this.MaximumSessionCount;
                case 5:
                    return this.Target;
                default:
                    return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Sets the member value of the member in this persistent with the given slot number.
        /// Records the object as modified if applicable.
        /// </summary>
        /// <param name="slot__">The member slot  number</param>
        /// <param name="value__">The member value</param>
        public override void SetMemberValue(int slot__, object value__)
        {
            // Target accepts any Persistent. Permit is a direct cast, so a value of another type
            // throws InvalidCastException.
            switch (slot__)
            {
                case 1:
                    this.Permit = (Permit)value__;
                    break;
                case 2:
                    this.Granted = Persistent.ValueOf<DateTime>(value__);
                    break;
                case 3:
                    this.Expires = Persistent.ValueOf<DateTime>(value__);
                    break;
                case 4:
                    this.MaximumSessionCount = Persistent.ValueOf<int>(value__);
                    break;
                case 5:
                    this.Target = (Persistent)value__;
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
            // Returns raw fields, so slots 1 and 5 may yield unresolved IReference values.
            switch (slot__)
            {
                case 1:
                    return this.permit;
                case 2:
                    return this.granted;
                case 3:
                    return this.expires;
                case 4:
                    return this.maximumSessionCount;
                case 5:
                    return this.target;
                default:
                    return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Sets the field value of the member in this persistent with the given slot number.
        /// This is intended for debugging purposes only.
        /// </summary>
        /// <param name="slot__">The member slot  number</param>
        /// <param name="value__">The member value</param>
        public override void SetFieldValue(int slot__, object value__)
        {
            // Writes fields directly, bypassing SetModified, OnModified and Associate.
            switch (slot__)
            {
                case 1:
                    this.permit = (IReference)value__;
                    break;
                case 2:
                    this.granted = Persistent.ValueOf<DateTime>(value__);
                    break;
                case 3:
                    this.expires = Persistent.ValueOf<DateTime>(value__);
                    break;
                case 4:
                    this.maximumSessionCount = Persistent.ValueOf<int>(value__);
                    break;
                case 5:
                    this.target = (IReference)value__;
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
        public static IndexedList<PermitGrant> Collection()
        {
            // Builds a list with no parent object, using the static class reference.
            return new IndexedList<PermitGrant>(PermitGrant.ItsObjectClass, (Persistent)null, (FlagSet)1, 0, false, 0, -1);
        }
        
        /// <summary>
        /// Returns a new PersistentList with the content of a member as determined by parent, slot number and getData
        /// </summary>
        public static IndexedList<PermitGrant> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
        {
            // Uses the same trailing arguments as the parameterless overload.
            return new IndexedList<PermitGrant>(PermitGrant.ItsObjectClass, parent, flags, slot, getData, 0, -1);
        }

        /// <summary>
        /// The principal holding this grant
        /// </summary>
        public Principal ParentPrincipal
        {
            // Null when the parent is not a Principal.
            get { return this.Parent as Principal; }
        }

        public Permit Permit
        {
            get
            {
                // An unresolved reference is replaced, under the shared lock, with the object
                // DeReference returns. Once the field holds a Permit, later reads skip the lock.
                if (!(this.permit is Permit) && this.permit != null)
                {
                    lock (locker)
                    {
                        this.permit = this.permit.DeReference(null);
                    }
                }
                return (Permit)this.permit;
            }
            // Associate receives slot 1, the slot DePersist and CallTree also use for the permit.
            set { Associate(value, ref this.permit, 1); }
        }

        public DateTime Granted
        {
            get { return this.granted; }
            set
            {
                // SetModified runs before the change and OnModified after it, the same bracket
                // used by every scalar setter here.
                SetModified();
                this.granted = value;
                OnModified();
            }
        }

        public DateTime Expires
        {
            get { return this.expires; }
            set
            {
                SetModified();
                this.expires = value;
                OnModified();
            }
        }

        public int MaximumSessionCount
        {
            get { return this.maximumSessionCount; }
            set
            {
                SetModified();
                this.maximumSessionCount = value;
                OnModified();
            }
        }

        public Persistent Target
        {
            get
            {
                // Any value that is already a Persistent counts as resolved, since Target is not
                // restricted to one class.
                if (!(this.target is Persistent) && this.target != null)
                {
                    lock (locker)
                    {
                        this.target = this.target.DeReference(null);
                    }
                }
                return (Persistent)this.target;
            }
            // Associate receives slot 5, matching DePersist and CallTree.
            set { Associate(value, ref this.target, 5); }
        }

        public override object GetKey(int keyNum__)
        {
            // Defines no locator keys of its own, so every key number goes to the base.
            return base.GetKey(keyNum__);
        }

        public override string NominativeText
        {
            // Adds no text of its own to the base annotation.
            get { return Utl.Join(AnnotationSeparator, new string[] { base.NominativeText }); }
        }

        public override string DiscriminativeText
        {
            get { return Utl.Join(AnnotationSeparator, new string[] { base.DiscriminativeText }); }
        }

        /// <summary>
        /// Null until SetObjectClass assigns it.
        /// </summary>
        private static ObjectClass objClass = null;

        #endregion

    }
}
