using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Transactions;
using Ixdevex.Util;
using System.Xml.Serialization;

namespace Ixdevex
{
	/// <summary>
	/// Represents a DomainObject in the Ixdevex framework.
	/// </summary>
	/// <example>When defining an application Domain the types must usually be derived from this class,
	/// rather than using it directly.</example>
    /// <threadsafety>Applications should use GetExclusiveLock to acquire an exclusive lock on an object before making multiple changes to it.
	/// This will prevent ixdevex generating <see cref="https://docs.microsoft.com/en-au/sql/relational-databases/errors-events/mssqlserver-1205-database-engine-error?view=sql-server-ver15">deadlock errors</see>.
	/// </threadsafety>
	public class Persistent : IReference, ICloneable, IClassified, IEquatable<Persistent>
    {
        // The ProvisionalPool (and therefore backing store) registers only objects with
        // Object Numbers between 0 and 9999999 (inclusive) so viewer objects are
        // registered only with ProvisionalObjectNumbers >= ViewerProvisionalStartNumber
        internal const int ViewerProvisionalStartNumber = 10000000;

        // Variables declared as 'locker' are carefully chosen to keep lock contention to a minimum.
		protected object locker = new object();

        private IReference thisObject; // private object reference while IReference or subclass

		private IReference parent; // private parent reference while object attached to parent, provisional object private thisObject as null

        private int versionNumber; // Version number for optimistic locking: zero if object is "never persisted"

        private FlagSet flags; //attached and persisted flags etc.

        private Persistent previousVersion; // Used for transaction undo: only set if object has SaveOldVersionOnEdit flag

        private EventStorage eventStorage; // Dynamically instantiated when required, and normally never

        private Database storeInHere; // May have been explicitly requested by StoreInDatabase

        private Dictionary<int, Reference> baseClassRows; // The object's rows in its base classes' tables, by the table's class number

        // This field holds integers, beginning at ProvisionalViewerObjectStartNumber,
        // to be used as Reference Object Numbers for Viewer Provisional Objects.
		// Manipulate it only using the Interlocked static methods
		private static int viewerProvisionalObjectNumber = ViewerProvisionalStartNumber;

        // Object Class inshtances are set by the builder-generated code.
		// Note: This could be class instance
		// variable, that is, each in its corresponding subclass.
		// However, in addition to being more awkward, looking it up for every
		// suclass instantiation would take considerably more time.
		private static ObjectClass objClass = null;

		static Persistent()
		{
			AssemblyCache.Add(Assembly.GetExecutingAssembly(), ModuleType.Model);
		}


        private Persistent()
        {
        }

		/// <summary>
		/// Instantiates a non-persisted object.
		/// Private constructor is used by builder-generated derived classes
		/// other than root class(es).
		/// </summary>
		protected Persistent(Reference thisObj, IReference parentObj)
		{
            this.thisObject = thisObj;
			if (parentObj != null)
				this.parent = parentObj;
        }

        /// <summary>
        /// Instantiates a non-persisted Class[...] object.
        /// </summary>
        protected Persistent(bool initScalars, bool initCollections)
        {
			SetProvisional(true);
        }
        #region IEquatable members
        public bool Equals(Persistent other)
        {
            return this == other;
        }
        #endregion

		public virtual void InitialiseMembers(bool initScalars, bool initCollections)
		{}

		/// <summary>
		/// Provide direct access to this object
		/// </summary>
		public Persistent ThisObj
		{
			get { return this; }
		}

		/// <summary>
		/// Gets the object class of this object instance.
		/// </summary>
		public virtual ObjectClass Class
		{
			get { return objClass; }
		}

		/// <summary>
		/// Sets the ObjectClass of a Persistent.
		/// </summary>
		/// <param name="oc">An ObjectClass instance built by the builder.</param>
		public static void SetObjectClass(ObjectClass oc)
		{ objClass = oc; }

		/// <summary>
		/// Gets the ObjectClass of a Persistent.
		/// </summary>
		/// <returns>ObjetClass object for Persistent type</returns>
		public static ObjectClass ItsObjectClass
		{ get { return objClass; } }

		/// <summary>
		/// Gets/sets the class flags of this object.
		/// These are defined via the builder, which generates
		/// an overriding ClassFlags getter.
		/// </summary>
		public virtual FlagSet ClassFlags
		{ get { return 0; } }

		public static bool IsEmptyOrNull(Persistent obj)
		{
			return obj == null || ReferenceEquals(obj, obj.Class.EmptyObject);
		}


		public bool IsEmpty
		{
			get { return ReferenceEquals(this, Class.EmptyObject); }
		}

		/// <summary>
		/// Called indirectly by builder code
		/// to instantiate an object by reading database data.  
		/// This activator instantiates an abstract class 
		/// concrete instances of which have not yet 
		/// (in the serial design down to the .NET abstract baseclass
		/// level, but undoubtedly in the enhanced scalar
		/// member storage) been loaded: therefore an 
		/// InvalidOperationException is thrown by this activator. 
		/// </summary>
		/// <param name="dr">database reader on currennt read cursor</param>
		/// <param name="thisObj">object reference of this object</param>
		/// <param name="parentObj">object reference of parent object</param>
		/// <exception cref="InvalidOperationException">always thrown</exception>
		public static Persistent CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
		{
			throw new InvalidOperationException("Cannot create a Persistent from database");
		}

		/// <summary>
		/// Fills data this object from database reader
		/// </summary>
		/// <param name="dr">DataReader positioned to read AND Consume correct row of data for this object.</param>
		public virtual void FillFromDatabase(Database db, IDataReader dr)
		{
			Reference parentRef = db.ReadIReference(dr, "parent");
			if (parent == null)
				parent = parentRef;
			else if (parent.ToReference() != parentRef)
				throw new IxdevexDatabaseException("Retrieved object does not belong to parent");
			versionNumber = db.ReadInt32(dr, "versionNumber");
			flags.Clear(FlagSet.Invalid);
			flags.Set(FlagSet.Attached);
		}


		public virtual bool SaveToDatabase(Database db, Reference reference, object context)
		{
			// Should not get here.  Overridden in subclasses if necessary
			throw new InvalidOperationException("Should not be called");
		}

		/// <summary>
		/// Called indirectly ONLY by builder code
		/// to instantiate an object from message data.  
		/// This activator instantiates a concrete (non-abstract)
		/// class, but if reached would indicate an error, so
		/// throws an exception.
		/// </summary>
		/// <param name="message">Message containing data to read to populate this object</param>
		/// <param name="thisObj">The object's reference, supplied by builder-generated instantiator</param>
		/// <param name="parentObj"></param>
		/// <returns></returns>
		public static Persistent CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
		{
			throw new InvalidOperationException("Cannot create a Persistent from message");
		}

        /// <summary>
        /// Fills this object from message data, called indirectly from builder-generated
        /// code.  Uses the sparse/slotted format. ie Bytes 
        /// of data are identified by a 4-byte slot number and a 4-byte size. Any member values
        /// found by reading the data update the correponding member field.
        /// </summary>
		/// <param name="message">Message object, from which to read data</param>
        public void FillFromMessage(Message message)
        {
            versionNumber = message.ReadInt32();
            if (IsPersisted)
				// If this is a new object (versionNumber=0) don't
				// trust what's in the flags because otherwise there could
				// be a conflict with using the ProvisionalPool.
				flags.Set(FlagSet.Attached);

            while (true)
            {
                int slot = message.ReadInt32();
                if (slot < 0) // Terminator
                    break;
                int length = message.ReadInt32();
                SetMemberFromMessage(slot, length, message);
            }
        }


		protected virtual void SetMemberFromMessage(int slot, int length, Message message)
		{
			 message.SkipBytes(length);
		}

		/// <summary>
		/// Save data from this object to a message to be sent (Mediated over the network)
		/// </summary>
		/// <param name="message">Message object to fill with data for this object.</param>
		public void SaveToMessage(Message message)
		{
			SaveToMessage(message, true);
		}
		protected virtual void SaveToMessage(Message message, bool topLevel)
		{
			thisObject.SaveToMessage(message);
			if (parent == null)
                Reference.Empty.SaveToMessage(message);
            else
				parent.ToReference().SaveToMessage(message);
			message.Append(versionNumber);
		}

		/// <summary>
		/// Gets the Persistent parent this object.
		/// <para>
		/// Note that this member actually returns the parent Persistent, not 
		/// parent in the sense of inheritance: for that refer to 
		/// Persistent.Class.BaseObjectClass
		/// </para></summary>
		public Persistent Parent
		{
			get
			{
				// If parent is a Reference, promote it to Persistent and update Parent property
				if (parent is Reference)
					parent = parent.DeReference(null);
				return (Persistent)parent;
			}
			internal set { parent = value; }
		}


		public Reference ParentReference
		{
			get { return (parent == null ? Reference.Empty : parent.ToReference()); }
		}

		/// <summary>
		/// Sets the object's row in the table of one of its base classes (the class of the row's
		/// reference) and returns the row it had there before. Given the empty reference, removes and
		/// returns the row in the most derived base class table that has one: rows are deleted from
		/// the derived class down.
		/// </summary>
		public Reference BaseClassReference(Persistent obj, Reference value)
		{
			lock (obj.locker)
			{
				if (obj.baseClassRows == null)
					obj.baseClassRows = new Dictionary<int, Reference>();
				Reference previous;
				if (value != Reference.Empty)
				{
					obj.baseClassRows.TryGetValue(value.ClassNumber, out previous);
					obj.baseClassRows[value.ClassNumber] = value;
					return previous ?? Reference.Empty;
				}
				for (ObjectClass oc = obj.Class.BaseObjectClass; oc != null && !oc.IsRootClass; oc = oc.BaseObjectClass)
					if (obj.baseClassRows.TryGetValue(oc.Order, out previous))
					{
						obj.baseClassRows.Remove(oc.Order);
						return previous;
					}
				return Reference.Empty;
			}
		}

		/// <summary>
		/// The object's row in the table of the base class, or the empty reference.
		/// </summary>
		protected internal Reference BaseClassRow(ObjectClass baseClass)
		{
			lock (locker)
			{
				Reference row;
				return baseClassRows != null && baseClassRows.TryGetValue(baseClass.Order, out row) ? row : Reference.Empty;
			}
		}


		/// <summary>
		/// Set the reference of this object.  
		/// </summary>
		/// <param name="reference"></param>
		internal void SetReference(Reference reference)
		{
			thisObject = reference;
		}

		/// <summary>
		/// Finds parent Environment Object containing this one.
		/// </summary>
		/// <returns>Environment object containing this object</returns>
		public Environment ContainingEnvironment
		{
			get
			{
				Persistent obj = this;
				while (obj != null && !( obj is Environment) && !( obj is Internet))
					obj = obj.Parent;
				return obj as Environment;
			}
		}

		/// <summary>
		/// Gets the object's version number.
		/// </summary>
		[XmlIgnore()]
		public int VersionNumber
		{
			get { return versionNumber; }
			internal set
			{
				if (ClassFlags.AllClear(FlagSet.CloneOnMutate))
					throw new InvalidOperationException("Manual set of version number not allowed unless object has 'clone on mutate' function");
				versionNumber = value;
			}
		}

        /// <summary>
        /// Get the previous version of this object: requires SaveOldVersionOnEdit flag set in builder else returns null
        /// </summary>
        [XmlIgnore()]
        public Persistent PreviousVersion
        {
            get { return previousVersion; }
            internal set { previousVersion = value; }
        }

		/// <summary>
		/// Set a subset of this object's flag bits.
		/// </summary>
		/// <param name="flagsToSet">FlagSet object, in which the desired flags are set.</param>
		internal void SetFlags(FlagSet flagsToSet)
		{ flags.Set(flagsToSet); }

		/// <summary>
		/// Clear a subset of this object's flag bits.
		/// </summary>
		/// <param name="flagsToSet">FlagSet object, in which the desired flags are set.</param>
		internal void ClearFlags(FlagSet flagsToSet)
		{ flags.Clear(flagsToSet); }

		/// <summary>
		/// Dereference this object: it is already a Persistent, so 'this' is returned.
		/// </summary>
		/// <param name="parentObj">parent object: is ignored in this overloading</param>
		/// <returns>This object</returns>
		public Persistent DeReference(Persistent parentObj)
		{ return this; }

		/// <summary>
		/// Produce a Reference object as a copy of this object's member: this
		/// is a deferred Persistent object capable of generation from the database.
		/// </summary>
		/// <returns>An object reference to this object</returns>
		public Reference ToReference()
		{
			return thisObject.ToReference();
		}

        /// <summary>
        /// Gets the Database object in which this object is 
        /// persisted, or is to be persisted.  
        /// </summary>
		public virtual Database Database
		{
			get
			{
				if (storeInHere != null)
					return storeInHere;
				Database db = thisObject.Database;
				if (db != null)
					return db;
				return parent == null ? null : parent.Database;
			}
		}

		/// <summary>
		/// Gets the object number, per reference, 
		/// of this object.  This could be zero,
		/// if the object is not yet persisted.
		/// </summary>
		public long ObjectNumber
		{ get { return thisObject.ObjectNumber; } }

		public bool IsForeign
		{
			get { return thisObject.IsForeign; }
		}

		public Domain OwningDomain
		{
			get { return thisObject.OwningDomain; }
		}


		#region ICloneable Members

		/// <summary>
		/// Clones this object.
		/// </summary>
		/// <returns>A non-attached copy of this object.</returns>
		/// <remarks>A shallow copy is made. This is the default.
		/// Overrides can perform deeper copies
		/// if deemed necessary.</remarks>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		#endregion

		/// <summary>
		/// Validate object prior to update of database.  This virtual member function
		/// may be overriden for classes which require it: if the object requires a repair
		/// the overloading member can perform the repair as well as return a non-null 
		/// result which will prevent the update happening.
		/// </summary>
		/// <returns>Null if object is valid, otherwise a string containing a message explaining the problem</returns>
		public virtual string Validate()
		{ return null; }

        /// <summary>
        /// Gets an empty IndexedList of Persistents.
        /// </summary>
        public static IndexedList<Persistent> Collection()
        {
            return new IndexedList<Persistent>(ItsObjectClass, null, FlagSet.Associated | (FlagSet)1024, 0, false, 0, -1);
        }

		/// <summary>
		/// Get an IndexedList of Persistents belonging to the given parent.
		/// </summary>
		/// <param name="parent">Parent object owning the list.</param>
		/// <param name="flags">Flags for the list.</param>
		/// <param name="slot">Slot of the list member within the parent.</param>
		/// <param name="getData">Whether to retrieve data.</param>
		public static IndexedList<Persistent> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
		{
			return new IndexedList<Persistent>(ItsObjectClass, parent, flags, slot, getData, 0, -1);
		}

        /// <summary>
        /// Return a collection key given its index
        /// </summary>
        /// <param name="keyNum"></param>
        /// <returns></returns>
        public virtual object GetKey(int keyNum)
        {
            return null;
        }

        /// <summary>
        /// Support for VS debugger visualization of IReferences
        /// </summary>
        public static string DebugDisplay(IReference iReference)
        {
            Reference r = iReference as Reference;
            if (r != null)
                return "Reference: " + r.ToString();
            else return ((Persistent)iReference).NominativeText;
        }

        /// <summary>
        /// Support for VS debugger visualization of IIxdevexList instances
        /// Just show Count for now.
        /// </summary>
        public static string DebugDisplay(IIxdevexList list)
        {
            if (list == null) return "null";
            return "Count = " + list.Count;
        }


		public object Traverse(string navigationPath)
		{
			return TraverseFrom(this, navigationPath);
		}

		public static object TraverseFrom(Persistent start, string navigationPath)
		{
			string[] components = navigationPath.Split(new char[] { '.' });
			object reference = start;
			int fromHere = 0;
			if (components[0] == "The")
			{
                // A singleton name, or 'built-in'
                if (components[1] == "Internet")
					reference = The.Internet;
				else if (components[1] == "Domain")
					reference = The.Domain;
				else if (components[1] == "Environment")
					reference = The.Environment;
				else
                {
                    string packUnivSing = Session.ActiveSession.RunningPackage.Name + "."+ components[1];
                    reference = The.Environment.RootEntryPoints[0, packUnivSing];
                    if (!(reference is EntryPoint))
                        reference = The.Environment.RootEntryPoints[0, components[1]];
                    if (!(reference is EntryPoint))
					    throw new ArgumentException("Path contains non existent singleton name: "
						    + components[1]);
					reference = ((EntryPoint) reference).GetEntryObject();
                }
				fromHere = 2;
			}

			// Find each named member, assumed defined, of source object in turn
			// and return its value.
			for (int i = fromHere; i < components.Length; i++)
			{
				if (reference == null)
				{
					return null;
				}
				string name = components[i];
				PropertyInfo member = null;
				try
				{
					member = reference.GetType().GetProperty(name);
				}
				catch
				{
					throw new ArgumentException("Path contains non existent property name: " + name, "navigationPath");
				}
				if (member == null)
					throw new ArgumentException("Path contains non existent property name: " + name, "navigationPath");
				reference = member.GetValue(reference, null);
			}
			return reference;
		}

		/// <summary>
		/// Calls refresh for this object: assumes exclusive transaction
		/// </summary>
		public void Refresh()
		{
			ObjectRetriever.RefreshObject(this, false);
			SetUnmodified();
		}

		/// <summary>
		/// Refreshes this object if it is persisted in the current database.
		/// </summary>
		public DatabaseResultType RefreshAndLock()
		{
			try
			{
				ObjectRetriever.RefreshObject(this, true);
				SetUnmodified();
				return DatabaseResultType.Success;
			}
			catch (IxdevexDatabaseException dbe)
			{
				DatabaseResultType dbrt = dbe.DatabaseResultType;
				if (dbrt == DatabaseResultType.Other)
					throw dbe;
				return dbrt;
			}
		}


		/// <summary>
		/// Refreshes this object and all expanded objects in the collection tree
		/// from the Database.  That is, gets a top-down full depth
		/// view of the database as also known to the calling object.
		/// </summary>
		public void RefreshTree()
		{
			CallTreeData refreshData = new CallTreeData(RefreshNode);
			CallTree(refreshData);
		}

		private bool RefreshNode(IClassified target, int slot, CallTreeData callTreeData)
		{
			bool fromListLevel = !(target is Persistent);
			bool skipLayer = !fromListLevel && slot >= 0 &&
				target.Parent.GetMemberValue(slot) is IIxdevexList;

			if (skipLayer)
				return true;

			if (fromListLevel)
			{
				IIxdevexList list = target as IIxdevexList;
				if (list.Flags.AllClear(FlagSet.MultipleMany))
					list.Refresh();
			}
			else
			{
				((Persistent) target).Refresh();
			}

			return true;
		}



		/// <summary>
		/// Restores an unmodified state of this object.  If there is no last unmodified state
		/// (new or already committed), then this method will resync this object with the database.
		/// Objects can be restored from recording the previous state at the point-of-edit, if that
		/// flag is set in the builder descriptors class for this object, otherwise this method will
		/// refresh the object if its from database (so that all limbs are disposed of and create afresh
		/// when it's used again, or if it's either provisional (not yet committed), in which case 
		/// it could just be abandoned but this scalar member's 'invalid' flag is set, to align to
		/// the original behaviour introduced in Ixdevex 0.5.10.6.  For 'non-invalid after undo'
		/// behaviour, this method should be called with noDBrefresh true, and its up to the 
		/// application developer to decide what objects the app needs to keep copies of to avoid
		/// refreshing from the database.
		/// </summary>
		/// <param name="noRefreshFromDatabase">Whether to avoid refreshing from database or not. (only valid if last unmodified state not found)</param>
		public void RestoreUnmodified(bool noRefreshFromDatabase)
		{
			if (IsPersisted && previousVersion != null)
			{
				// Revert to copy of previous version
				CopyFrom(previousVersion, true);
				versionNumber = previousVersion.versionNumber;
				Session.ActiveExecution.CommitData.RemoveScalarActions(this);
				SetUnmodified();
			}
			else if (!noRefreshFromDatabase)
			{
				Refresh();
			}
			else
			{
				// We created this locally but there's no previous edit level to undo to:
				// tidy up locally...
				flags.Set(FlagSet.Invalid);
				Session.ActiveExecution.CommitData.RemoveScalarActions(this);
				SetUnmodified();
			}
		}

		internal bool ReadyForUpdate()
		{
			return IsPersisted && (parent != null || this is Internet);
		}


		/// <summary>
		/// Sets this object to be a child of the target object.  This either adds the objet to
		/// the list, or if the list already has an instance of the object it replaces it
		/// as the current list member.  This method is intended for use when copying
		/// child objects including sharing, and will not update a database or create
		/// new database objects.
		/// </summary>
		/// <param name="child">Object to become a child of this object</param>
		/// <param name="member">The parent's member instance of this object as child to add it to, or
		/// replace the current member with.</param>
		/// <param name="slot">Attribute number within the parent class of the correct attribute</param>
		public void Adopt(Persistent child, ref IReference member, int slot)
        {
            lock (locker)
            {
                if (child == null)
                    throw new ArgumentNullException("child");

                Persistent previous = member == null ? null : member.DeReference(this);
                if (previous == child)
                    return;

                SetModified();
                if (previous != null)
                {
                    member = null;
                    previous.Delete(null, slot);
                }
                member = child;
                if (child != null)
                    Adopt(child, (IIxdevexList)null, slot);
                OnModified();
            }
        }

        /// <summary>
        /// Method for memory manager to call to remove any possible 
        /// reference to a Persistent.
        /// </summary>
        /// <param name="iReference"></param>
        public void DeleteVolatile(IReference iReference)
        {
            if (iReference != null)
            {
                Persistent child = iReference.DeReference(null);
                if (child != null && !ExecutionContext.IsViewer)
                    ProvisionalPool.RemoveIfPresent(child);
            }
        }

		internal void Adopt(Persistent child, IIxdevexList list, int slot)
		{
			if (child.Parent != null)
				throw new InvalidOperationException("Attempt to adopt a child object which already has a parent");
			if (child.IsAttached &&
				(child.flags.AllClear(FlagSet.Orphan) ||
				!IsAttached))
				throw new InvalidOperationException("Cannot adopt this attached object");
            child.parent = this;
            child.SetModified();
            child.OnModified();
            if (IsAttached && !child.IsAttached)
              child.SetAttached(Session.ActiveExecution, list);
            child.OnAdopted(this, list, slot);
		}

		/// <summary>
		/// Sets a scalar-derived reference between objects.
		/// Can only be called if this.Class.IsScalar
		/// </summary>
		public void Associate(Persistent child, ref IReference member, int slot)
		{
            lock (locker)
            {
                if (IsAttached && child != null && !child.IsAttached)
                    throw new InvalidOperationException("Cannot associate unattached object to attached");

                Persistent previous = member == null ? null : member.DeReference(null);
                if (previous == child)
                    return;

                SetModified();
                if (previous != null)
                {
                    member = null;
                    if (IsAttached && previous.Class.ClassFlagSet.AllSet(FlagSet.LogAssociations))
                        LinkAction.Create(this, previous, slot, LinkActionType.RemoveScalarLink);
                    previous.OnDissociated(this, null, slot);
                }
                member = child;
                if (child != null)
                {
                    if (IsAttached && child.Class.ClassFlagSet.AllSet(FlagSet.LogAssociations))
                        LinkAction.Create(this, child, slot, LinkActionType.AddScalarLink);
                    child.OnAssociated(this, null, slot);
                }
                OnModified();
            }
		}

		internal void ModifyInt32(ref int member, int value)
		{
			member = value;
		}


		/// <summary>
		/// Move the contained instance of this object to another container
		/// object, named by object and member name.
		/// </summary>
		/// <param name="currentMemberName">Name of the container containing this
		/// object.</param>
		/// <param name="newParent">The new owning object.</param>
		/// <param name="newMemberName">Name of the new container for this object</param>
		public void Move(string currentMemberName, Persistent newParent, string newMemberName)
		{
			Move(currentMemberName, newParent, newMemberName, -1);
		}

		/// <summary>
		/// Move the contained instance of this object to another container
		/// object, or list member named by object and member name, at the given
		/// list indeces.
		/// </summary>
		/// <param name="currentMemberName">Name of the container containing this
		/// object.</param>
		/// <param name="newParent">The new owning object.</param>
		/// <param name="newMemberName">Name of the new container for this object</param>
		/// <param name="index">Add position in new list, if new location is in a list: ignored otherwise.</param>
		public void Move(string currentMemberName, Persistent newParent, string newMemberName, int index)
		{
			if (Parent == null)
				throw new InvalidOperationException("Cannot move object with no parent.");
			if (newParent == null)
				throw new ArgumentNullException("newParent");

			// 1 Check can move

			Member currentLocation = (string.IsNullOrEmpty(currentMemberName) ? null :
					Parent.Class.FindMember(0, currentMemberName));
			if (currentLocation == null)
				throw new ArgumentException("Member not found", "currentmemberName");
			if (currentLocation.IsAssociated)
				throw new ArgumentException("Cannot move associated member", "currentmemberName");

			Member newLocation = (string.IsNullOrEmpty(newMemberName) ? null :
					newParent.Class.FindMember(0, newMemberName));
			if (newLocation == null)
				throw new ArgumentException("Member not found", "newmemberName");
			if (newLocation.IsAssociated)
				throw new ArgumentException("Cannot move to an associated member", "newmemberName");

			bool newLocationIsAList = newLocation.ActualQuantity.IsCollection;
			if (index >= 0 && !newLocationIsAList)
				throw new ArgumentException("If index supplied, destination must be a collection", "index");

			SetModified();
			flags.Set(FlagSet.Orphan);

			// 2 set member in old location null
			IIxdevexList list;
			if (currentLocation.ActualQuantity.IsCollection)
			{
				list = currentLocation.GetMemberCollectionValueFor(this.Parent);
				list.Remove(this);
			}
			else
				currentLocation.SetMemberValueFor(this.Parent, null);

			// 3 set member in new location this object
			if (newLocationIsAList)
			{
				list = newLocation.GetMemberCollectionValueFor(newParent);
				if (index >= 0)
					list.Insert(index, this);
				else
					list.Add(this);
			}
			else
				newLocation.SetMemberValueFor(newParent, this);

			flags.Clear(FlagSet.Orphan);
		}


		/// <summary>
		/// Delete this persistent
		/// This usually means undoing its attachment
		/// to the database: that is, mark it as not attached
		/// and add it to a list of deleted (not attached)
		/// instances, so that when changes are committed
		/// to the database they can be removed first.
		/// </summary>
		/// <param name="list"></param>
		internal void Delete(IIxdevexList list, int slot)
		{
			SessionThreadContext sessionThreadContext = Session.SessionThreadContext;
			var exec = sessionThreadContext.ActiveExecution;

			if (!sessionThreadContext.ActiveSession.Undoing && Parent != null)
			{
				if (flags.AllClear(FlagSet.Orphan))
				{
					if (IsPersisted)
					{
						exec.RemoveModified(this);
						exec.AddDeleted(this);
						OnDeleted(); // Tell the world: the 'deleted'state may change in time, but this will stick.
					}
					else // No prospect of this object being persisted
					{
						if (IsAttached)
							exec.RemoveNew(this);
						if (!ExecutionContext.IsViewer)
							ProvisionalPool.RemoveIfPresent(this);
					}
				}
				// now, mark it unattached
				Persistent formerParent = Parent;
				parent = null;
				OnDisowned(formerParent, list, slot);
			}
		}

		private EventStorage EventStorage
		{
			get
			{
				if (eventStorage == null)
					eventStorage = new EventStorage(this);
				return eventStorage;
			}
		}

		private void Raise(EventKind kind, EventArgs args)
		{
            if (eventStorage != null)
				eventStorage.OnEvent(kind, args);
			ObjectClass oc = Class;
			if (oc != null)
				oc.RaiseInstance(kind, args);
		}

		/// <summary>
		/// Occurs when this object is modified.
		/// </summary>
		public event PersistentEventHandler Modified
		{
			add { EventStorage.AddHandler(EventKind.Modified, value); }
			remove { EventStorage.RemoveHandler(EventKind.Modified, value); }
		}

        protected internal void OnModified()
		{
			Raise(EventKind.Modified, new PersistentEventArgs(this));
		}



		/// <summary>
		/// Occurs when a child object is deleted (uncommitted).
		/// </summary>
		public event PersistentEventHandler Deleted
		{
			add { EventStorage.AddHandler(EventKind.Deleted, value); }
			remove { EventStorage.RemoveHandler(EventKind.Deleted, value); }
		}

		internal void OnDeleted()
		{
			Raise(EventKind.Deleted, new PersistentEventArgs(this));
		}


		/// <summary>
		/// Occurs when a child object is first attached to a parent.
		/// </summary>
		public event LinkageEventHandler Adopted
		{
			add { EventStorage.AddHandler(EventKind.Adopted, value); }
			remove { EventStorage.RemoveHandler(EventKind.Adopted, value); }
		}

		internal void OnAdopted(Persistent parent, IIxdevexList list, int slot)
		{
			Raise(EventKind.Adopted,
			  new LinkageEventArgs(parent, this, list, slot));
		}

		/// <summary>
		/// Occurs when a child object is unattached from a parent.
		/// </summary>
		public event LinkageEventHandler Disowned
		{
			add { EventStorage.AddHandler(EventKind.Disowned, value); }
			remove { EventStorage.RemoveHandler(EventKind.Disowned, value); }
		}

		internal void OnDisowned(Persistent parent, IIxdevexList list, int slot)
		{
			Raise(EventKind.Disowned,
			  new LinkageEventArgs(parent, this, list, slot));
		}

		/// <summary>
		/// Occurs when a member within this instance is first given a value
		/// (not null).
		/// </summary>
		public event LinkageEventHandler Associated
		{
			add { EventStorage.AddHandler(EventKind.Associated, value); }
			remove { EventStorage.RemoveHandler(EventKind.Associated, value); }
		}

		internal void OnAssociated(Persistent parent, IIxdevexList list, int slot)
		{
			Raise(EventKind.Associated,
			  new LinkageEventArgs(parent, this, list, slot));
		}


		/// <summary>
		/// Occurs when a member within this instance is given its first null.
		/// </summary>
		public event LinkageEventHandler Dissociated
		{
			add { EventStorage.AddHandler(EventKind.Dissociated, value); }
			remove { EventStorage.RemoveHandler(EventKind.Dissociated, value); }
		}

		internal void OnDissociated(Persistent parent, IIxdevexList list, int slot)
		{
			Raise(EventKind.Dissociated,
			  new LinkageEventArgs(parent, this, list, slot));
		}


        /// <summary>
        /// Mark this child object as modified (unsynchronised with database) and eligible
        /// for update/commit.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        protected internal void SetModified()
        {
            SessionThreadContext sessionThreadContext = Session.SessionThreadContext;

            if (IsModified || sessionThreadContext.ActiveSession.Undoing || parent == null)
                return;

            // Taking a lock on this is necessary for calculated props to work
            // because a calculation can recurse: this would otherwise result in 
            // Version number increasing twice, storing the wrong (out of sequence) old
            // version, and an incorrect version number being passed when we want to begin
            // a new transaction.
            lock (locker)
            {
                if (IsModified)
                    return;

                if (flags.AllSet(FlagSet.Invalid))
                    throw new InvalidOperationException("Attempt to modify an invalid object");

                flags.Set(FlagSet.Modified);
                if (IsPersisted)
                {
                    sessionThreadContext.ActiveExecution.AddModified(this);
                    if (ClassFlags.AllSet(FlagSet.CloneOnMutate))
                        previousVersion = (Persistent)Clone();
                    versionNumber++;
                }
            }
        }

        /// <summary>
        /// Marks this object as modified while holding a lock on it.
        /// </summary>
        protected void SetModifiedSynced()
        {
            lock (this)
            {
                SetModified();
            }
        }

        /// <summary>
        /// Mark the object synced with the database by clearing the modified flag.
        /// </summary>
        internal void SetUnmodified()
        {
            if (IsModified)
            {
                SessionThreadContext sessionThreadContext = Session.SessionThreadContext;
                Execution exec = sessionThreadContext.ActiveExecution;
                if (IsModified && !sessionThreadContext.ActiveSession.Undoing)
                {
                    if (IsPersisted)
                        exec.RemoveModified(this);
                    else if (IsAttached)
                        exec.RemoveNew(this);
                }
                flags.Clear(FlagSet.Modified);
                previousVersion = null;
                OnModified();
            }
        }

        public bool IsModified
        {
            get { return flags.AllSet(FlagSet.Modified); }
        }

		public void StoreInDatabase(Database db)
		{
			// Cannot be called on a newly created object: it will have been set
			// to execution's session
			if (ExecutionContext.IsViewer)
				throw new InvalidOperationException("Not valid in Viewer");
			if (IsPersisted)
				throw new InvalidOperationException("StoreInDatabase can be called only on a newly created object");
			storeInHere = db;
		}

		public bool IsDistributedFrom(Persistent obj)
		{
			int thisDb = DatabaseNumber;
			int otherDb = obj.DatabaseNumber;
			return thisDb > 0 && otherDb > 0 && thisDb != otherDb;
		}

		private int DatabaseNumber
		{
			get
			{
				return storeInHere == null ?
					ToReference().DbOrDomainNumber :
					storeInHere.Order;
			}
		}

		[XmlIgnore()]
		public bool IsInvalid
        {
			get { return flags.AllSet(FlagSet.Invalid); }
            set
            {
                if (value)
                    flags.Set(FlagSet.Invalid);
                else
                {
                    flags.Clear(FlagSet.Invalid);
					SetModified();
				}
            }
		}

		internal bool IsDeleted
        {
            get { return flags.AllSet(FlagSet.Deleted); }
            set
            {
                if (value) // may never be cleared: once deleted, forever deleted
                    flags.Set(FlagSet.Deleted | FlagSet.Invalid);
            }
        }

        [XmlIgnore()]
        public bool IsPersisted
        {
			get { return thisObject.IsPersisted; }
        }

		[XmlIgnore()]
		public bool IsProvisional
		{
			get { return thisObject.IsProvisional; }
		}

		[XmlIgnore()]
		public bool IsAttached
        {
			get { return flags.AllSet(FlagSet.Attached); }
        }

		internal void SetAttached(Execution execution, IIxdevexList list)
		{
            if (Class.ClassFlagSet.AllSet(FlagSet.Volatile))
                return;
            if (list != null) 
                LinkAction.Create(list, this, LinkActionType.AddCollectionLink);
            CallTreeData attachData = new CallTreeData(AttachContainedObjects,
                LinkAssociatedObjects, execution);
			CallTree(attachData);
		}

		/// <summary>
		/// Sets the attached state of all contained objects.
		/// Sets an attached parm to ensure references are resolved, and sets the
		/// flag to ensure if INVALID is cleared the object has indeed been validated.
		/// First Sets the Modified flag so that any required update to the database is
		/// registered, then clears it so that the transaction initiatior will not treat
		/// this as a pre-existing object.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="slot"></param>
		/// <param name="callTreeData"></param>
		/// <returns></returns>
		private static bool AttachContainedObjects(IClassified target, int slot, CallTreeData callTreeData)
		{
			Persistent tpo;
			if (target is Persistent)
			{
				tpo = target as Persistent;
				tpo.flags.Set(FlagSet.Attached);
				Execution exec = (Execution)callTreeData.Parameters[0];
				exec.AddNew(tpo);
				tpo.versionNumber = 1;
				tpo.previousVersion = null; // don't need it for an object never persisted
			}
			else
			{
				IIxdevexList list = target as IIxdevexList;
                foreach (object po in list)
                {
					tpo = (Persistent)po;
                    LinkAction.Create(list, tpo, LinkActionType.AddCollectionLink);
                }
			}

			return true;
		}

		/// <summary>
		/// Adds LinkActions from an object that's being attached.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="associator"></param>
		/// <param name="slot"></param>
		/// <param name="callTreeData"></param>
		private static void LinkAssociatedObjects(IClassified target, Persistent associator, int slot, CallTreeData callTreeData)
		{
			if (target == null)
				return;
			Persistent po;
			if (target is Persistent)
			{
				po = target as Persistent;
				Member member = associator.Class.FindMember(slot);
				ObjectClass oc = member.MemberObjectClass;
				if (oc.ClassFlagSet.AllSet(FlagSet.LogAssociations))
				{
					LinkAction.Create(associator, po, member.Slot, LinkActionType.AddScalarLink);
				}
			}
			else
			{
				IIxdevexList list = target as IIxdevexList;
				foreach (object o in list)
				{
					po = (Persistent)o;
					LinkAction.Create(list, po, LinkActionType.AddCollectionLink);
				}
			}
		}



		/// <summary>
		/// Sets 'provisional' state for object and all contained objects.
		/// </summary>
		/// <param name="uniqueRefs">Whether each object should be unique (must
		/// be true if this tree is to be attached to another, false if it is just
		/// to be copied to another in a parallell structure).</param>
		internal void SetTreeProvisional(bool uniqueRefs)
		{
			// Set this parent to be an invalid reference to opt it out of value-based equality
			// Otherwise provisional id's 1,2,3 would be == equal to 1st, 2nd, 3rd object
			// in obscure cases
			parent = Reference.Empty;
			CallTree(new CallTreeData(SetNodeProvisional, true, uniqueRefs));
		}

		private static bool SetNodeProvisional(IClassified target, int slot, CallTreeData callTreeData)
		{
			bool uniqueRefs = (bool)callTreeData.Parameters[0];

			Persistent p = target as Persistent;
			if (p != null)
			{
				p.SetProvisional(uniqueRefs);
			}
			return true;
		}


		/// <summary>
		/// Sets this object to look 'provisional'
		/// </summary>
		/// <param name="uniqueRef"></param>
		internal void SetProvisional(bool uniqueRef)
		{
			ObjectClass oc = Class;
			if (oc == null)
				thisObject = Reference.Empty; // Persistent-derived object
			else
			{
			int coid = oc.Order;
				if (uniqueRef)
				{
					if (ExecutionContext.IsViewer)
						thisObject = new Reference(0,
							coid,
							Interlocked.Increment(ref viewerProvisionalObjectNumber));
					else
						thisObject = ProvisionalPool.Add(this, coid);
				}
				else
				{
					thisObject = new Reference(0, coid, 0);
				}
			}
			versionNumber = 0;
			flags = 0;
		}


		/// <summary>
		/// Marks this object as detached.
		/// </summary>
		internal void SetDetached()
		{
			flags.Clear(FlagSet.Attached);
		}

		/// <summary>
		/// Calls a delegate to perform an activity on this object and all contained
		/// objects.
		/// </summary>
		/// <param name="callTreeData">Container for methods and data required by amy CallTree members.</param>
		public virtual bool CallTree(CallTreeData callTreeData, int slot)
		{
			return callTreeData.TreeCallContained(this, slot, callTreeData);
		}

		public void CallTree(CallTreeData callTreeData)
		{
			CallTree(callTreeData, -1);
		}

		/// <summary>
		/// Deletes from persisted store
		/// </summary>
		/// <param name="context">As passed to us, in practice an Execution</param>
		public virtual void DePersist(object context)
		{
			Database.DeleteObject(this, (Execution)context);
		}


		/// <summary>
		/// Removes this object from a collection, schedules DB Object delete if necessary.
		/// </summary>
		/// <param name="list">List to remove this object from.</param>
		public void DePersistFrom(IIxdevexList list, object context)
		{
			LinkAction.Create(list, this, LinkActionType.RemoveCollectionLink);
			if (list.Flags.AllClear(FlagSet.Associated))
				DePersist(context);
		}

		public void DeAssociateFrom(Persistent associator, int slot)
		{
			LinkAction.Create(associator, this, slot, LinkActionType.RemoveScalarLink);
		}

		public static void DeAssociate(Persistent associator, IReference associated, int slot)
		{
			if (associated == null || associated.ToReference() == Reference.Empty)
				return;
			LinkAction.Create(associator, associated, slot, LinkActionType.RemoveScalarLink);
		}

		/// <summary>
		/// Returns a list of contained objects of the specified genre.
		/// </summary>
		/// <param name="procName">Stored procedure containing the necessary sql SELECT to obtain the appropriate
		/// objects.</param>
		/// <returns>An ordered collection of contained objects of the specified genre: as always
		/// in this framework a non-null collection could be returned with no objects in it</returns>
		public IndexedList<T> GetChildren<T>(IndexedList<T> list, ObjectClass searchClass, FlagSet flags, int slot,
			string procName, params object[] keys) where T: Persistent
		{
			ObjectRetriever.GetObjects(list, searchClass, procName, keys);
			return list;
		}

		public IndexedList<T> GetChildren<T>(IndexedList<T> list, ObjectClass searchClass, string procName, params object[] keys) where T : Persistent
		{
			ObjectRetriever.GetObjects(list, searchClass, procName, keys);
			return list;
		}


		public IndexedList<T> GetSelected<T>(IndexedList<T> list, ObjectClass selectedClass, params object[] keys) where T : Persistent
		{
			ObjectRetriever.GetSelectedObjects(this, list, selectedClass, keys);
			return list;
		}

		public IndexedList<Persistent> GetAssociators()
		{
			if (ClassFlags.AllClear(FlagSet.LogAssociations))
				throw new InvalidOperationException("Object is not logged");

			if (IsProvisional)
				return Collection();


			return ObjectRetriever.GetAssociatorsTo(this);
		}

		public IndexedList<T> GetAssociators<T>() where T : Persistent
		{
            if (ClassFlags.AllClear(FlagSet.LogAssociations))
				throw new InvalidOperationException("Object is not logged");

			if (IsProvisional)
				return new IndexedList<T>();

			return ObjectRetriever.GetAssociatorsTo<T>(this);
		}

		public int AssociatorCount()
		{
			if (IsProvisional) return 0;

			return ObjectRetriever.CountAssociationsTo(this);
		}


		/// <summary>
		/// A simple public facility for copying data from another instance of the same
		/// class.  Can be used on any class.  To copy extension attribute data, the builder
		/// generated CopyFrom member must support it.
		/// </summary>
		/// <param name="from">Source object to copy from</param>
		public void CopyFrom(Persistent from)
		{
			// Build run-time check that classes are equal
			Type t1 = from.GetType();
			if (t1 != this.GetType())
				throw new ArgumentException("Type of source object must be same as current");

			SetModified();
			CopyFrom(from, false);
			OnModified();
		}

		/// <summary>
		/// Copies fields from one object to another
		/// </summary>
		/// <param name="from">Source object to copy fields from</param>
		/// <param name="copyActuals">When set also copies the object-shortcut fields in row-type software</param>
		internal void CopyFrom(Persistent from, bool copyActuals)
		{
			ObjectClass oc = Class;
			while (!oc.IsRootClass)
			{
				foreach (Member mem in oc.Members)
				{
					int slot = mem.Slot;
					if (mem is Property && mem.ActualQuantity == ItemQuantity.One &&
						(!mem.IsObjectMember || mem.IsAssociated || copyActuals)
						&& !mem.IsReadOnly)
					{
                        SetFieldValue(slot, from.GetFieldValue(slot));
					}
				}
				oc = oc.BaseObjectClass;
			}
			CopyTransientFrom(from);
		}


		/// <summary>
		/// Copy variables that are not persisted or otherwise auto-copied.
		/// Should be a protected member or overridable property or something.
		/// </summary>
		/// <param name="from"></param>
		public virtual void CopyTransientFrom(Persistent from)
		{ }

		public virtual object GetMemberValue(int slot)
		{
			return null;
		}

		public virtual void SetMemberValue(int slot, object value)
		{
		}

		public virtual object GetFieldValue(int slot)
		{
			return null;
		}

		public virtual void SetFieldValue(int slot, object value)
		{
		}


		public static T ValueOf<T>(object obj)
		{
			return obj == null? default(T): (T)obj;
		}

		#region ExportLoadInfo

		public MetaReference ToMetaReference()
		{
			return ToMetaReference(false);
		}

		public MetaReference ToMetaReference(bool environmentRelative)
		{
			if (!(this is IMetaReferable))
				throw new NotSupportedException("Object is not IMetaReferable");

			List<string> names = new List<string>(10);
			((IMetaReferable)this).BuildNames(names);
			if (environmentRelative)
			{
				// Replace the first name with a wildcard, and an environment name
				// (starting with 'E') with 'E*'
				names[0] = "*";
				if (names[1].StartsWith("E"))
					names[1] = "E*";
			}
			return new MetaReference(names.ToArray());
		}

		#endregion

		public override string ToString()
		{
			string text = NominativeText;

			if (string.IsNullOrEmpty(text))
				text = DiscriminativeText;

			if (string.IsNullOrEmpty(text))
				text = Class.FriendlyName + "[" + ToReference() + "]";

			return text;
		}

		public virtual string NominativeText
		{
			get { return string.Empty; }
		}

		public virtual string DiscriminativeText
		{
			get { return string.Empty; }
		}

		public virtual string TitleText
		{
			get
			{
				return string.Format("{0} '{1}'", Utl.TitleCase(Class.FriendlyName), Utl.TitleCase(NominativeText));
			}
		}

		public virtual string AnnotationSeparator { get { return " "; } }

		#region CreateTestData

		public virtual void  WriteTestData(Persistent parent, int index, CreateTestDataParameterSet parameters)
		{
			ObjectClass oc = Class;

			// Dynamic object and meta-object type settings override for testing
			if (!parameters.GenerateFor(this))
				return;

			// Write values for the class data members into the object's fields
			foreach (Member member in oc.Members)
			{
				Property prop = member as Property;
				if (prop == null)
					continue; // Methods have nothing to do with data objects
				if (prop.IsObjectMember)
				{
					if (prop.IsAssociated || prop.IsCalculated)
						continue;
					switch (prop.ActualQuantity)
					{
						case ItemQuantity.One:
							Persistent subObj = prop.GetMemberSingleValueFor(this);
							if (subObj == null)
							{
								subObj = prop.MemberObjectClass.CreateInstance();
								subObj.WriteTestData(this, -1, parameters);
								prop.SetMemberValueFor(this, subObj);
							}
							else
								if (parameters.OverwriteScalarObjects)
									subObj.WriteTestData(this, -1, parameters);
							break;
						case ItemQuantity.Several:
							IIxdevexList plist = prop.GetMemberCollectionValueFor(this);
							if (plist.Count == 0)
							{
								int qty = parameters.GetSeveralQuantity();
								for (int i = 0; i < qty; i++)
								{
									subObj = prop.MemberObjectClass.CreateInstance();
									subObj.WriteTestData(this, i, parameters);
									plist.Add(subObj);
								}
							}
							break;
						case ItemQuantity.Many:
							plist = prop.GetMemberCollectionValueFor(this);
							{
								int qty = parameters.GetManyQuantity();
								for (int i = 0; i < qty; i++)
								{
									subObj = prop.MemberObjectClass.CreateInstance();
									subObj.WriteTestData(this, i, parameters);
									plist.Add(subObj);
								}
							}
							break;
					}
				}
				else
				{
					// set independent item value to a random value
					prop.SetRandomValue(this, parameters.Random, index, parameters.IncludeMemberName);
				}
			}


		}

		public virtual void WriteTestAssociations(IClassified target, int slot, CreateTestDataParameterSet parameters)
		{
			ObjectClass oc = Class;
			// Dynamic object and meta-object type settings override for testing
			if (!parameters.GenerateFor(this))
				return;

            Random rand = parameters.Random;
            Member member = oc.FindMember(slot);
            Property prop = member as Property;

            if (prop == null || prop.Within || string.IsNullOrEmpty(prop.FromClauseAccessString))
                return;

            IIxdevexList list = (IIxdevexList)Traverse(prop.FromClauseAccessString);
            int qty = list.Count;
            if (qty == 0 && list.Flags.AllSet(FlagSet.MultipleMany))
            {
                list.RefreshMany();
                qty = list.Count;
            }

            if (qty == 0)
                return;

            switch (prop.ActualQuantity)
            {
                case ItemQuantity.One:
                    if (target == null)
                        SetMemberValue(slot, list[rand.Next(qty)]);
                    break;
                case ItemQuantity.Several:
                case ItemQuantity.Many:
                    IIxdevexList tlist = (IIxdevexList)target;
                    // Only add any if the target list is empty
                    if (tlist.Count == 0)
                    {
                        int pcqty = parameters.GetQuantity(prop.ActualQuantity);
                        for (int i = 0; i < pcqty; i++)
                        {
                            Persistent o = (Persistent)list[rand.Next(qty)];
                            if (!tlist.Contains(o))
                                tlist.Add(o);
                        }
                    }
                    break;
            }
        }




        #endregion

        #region Export/Import
        public Layout GetDefaultLayout()
        {
            return Class.GetDefaultLayout(LayoutType.Form);
        }
        #endregion


    }
}
