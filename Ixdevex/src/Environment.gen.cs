// Generated members of Environment: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Environment.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Environment :
        Persistent, IMetaReferable
    {
        #region Key Access Methods

        /// <summary>
        /// Key number 0 is the only key, and GetKey maps it to Name. Because it is also the default
        /// key, a list of environments is indexed by name.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// Both Collection overloads pass these to IndexedList&lt;Environment&gt;.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers link members to the slot switches, CallTree, DePersist and the collection
        /// factories. SetMemberFromMessage and SaveToMessage repeat 1 and 2 as literal tags, so
        /// both must change with these. Slots 3 to 6 are lists and have no column or tag.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_holdingDatabase = 2;
        private const int slotNum_productPackages = 3;
        private const int slotNum_availablePackages = 4;
        private const int slotNum_permits = 5;
        private const int slotNum_rootEntryPoints = 6;

        /// <summary>
        /// Only the name and the holding database are stored as columns of this row; the four lists
        /// are loaded through their own collections.
        /// </summary>
        private const string dbColName_name = "Environment_name";
        private const string dbColName_holdingDatabase = "Environment_holdingDatabase";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Set by SetObjectClass. Class, ItsObjectClass, SaveToDatabase and both Collection
        /// overloads get null until that call has been made.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// AvailablePackages has a flag value of its own, and CallTree walks it through
        /// TreeCallAssociated. The other three lists use their own CallTree.
        /// </summary>
        private static readonly FlagSet ProductPackagesFlagSet = new FlagSet(1024);
        private static readonly FlagSet AvailablePackagesFlagSet = new FlagSet(5121);
        private static readonly FlagSet PermitsFlagSet = new FlagSet(1024);
        private static readonly FlagSet RootEntryPointsFlagSet = new FlagSet(1024);

        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        public override ObjectClass Class
        {
            get
            {
                // return object class of dynamic type
                return objClass;
            }
        }

        public static ObjectClass ItsObjectClass
        {
            get
            {
                return objClass;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the name to empty and creates all four lists empty without reading the database.
        /// </summary>
        public Environment() : this(true, true) { }

        // Nested Collections

        private IndexedList<Package> productPackages = null;
        private IndexedList<Package> availablePackages = null;
        private IndexedList<Permit> permits = null;
        private IndexedList<EntryPoint> rootEntryPoints = null;

        /// <summary>
        /// The base is built with both flags false, so base members are initialised once, when
        /// InitialiseMembers calls base.InitialiseMembers with the real flags.
        /// </summary>
        public Environment(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// No member initialisation runs here. Fields come from the row or the message, and the
        /// lists stay null until their properties are read.
        /// </summary>
        protected Environment(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(5505024);
            }
        }

        public static Environment CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Environment instance = new Environment(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Base columns are read first. The holding database is stored unresolved, and the
        /// HoldingDatabase getter dereferences it on first read.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            holdingDatabase = db__.ReadIReference(dr__, dbColName_holdingDatabase);
        }

        /// <summary>
        /// Saves only the name and the holding database; the package, permit and entry point lists
        /// are not written here.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // Parameters are set again on each pass, because a recorded result from SaveObject
            // repeats the save. A failed save returns false at once, and true is returned only
            // after a pass with recorded false.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // Without a previous version, the current number minus one is used: for example,
                // version 3 saves with oldVersion 2.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("HoldingDatabase", holdingDatabase);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Runs the protected constructor, then FillFromMessage, which routes each tagged value
        /// through SetMemberFromMessage.
        /// </summary>
        public static Environment CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Environment instance = new Environment(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Tag 1 is the name and tag 2 the holding database. Every other tag, including the list
        /// slots and base members, goes to the base.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 :
                    holdingDatabase = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base writes with topLevel false, so the -1 end marker comes once, after the name and
        /// holding database, and only in the outermost call. The lists are not written.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, holdingDatabase);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Lists created here pass getData false, so they start empty, while the property getters
        /// create theirs with a database read.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
            }

            if (initCollections__)
            {
                productPackages = Package.Collection(this, ProductPackagesFlagSet, slotNum_productPackages, false);
                availablePackages = Package.Collection(this, AvailablePackagesFlagSet, slotNum_availablePackages, false);
                permits = Permit.Collection(this, PermitsFlagSet, slotNum_permits, false);
                rootEntryPoints = EntryPoint.Collection(this, RootEntryPointsFlagSet, slotNum_rootEntryPoints, false);
            }
        }

        /// <summary>
        /// The holding database is de-associated first. Then each item of the four lists is
        /// de-persisted from its list, and the base runs last. Reading the properties loads any
        /// list that is still null, so stored items are included.
        /// </summary>
        public override void DePersist(object context__)
        {

            Persistent.DeAssociate(this, holdingDatabase, slotNum_holdingDatabase);

            foreach (Package x in ProductPackages)
                x.DePersistFrom(ProductPackages, context__);

            foreach (Package x in AvailablePackages)
                x.DePersistFrom(AvailablePackages, context__);

            foreach (Permit x in Permits)
                x.DePersistFrom(Permits, context__);

            foreach (EntryPoint x in RootEntryPoints)
                x.DePersistFrom(RootEntryPoints, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst, the base is checked first, and a false result returns false. Otherwise
        /// the base runs last with its result ignored. HoldingDatabase and AvailablePackages go
        /// through TreeCallAssociated, and the other lists through their own CallTree; the getters
        /// resolve the reference and load the lists.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            callTreeData__.TreeCallAssociated(HoldingDatabase, this, slotNum_holdingDatabase, callTreeData__);
            ProductPackages.CallTree(callTreeData__, slotNum_productPackages);
            callTreeData__.TreeCallAssociated(AvailablePackages, this, slotNum_availablePackages, callTreeData__);
            Permits.CallTree(callTreeData__, slotNum_permits);
            RootEntryPoints.CallTree(callTreeData__, slotNum_rootEntryPoints);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Goes through the properties, so the holding database is resolved and a null list is
        /// created and loaded.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_holdingDatabase : return HoldingDatabase;
                case slotNum_productPackages : return ProductPackages;
                case slotNum_availablePackages : return AvailablePackages;
                case slotNum_permits : return Permits;
                case slotNum_rootEntryPoints : return RootEntryPoints;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Only the name and HoldingDatabase can be set here; list slots go to the base. A value of
        /// another type makes the cast throw.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_holdingDatabase : HoldingDatabase = (Database)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns raw fields, so the holding database may still be unresolved and a list slot may
        /// be null.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_holdingDatabase : return holdingDatabase;
                case slotNum_productPackages : return productPackages;
                case slotNum_availablePackages : return availablePackages;
                case slotNum_permits : return permits;
                case slotNum_rootEntryPoints : return rootEntryPoints;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes fields directly, skipping SetModified, OnModified and Associate.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_holdingDatabase : holdingDatabase = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// Builds a list with no parent, slot 0 and getData false, so it starts empty.
        /// </summary>
        public static IndexedList<Environment> Collection()
        {
            return new IndexedList<Environment>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// Domain uses this overload for its Environments list, passing true in its getter and
        /// false in InitialiseMembers.
        /// </summary>
        public static IndexedList<Environment> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Environment>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when there is no parent or the parent is not a Domain.
        /// </summary>
        public Domain ParentDomain
        {
            get
            {
                return Parent as Domain;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        private string name;

        /// <summary>
        /// The setter marks the object modified before the change and notifies after it, even when
        /// the name is unchanged.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                SetModified(); name = value; OnModified();
            }
        }

        private IReference holdingDatabase;

        /// <summary>
        /// A field that is set but is not yet a Database is replaced by the result of
        /// DeReference(null), so later reads skip the lookup; a null field gives null.
        /// </summary>
        public Database HoldingDatabase
        {
            get
            {

                // Resolve the member if required
                if (!(holdingDatabase is Database) && holdingDatabase != null)
                    lock (locker) { holdingDatabase = holdingDatabase.DeReference(null); }

                return (Database)holdingDatabase;
            }
            set
            {
                Associate(value, ref holdingDatabase, slotNum_holdingDatabase);
            }
        }

        /// <summary>
        /// DeReferenceSection falls back to this list when a name prefixed with 'P' is not found
        /// among AvailablePackages.
        /// </summary>
        public IndexedList<Package> ProductPackages
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (productPackages == null)
                        productPackages = Package.Collection(this, ProductPackagesFlagSet,
                                        slotNum_productPackages, true);
                }

                return productPackages;
            }
        }

        public int ProductPackagesCount
        {
            get { return ProductPackages.Count; }
        }

        /// <summary>
        /// FindClass, FindPackageFor and DeReferenceSection search this list first.
        /// </summary>
        public IndexedList<Package> AvailablePackages
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (availablePackages == null)
                        availablePackages = Package.Collection(this, AvailablePackagesFlagSet,
                                        slotNum_availablePackages, true);
                }

                return availablePackages;
            }
        }

        public int AvailablePackagesCount
        {
            get { return AvailablePackages.Count; }
        }

        public IndexedList<Permit> Permits
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (permits == null)
                        permits = Permit.Collection(this, PermitsFlagSet,
                                        slotNum_permits, true);
                }

                return permits;
            }
        }

        public int PermitsCount
        {
            get { return Permits.Count; }
        }

        /// <summary>
        /// GetEntryPoint looks up entry points here by name key and adds new ones to this list.
        /// </summary>
        public IndexedList<EntryPoint> RootEntryPoints
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (rootEntryPoints == null)
                        rootEntryPoints = EntryPoint.Collection(this, RootEntryPointsFlagSet,
                                        slotNum_rootEntryPoints, true);
                }

                return rootEntryPoints;
            }
        }

        public int RootEntryPointsCount
        {
            get { return RootEntryPoints.Count; }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Key 0 returns Name through the property; other key numbers go to the base.
        /// </summary>
        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case NameKey : return Name;
                default : return base.GetKey(keyNum__);
            }
        }

        /// <summary>
        /// Joins the base text and the name with AnnotationSeparator.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

        /// <summary>
        /// Built the same way as NominativeText, from the base text and the name.
        /// </summary>
        public override string DiscriminativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText, Name);
            }
        }

        #endregion
    }
}
