/*
 * Links one environment to one package through two reference fields, each holding either an
 * unresolved reference or the loaded object it points to. Slot 1 always means the environment and
 * slot 2 the package, and every path uses that numbering: message reading and writing, member and
 * field access, association, depersistence and tree walks. Each override handles its own two slots
 * and hands everything else to the base class, so inherited members are processed too.
 * SetObjectClass must run before Class, ItsObjectClass or Collection() return anything but null.
 */
using System;
using System.Data;
using Ixdevex.Util;
namespace Ixdevex
{
	[System.Diagnostics.DebuggerDisplay ("PackageGrant {NominativeText}")]
	public class PackageGrant: Persistent
	{
		/// <summary>
		/// Holds an unresolved reference until the Environment getter replaces it with the loaded
		/// Environment object; the getter uses "is Environment" to tell which of the two it holds.
		/// </summary>
		private IReference		environment;
		/// <summary>
		/// Same scheme as the environment field, resolved by the Package getter and numbered slot 2
		/// everywhere.
		/// </summary>
		private IReference		package;
		/// <summary>
		/// Sets the ObjectClass instance for this class. Starts off with the value "null, ": that is, an object class
		/// without a name. This is filled in when the enclosing Database is loaded
		/// </summary>
		public static void			SetObjectClass(ObjectClass oc)
		{
			// Shared by all instances and by Collection(); until this runs, SaveToDatabase passes
			// a null class to SaveObject.
			objClass = oc;
		}
		/// <summary>
		/// Returns the ObjectClass instance for this persistent object's class
		/// </summary>
		public override ObjectClass		Class
		{
			[System.Diagnostics.DebuggerStepThrough] get {return objClass;}
		}
		/// <summary>
		/// Returns the ObjectClass instance for this persistent object's class
		/// </summary>
		public static ObjectClass		ItsObjectClass
		{
			[System.Diagnostics.DebuggerStepThrough] get {return objClass;}
		}
		/// <summary>
		/// Constructor: creates and new object
		/// </summary>
		public	PackageGrant()
			:this (true, true)
		{
		}
		/// <summary>
		/// Constructor: creates a new persistent object setting a selection of its members' initial values.
		/// This is normally only used to create temporary objects. The object should not be inserted in the database
		/// so that serial identifiers are not allocated
		/// </summary>
		/// <param name="initScalars">Iff true initscalar members are given their default initial values</param>
		/// <param name="initCollections">Iff true collections members are initialised empty</param>
		public	PackageGrant(bool initScalars, bool initCollections) : base(false, false)
		{
			// InitialiseMembers calls base.InitialiseMembers first, so the caller's two flags
			// reach every level of the class hierarchy.
			InitialiseMembers(initScalars, initCollections);
		}
		/// <summary>
		/// Constructor invoked by the collection creation code: do not use or override
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough] protected PackageGrant(Reference thisObj, IReference parentObj)
			:base(thisObj, parentObj)
		{
		}
		public override FlagSet ClassFlags
		{
			// A new FlagSet is built on every read, so changing the returned value affects nothing
			// stored.
			[System.Diagnostics.DebuggerStepThrough] get {return new FlagSet (0x40200000);}
		}
		public static PackageGrant CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
		{
			// The protected constructor skips InitialiseMembers, so the fields get their values
			// only from the reader.
			PackageGrant obj = new PackageGrant(thisObj, parentObj);
			obj.FillFromDatabase(db, dr);
			return obj;
		}
		public override void FillFromDatabase(Database db__, IDataReader dr__)
		{
			base.FillFromDatabase(db__, dr__);
			// The base reads its own columns first; the stored value is a reference that the
			// Environment getter resolves on first use.
			environment = (IReference)db__.ReadIReference(dr__, "PackageGrant_environment");
			package = (IReference)db__.ReadIReference(dr__, "PackageGrant_package");
		}
		public override bool SaveToDatabase(Database db__, Reference id__, object context__)
		{
			// SaveObject sets restart; when it is true the parameters are set again and the save
			// is retried, so the loop ends only on a failure or a save with no restart.
			bool		restart;
			do
			{
				db__.SetParameter("id", id__);
				db__.SetParameter("parent", ParentReference);
				// With no PreviousVersion the old version is taken as one below the current one,
				// e.g. VersionNumber 7 gives 6; otherwise the previous object's own number is
				// used.
				db__.SetParameter("oldVersion", ((PreviousVersion == null) ? VersionNumber - 1 :    PreviousVersion.VersionNumber));
				db__.SetParameter("newVersion", VersionNumber);
				// The raw fields are saved rather than the properties, so saving never forces a
				// linked object to load.
				db__.SetParameter("Environment", environment);
				db__.SetParameter("Package", package);
				if (!db__.SaveObject(context__, objClass, out restart))
					return false;
			} while (restart);
			return true;
		}
		/// <summary>
		/// Factory method: creates a new object instance and populates it from a Message
		/// </summary>
		/// <param name="message">The message to read values from</param>
		/// <param name="thisObj">The reference to this object that the collection will have allocated to it</param>
		/// <param name="parentObj">This object's parent object; may be null if this is a free-standing object</param>
		/// <returns>The created object once populated with values from the message</returns>
		public static PackageGrant CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
		{
			PackageGrant obj = new PackageGrant(thisObj, parentObj);
			obj.FillFromMessage(message);
			return obj;
		}
		/// <summary>
		/// Populates a member with a value from a ,message; over-ride if you have additional members in this class
		/// </summary>
		/// <param name="slot__">The number of the member to be populated</param>
		/// <param name="length__">The number of entries in the member. Relevant only for non-scalar members</param>
		/// <param name="message__">The message to read the values from</param>
		protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
		{
			switch (slot__)
			{
				// These slot numbers must match the ones SaveToMessage writes, or values land in
				// the wrong member.
				case 1: environment = (IReference)message__.ReadIReference(); break;
				case 2: package = (IReference)message__.ReadIReference(); break;
				default:
					base.SetMemberFromMessage(slot__, length__, message__);
					break;
			}
		}
		protected override void SaveToMessage(Message message__,  bool topLevel__)
		{
			// The base is always told false, so only the outermost call appends the -1 end marker,
			// after this class's members.
			base.SaveToMessage(message__, false);
			message__.Append(1, environment);
			message__.Append(2, package);
			if (topLevel__)
				message__.Append(-1);
		}
		/// <summary>
		/// This method is invoked automatically from every constructor to initialise this object's properties to their default values.
		/// Do not invoke or over-ride: if you need to perform initialisation of an instance of a persistent class, over-ride the "instance constructor"
		/// method instead.
		/// All it does here is invoke the parent class's InitialiseMembers() method, so that the entire tree of initialisations gets invoked. This method also does
		/// any initiaisation of the object's members, but kept pretty separate from the constructors because it is also used to reset an object to initial values
		/// </summary>
		public override void InitialiseMembers(bool initScalars__, bool initCollections__)
		{
			base.InitialiseMembers(initScalars__, initCollections__);
			// Neither branch sets anything here, so both reference fields keep whatever they
			// already hold, null on a new object.
			if (initScalars__)
			{
			}
			if (initCollections__)
			{
			}
		}
		/// <summary>
		/// Removes this object's associations with the objects referenced by its members, then passes on to the parent class
		/// </summary>
		public override void DePersist(object context__)
		{
			// Uses the same slot numbers the setters pass to Associate, and releases both links
			// before the base depersists the object.
			Persistent.DeAssociate(this, environment, 1);
			Persistent.DeAssociate(this, package, 2);
			base.DePersist(context__);
		}
		/// <summary>
		/// Invokes a delegate on each of the persistent objects reachable from this one via this one's members. Used for writing out containment
		/// trees for backup and similar purposes. "Reachable" here means affected by (de)persistence-by-reachability
		/// </summary>
		public override bool CallTree(CallTreeData callTreeData__, int slot__)
		{
			// RootFirst chooses the order: when true the base is visited before the two links and
			// a false from it stops the walk; when false the links come first and the base result
			// is ignored.
			if (callTreeData__.RootFirst)
			{
				if (!base.CallTree(callTreeData__, slot__))
					return false;
			}
			// Goes through the properties, so walking the tree loads both linked objects.
			callTreeData__.TreeCallAssociated(Environment, this, 1, callTreeData__);
			callTreeData__.TreeCallAssociated(Package,     this, 2, callTreeData__);
			if (!callTreeData__.RootFirst)
				base.CallTree(callTreeData__, slot__);
			return true;
		}
		public override object GetMemberValue(int slot__)
		{
			switch (slot__)
			{
				// Returns resolved objects through the properties and may load them, while
				// GetFieldValue returns the raw field, which may still be an unresolved reference.
				case 1: return this.Environment;                                      
				case 2: return this.Package;                                          
				default: return base.GetMemberValue(slot__);
			}
		}
		public override void SetMemberValue(int slot__, object value__)
		{
			switch (slot__)
			{
				// A value of the wrong type throws InvalidCastException, a null passes, and the
				// assignment goes through Associate like the property setter.
				case 1: this.Environment = (Environment)value__; break;               
				case 2: this.Package = (Package)value__; break;                       
				default: base.SetMemberValue(slot__, value__); break;
			}
		}
		public override object GetFieldValue(int slot__)
		{
			switch (slot__)
			{
				case 1: return environment;
				case 2: return package;
				default: return base.GetFieldValue(slot__);
			}
		}
		public override void SetFieldValue(int slot__, object value__)
		{
			switch (slot__)
			{
				// Writes the raw field and bypasses Associate, so no association is recorded or
				// released.
				case 1: environment = (IReference)value__; break;
				case 2: package = (IReference)value__; break;
				default: base.SetFieldValue(slot__, value__); break;
			}
		}
		/** Create a collection in memory from the class's ObjectClass description */
		public static IndexedList<PackageGrant> Collection()
		{
			// Builds a free-standing collection: no parent, slot 0 and no data fetched.
			return new IndexedList<PackageGrant>(ItsObjectClass, null, new FlagSet(0x00000001), 0, false, 0, -1);
		}
		/** Create a collection in memory from the class's ObjectClass description for the given parent, flags and slot */
		public static IndexedList<PackageGrant> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
		{
			return new IndexedList<PackageGrant>(ItsObjectClass, parent, flags, slot, getData, 0, -1);
		}
		public Environment Environment
		{
			get
			{
				// Resolution runs only when the field is non-null and not yet an Environment;
				// after that the field holds the object, so later reads skip the lock.
				if (!(environment is Environment) && environment != null)
				{
					bool	obtained = false;
					try
					{
						// The overload with the obtained flag lets the finally block release
						// locker only if it was actually taken.
						System.Threading.Monitor.Enter(locker, ref obtained);
						environment = environment.DeReference(null);
					}
					finally
					{
						if (obtained)
							System.Threading.Monitor.Exit(locker);
					}
				}
				// returning x is ok even if <stuff> is invoked between putting x through DeReference and the return x:
				// x will be locked in memory until the function returns and so cannot be destroyed until we have returned
				// from this function
				return (Environment)environment;
			}
			[System.Diagnostics.DebuggerStepThrough] set
			{
				// Passes the field by reference with slot 1, the same number DePersist and
				// CallTree use.
				Associate(value, ref environment, 1);
			}
		}
		public Package Package
		{
			get
			{
				// Same resolve-once pattern as the Environment getter, replacing the field with
				// the loaded Package.
				if (!(package is Package) && package != null)
				{
					bool	obtained = false;
					try
					{
						System.Threading.Monitor.Enter(locker, ref obtained);
						package = package.DeReference(null);
					}
					finally
					{
						if (obtained)
							System.Threading.Monitor.Exit(locker);
					}
				}
				// returning x is ok even if <stuff> is invoked between putting x through DeReference and the return x:
				// x will be locked in memory until the function returns and so cannot be destroyed until we have returned
				// from this function
				return (Package)package;
			}
			[System.Diagnostics.DebuggerStepThrough] set
			{
				// Passes the field by reference with slot 2, the same number DePersist and
				// CallTree use.
				Associate(value, ref package, 2);
			}
		}
		[System.Diagnostics.DebuggerStepThrough] public override object GetKey(int keyNum__)
		{
			// This class defines no keys of its own, so every key number is answered by the base.
			return base.GetKey(keyNum__);
		}
		public override string NominativeText
		{
			// Only the base text is joined, so neither link contributes to the name.
			[System.Diagnostics.DebuggerStepThrough] get {return Utl.Join(AnnotationSeparator, base.NominativeText);}
		}
		public override string DiscriminativeText
		{
			[System.Diagnostics.DebuggerStepThrough] get {return Utl.Join(AnnotationSeparator, base.DiscriminativeText);}
		}
        public override string ToString()
        {
			return ((Environment == null) ? "<none>" : Environment.NominativeText) + " / " + ((Package == null) ? "<none>" : Package.NominativeText);
        }
		/// <summary>
		/// Static and null until SetObjectClass runs.
		/// </summary>
		private static ObjectClass		objClass = null;
    }
}
