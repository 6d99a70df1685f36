#region using statements  // (don't remove this line)
//  Use this region to add using statements
using System;
using System.Collections.Generic;


using Ixdevex;
#endregion

namespace Ixdevex {
	#region prolog // (don't remove this line)
	//  Use this region for comments and notations
	//  that should appear at the head of the file
	#endregion

	#region class RenumberConfig
	#endregion

	#region EntryPoint

	[System.Diagnostics.DebuggerDisplay("EntryPoint {NominativeText}")]
	public class EntryPoint : Persistent, IMetaReferable {
		/// <summary>
		/// Key numbers that GetKey maps to Name and FriendlyName; others fall through to the base
		/// class.
		/// </summary>
		public const int NameKey = 0;
		public const int FriendlyNameKey = 1;
		#region Static Fields

	    /// <summary>
	    /// Shared by every instance and set only through SetObjectClass. Class, ItsObjectClass,
	    /// Collection and SaveToDatabase all read it, so they see null until it is set.
	    /// </summary>
	    private static ObjectClass objClass = null;

		#endregion

	    public static void SetObjectClass(ObjectClass oc) { objClass = oc; }
		public override ObjectClass Class {
			get { return objClass; }
		}
		public static ObjectClass ItsObjectClass { 
			get { return objClass; }
		}

		#region field declarations
		// Scalar data
		private string name;
		private string friendlyName;

		// (Association) References
		private IReference entryObject;
		private IReference objectClass;
		#endregion

		#region constructions and disposal
		public EntryPoint()
			: this(true, true)
		{ }

		/// <summary>
		/// The base is told not to initialise, then InitialiseMembers runs with the caller's flags,
		/// so both levels are initialised once.
		/// </summary>
		public EntryPoint(bool initScalars, bool initCollections)
			: base(false, false) // (don't initialise result data)
		{
			InitialiseMembers(initScalars, initCollections);
		}

		/// <summary>
		/// Leaves members uninitialised because CreateFromDatabase and CreateFromMessage fill them
		/// straight afterwards.
		/// </summary>
		protected EntryPoint(Reference thisObj, IReference parentObj) 
			: base(thisObj, parentObj)
		{
		    
		}

		#endregion

		#region Static Methods

	    public override FlagSet ClassFlags {
			get { return new FlagSet(1075052544); }
		}

		public static EntryPoint CreateFromDatabase(
			Database db,
			System.Data.IDataReader dr,
			Reference thisObj,
			Persistent parentObj
			)
		{
			EntryPoint result = new EntryPoint(thisObj, (IReference) parentObj);
			result.FillFromDatabase(db, dr);
			return result;
		}

		public override void FillFromDatabase(Database db__, System.Data.IDataReader dr__) {
			base.FillFromDatabase(db__, dr__);
			name = db__.ReadString(dr__, "EntryPoint_name");
			friendlyName = db__.ReadString(dr__, "EntryPoint_friendlyName");
			objectClass = db__.ReadIReference(dr__, "EntryPoint_objectClass");
			entryObject = db__.ReadIReference(dr__, "EntryPoint_entryObject");
		}

		/// <summary>
		/// SaveObject may ask for a retry, and the parameters are set again on each pass. A false
		/// result stops at once. With no PreviousVersion and VersionNumber 5, oldVersion is sent as
		/// 4.
		/// </summary>
		public override bool SaveToDatabase(Database db__, Reference id__, object context__) {
			bool retry__;
			do {
				db__.SetParameter("id", (IReference) id__);
				db__.SetParameter("parent", (IReference) ParentReference);
				db__.SetParameter("oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
				db__.SetParameter("newVersion", VersionNumber);
				db__.SetParameter("Name", name);
				db__.SetParameter("FriendlyName", friendlyName);
				db__.SetParameter("ObjectClass", objectClass);
				db__.SetParameter("EntryObject", entryObject);
				if (!db__.SaveObject(context__, objClass, out retry__)) return false;
			} while (retry__);
			return true;
		}


		public static EntryPoint CreateFromMessage(Message message, Reference thisObj, IReference parentObj) {
			EntryPoint result = new EntryPoint(thisObj, parentObj);
			result.FillFromMessage(message);
			return result;
		}

		/// <summary>
		/// Slots 1 to 4 are the same numbers used by SaveToMessage, the Get/Set value methods and
		/// the InitialiseMembers comments; unknown slots are passed to the base class.
		/// </summary>
		protected override void SetMemberFromMessage(int slot__, int length__, Message message__) {
			switch (slot__) {
				case 1: name = message__.ReadString(); break;
				case 2: friendlyName = message__.ReadString(); break;
				case 3: objectClass = message__.ReadIReference(); break;
				case 4: entryObject = message__.ReadIReference(); break;
				default: base.SetMemberFromMessage(slot__, length__, message__); break;
			}
		}

		protected override void SaveToMessage(Message message__, bool topLevel__) {
			// The base is called with false so that only this top-level call appends the -1
			// terminator, after this class's slots.
			base.SaveToMessage(message__, false);
			message__.Append(1, name);
			message__.Append(2, friendlyName);
			message__.Append(3, objectClass);
			message__.Append(4, entryObject);
			if (topLevel__) message__.Append(-1);
		}

		#endregion

		#region public virtual methods

		/// <summary>
		/// Only the two strings are reset to empty; both reference fields stay null.
		/// </summary>
		public override void InitialiseMembers(bool initScalars__, bool initCollections__) {
			base.InitialiseMembers(initScalars__, initCollections__);

			// EntryPoint_name EntryPoint_friendlyName  normal
			// EntryPoint_objectClass                   association, unordered (collection suppressed)
			// EntryPoint_entryObject                   association, unordered (collection suppressed)

			if (initScalars__) {
				// EntryPoint_name EntryPoint_friendlyName 
				name = string.Empty;
				friendlyName = string.Empty;
			}

			if (initCollections__) {
			} // if (initCollections__)
		}

		/// <summary>
		/// The class is only disassociated, but the entry object is owned (adopted at slot 4), so
		/// it is depersisted too. Reading EntryObject here may first resolve it.
		/// </summary>
		public override void DePersist(object context__) {
			Persistent.DeAssociate(this, objectClass, 3);
			if (EntryObject != null) EntryObject.DePersist(context__);
			base.DePersist(context__);
		}

		/// <summary>
		/// RootFirst decides whether the base runs before or after the members. Only in root-first
		/// order can a false from the base stop the walk; afterwards its result is ignored.
		/// </summary>
		public override bool CallTree(CallTreeData callTreeData__, int slot__) {
			if (callTreeData__.RootFirst)
				if (!base.CallTree(callTreeData__, slot__))
						return false;

			callTreeData__.TreeCallAssociated(this.ObjectClass, this, 3, callTreeData__);
			if (EntryObject != null) EntryObject.CallTree(callTreeData__, 4);

			if (! callTreeData__.RootFirst) base.CallTree(callTreeData__, slot__);

			return true;
		}


        //
        // Access classes or objects via slot number.
        //
        // This is useful for implementing other processes,
        // such as comparing two objects with same class, copying
        // an object, finding objects on a value search, etc.
        //

		public override 
		object GetMemberValue(int slot__) {
			// Goes through the properties, so references are resolved; GetFieldValue below returns
			// the raw fields, which may still be unresolved references.
			switch (slot__) {
				case 1: return Name;
				case 2: return FriendlyName;
				case 3: return this.ObjectClass;
				case 4: return EntryObject;
				default: return base.GetMemberValue(slot__);
			}
		}

		public override 
		void SetMemberValue(int slot__, object value__) {
			switch (slot__) {
				case 1: Name = Persistent.ValueOf<string>(value__); break;
				case 2: FriendlyName = Persistent.ValueOf<string>(value__); break;
				// Direct casts: a value of the wrong type throws InvalidCastException.
				case 3: ObjectClass = (ObjectClass) value__; break;
				case 4: EntryObject = (Persistent) value__; break;
				default: base.SetMemberValue(slot__, value__); break;
			}
		}

		public override 
		object GetFieldValue(int slot__) {
			switch (slot__) {
				case 1: return name;
				case 2: return friendlyName;
				case 3: return objectClass;
				case 4: return entryObject;
				default: return base.GetFieldValue(slot__);
			}
		}

		public override 
		void SetFieldValue(int slot__, object value__) {
			switch (slot__) {
				case 1: name = Persistent.ValueOf<string>(value__); break;
				case 2: friendlyName = Persistent.ValueOf<string>(value__); break;
				case 3: objectClass = (IReference) value__; break;
				case 4: entryObject = (IReference) value__; break;
				default: base.SetFieldValue(slot__, value__); break;
			}
		}
		// positions /areas/entryPoints
		public static IndexedList<EntryPoint> Collection() {
			// Builds the list of all entry points with no parent and slot 0, in contrast to the
			// overload below, which takes parent, flags, slot and getData from the caller.
			return	new IndexedList<EntryPoint>(
					ItsObjectClass,
					null, // no parent
					(FlagSet) 1,
					0, // EntryPoint in Environment collection has no slot
					false,
					2, // s t r i n g 
					0); // (also include disabled objects)
		}

		public static IndexedList<EntryPoint> Collection(
			Persistent parent,
			FlagSet flags,
			int slot, 
			bool getData
			)
		{
			return	new IndexedList<EntryPoint>(
					ItsObjectClass,
					parent,
					flags,
					slot, // EntryPoint_EntryPoints
					getData,
					2, // s t r i n g 
					0); // (also include disabled objects)
		}

		public Environment ParentEnvironment {
			get { return Parent as Environment;}
		}

		public string Name {
			get { return name; }
			// SetModified runs before the change and OnModified after it, the same order
			// FriendlyName uses.
			set { SetModified(); name = value; OnModified(); }
		}

		public string FriendlyName {
			set    { SetModified(); friendlyName = value; OnModified();}
			get { return friendlyName; }
		}
		#endregion

		#region collections
		#endregion

		#region associations and ownerships
		public ObjectClass ObjectClass {
		    // Association, not ownership: DePersist only detaches it, whereas EntryObject's setter
		    // adopts its value.
		    set { Associate(value, ref objectClass, 3); }
		    get {
				// The reference is resolved under locker at most once; the owned entry object is
				// resolved with this as its parent, the class with null.
				if (!(objectClass is ObjectClass) && objectClass!=null) {
					lock (locker) {
						objectClass = objectClass.DeReference(null);
					}
				}
				return (ObjectClass) objectClass;
			}
		}

		public Persistent EntryObject {
		    set { Adopt(value, ref entryObject, 4) ; }
		    get {
				if (!(entryObject is Persistent) && entryObject!=null) {
					lock (locker) {
						entryObject = entryObject.DeReference(this);
					}
				}
				return (Persistent) entryObject;
			}
		}

		#endregion

		public override string NominativeText {
			get {
				return Utl.Join(AnnotationSeparator,
					base.NominativeText,
					FriendlyName
				);
			}
		}

		public override string DiscriminativeText {
			get {
				return Utl.Join(AnnotationSeparator,
					base.DiscriminativeText,
					Name,
					FriendlyName
				);
			}
		}
		internal bool IsVolatile {
			get {
                // Requires ObjectClass to resolve to an object, since its flag set is read
                // directly.
                return ObjectClass.ClassFlagSet.AllSet((FlagSet) FlagSet.Volatile);
			}
		}

		// construct new entry from class
		internal EntryPoint(ObjectClass oc) : this() {
			// Fields are set directly, bypassing SetModified and Associate, and no entry object is
			// created yet.
			objectClass = oc;
			name = oc.FullyQualifiedName;
			friendlyName = oc.FriendlyName;
			entryObject = null; // not yet
		}


        /// <summary>
        /// If the entry object is missing or unresolved and the class has no TargetType, the model
        /// is loaded first. A missing object is then created, with non-public constructors allowed.
        /// A volatile one is kept only in the field; otherwise it is stored in the parent
        /// environment's database and then adopted. If TargetType stays null, the result is null.
        /// </summary>
        internal Persistent GetEntryObject() {
            bool noEntryObject = !HasEntryObject;
		    if ((noEntryObject || entryObject is Reference) && ObjectClass.TargetType == null) {
                ObjectClass.ParentPackage.Model.Load();
            }
            if (noEntryObject) {
                Type targetType = ObjectClass.TargetType;
                if (targetType != null) {
                	Persistent obj = (Persistent) Activator.CreateInstance(targetType, true);
                	if (obj != null) {
                		if (IsVolatile) entryObject = obj;
                		else {
                			obj.StoreInDatabase(this.ParentEnvironment.HoldingDatabase);
                			this.EntryObject = obj;
                		}
                	}
                }
            }
			return this.EntryObject;
		}     

		/// <summary>
		/// A Reference counts only when it is not Reference.Empty; a null field falls to the
		/// Persistent branch and gives false.
		/// </summary>
		internal bool HasEntryObject {
			get {
				return (entryObject is Reference) ? 
					(Reference) entryObject != Reference.Empty 
					: (Persistent) entryObject != null;
			}
		}

		internal void RemoveEntryObject() {
			// Cleared without SetModified, so the change is not marked as a modification.
			entryObject = null;
		}

		/// <summary>
		/// Returns null on success or the message of an InvalidOperationException; other exceptions
		/// propagate.
		/// </summary>
		internal string LoadModel() {
			try {
				ObjectClass.ParentPackage.Model.Load();
				return null;
			} catch (InvalidOperationException ex) {
				return ex.Message;
			}
		}

		public override object GetKey(int keyNum__) {
			switch (keyNum__) {
				case NameKey: return Name;
				case FriendlyNameKey: return FriendlyName;
				default: return base.GetKey(keyNum__);
			}
		}

	    /// <summary>
	    /// The parent's names come first and this one is added last, prefixed with "R". The parent
	    /// must implement IMetaReferable.
	    /// </summary>
	    public void BuildNames(List<string> names) {
		  ((IMetaReferable) Parent).BuildNames(names);
		  names.Add("R"+name);
		}

		/// <summary>
		/// Always goes through GetEntryObject, so it may create and store the singleton.
		/// nameSection is used only in the exception, which is also thrown when there is no entry
		/// object.
		/// </summary>
		public IMetaReferable DeReferenceSection(string nameSection) {
		  IMetaReferable subObject = GetEntryObject() as IMetaReferable;
            if (subObject == null)
                throw new IxdevexDeReferenceException(null, "singleton (not IMetaReferable)", nameSection);
          return subObject;
		}
	}

	#endregion

}
