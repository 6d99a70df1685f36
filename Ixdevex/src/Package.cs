/*
 * Represents a package of class definitions as a persistent object. It can be loaded from a
 * database row, saved through parameterised SaveObject calls, and written to or read from
 * slot-numbered messages, with each scalar and reference member identified by a slot number shared
 * across those paths. Reference members are kept in IReference fields that hold either an
 * unresolved reference or the resolved object, and the property getters resolve them on first use
 * under a lock. Child collections are likewise created lazily from the database. The static
 * CreatePackage overloads import a serialised package from an embedded resource, a file or a
 * message tree: the first tree is the package itself and any further trees are configurative
 * singleton roots, restored after the package is stored, registered with the domain and given
 * database objects. SerialisePackage produces that same tree layout, and DeletePackage undoes an
 * installation after checking for dependents and running servers.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.ServiceProcess;

namespace Ixdevex
{
    /// <summary>
    /// The debugger shows the package through NominativeText, which combines the base text with
    /// FriendlyName.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Package {NominativeText}")]
    public class Package :
        Persistent, Ixdevex.IMetaReferable
    {
        // ********** The members of this class **********
        // Key access methods (search in parent)
        // Constructors
        // DbObject implementations (search in Persistent)
        // Properties
        // IMetaReferable implementation (search in Persistent)
        // Internal
        // Public

        #region Key Access Methods

        public const int NameKey = 0;
        /// <summary>
        /// Key numbers used by GetKey: key 0 yields Name and key 1 yields FriendlyName, and any
        /// other number falls through to Persistent.GetKey.
        /// </summary>
        public const int FriendlyNameKey = 1;

        /// <summary>
        /// Both values are passed to every IndexedList&lt;Package&gt; built by Collection, which is
        /// told there are two keys and that key 0, Name, is the default.
        /// </summary>
        private const int NumberOfKeys = 2;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers identify members across GetMemberValue, SetMemberValue, GetFieldValue,
        /// SetFieldValue, CallTree, DeAssociate and the collection constructors.
        /// SetMemberFromMessage and SaveToMessage use the same numbers as literals, so changing a
        /// constant here means changing those literals too.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_friendlyName = 2;
        private const int slotNum_sourceDefinitions = 3;
        private const int slotNum_targetLanguage = 4;
        private const int slotNum_persistentClasses = 5;
        private const int slotNum_classCategories = 6;
        private const int slotNum_workspaces = 7;
        private const int slotNum_holdingDatabase = 8;
        private const int slotNum_targetDb = 9;
        private const int slotNum_usedPackages = 10;
        private const int slotNum_defaultLayoutStyle = 11;
        private const int slotNum_startUp = 12;
        private const int slotNum_model = 13;
        private const int slotNum_controller = 14;
        private const int slotNum_userInterfaces = 15;
        /// <summary>
        /// Object classes are computed by GetObjectClasses rather than stored, so this slot is
        /// readable through GetMemberValue but has no field, setter or message entry.
        /// </summary>
        private const int slotNum_objectClasses = 18;
        private const int slotNum_securePackage = 19;
        private const int slotNum_frameworkVersion = 20;

        /// <summary>
        /// Column names read by FillFromDatabase. Collections have no column here because they load
        /// through their own IndexedList objects.
        /// </summary>
        private const string dbColName_name = "Package_name";
        private const string dbColName_friendlyName = "Package_friendlyName";
        private const string dbColName_sourceDefinitions = "Package_sourceDefinitions";
        private const string dbColName_targetLanguage = "Package_targetLanguage";
        private const string dbColName_holdingDatabase = "Package_holdingDatabase";
        private const string dbColName_defaultLayoutStyle = "Package_defaultLayoutStyle";
        private const string dbColName_startUp = "Package_startUp";
        private const string dbColName_model = "Package_model";
        private const string dbColName_controller = "Package_controller";
        private const string dbColName_securePackage = "Package_securePackage";
        private const string dbColName_frameworkVersion = "Package_frameworkVersion";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Class metadata shared by every Package instance, null until SetObjectClass is called.
        /// Class, ItsObjectClass and both Collection overloads return or pass whatever is stored
        /// here, so it must be set before packages are collected or their class is queried.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Flag sets handed to the nested collections both in InitialiseMembers and in the lazy
        /// collection getters, so a collection built either way carries the same flags.
        /// </summary>
        private static readonly FlagSet PersistentClassesFlagSet = new FlagSet(5122);
        private static readonly FlagSet ClassCategoriesFlagSet = new FlagSet(1024);
        private static readonly FlagSet WorkspacesFlagSet = new FlagSet(1024);
        private static readonly FlagSet TargetDatabasesFlagSet = new FlagSet(5129);
        private static readonly FlagSet UsedPackagesFlagSet = new FlagSet(5129);
        private static readonly FlagSet UserInterfacesFlagSet = new FlagSet(5120);

        /// <summary>
        /// Replaces the metadata for all instances at once, including existing ones, because Class
        /// reads the static field on every call.
        /// </summary>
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
        /// Initialises both scalars and collections, so StartUp, Model and Controller start as new
        /// Module objects and the six collections exist without a database read.
        /// </summary>
        public Package() : this(true, true) { }

        // Nested Collections

        private IndexedList<PersistentClass> persistentClasses = null;
        /// <summary>
        /// Collection fields stay null until InitialiseMembers creates them or a property getter
        /// loads them. ClearInternalCaches and NullUserInterfaceCollection set them back to null so
        /// the next access rebuilds them.
        /// </summary>
        private IndexedList<ClassCategory> classCategories = null;
        private IndexedList<Workspace> workspaces = null;
        private IndexedList<Database> targetDatabases = null;
        private IndexedList<Package> usedPackages = null;
        private IndexedList<Module> userInterfaces = null;

        /// <summary>
        /// Passes false, false to Persistent so the base does not initialise on its own, then runs
        /// this class's InitialiseMembers, which calls the base version itself with the caller's
        /// flags.
        /// </summary>
        public Package(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It only binds identity and parent and
        /// leaves every field at its default until the fill method runs.
        /// </summary>
        protected Package(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// A new FlagSet with a fixed value is built on each read rather than cached.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1079246848);
            }
        }

        /// <summary>
        /// Because the protected constructor skips member initialisation, every scalar comes from
        /// the data reader and every collection stays null until first accessed.
        /// </summary>
        public static Package CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Package instance = new Package(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        readonly char sep = Path.DirectorySeparatorChar;
        /// <summary>
        /// Used to form the resource name in CreatePackage(Assembly) and the file name written by
        /// CreateSerialisedPackage.
        /// </summary>
        internal const string serialFileExtension = ".ser";

        /// <summary>
        /// Base fields are read first, then each column by name. Reference columns are read as
        /// IReference values and stay unresolved until the matching property getter dereferences
        /// them, and collections are not touched here.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            friendlyName = db__.ReadString(dr__, dbColName_friendlyName);
            sourceDefinitions = db__.ReadString(dr__, dbColName_sourceDefinitions);
            targetLanguage = db__.ReadIReference(dr__, dbColName_targetLanguage);
            holdingDatabase = db__.ReadIReference(dr__, dbColName_holdingDatabase);
            defaultLayoutStyle = db__.ReadIReference(dr__, dbColName_defaultLayoutStyle);
            startUp = db__.ReadIReference(dr__, dbColName_startUp);
            model = db__.ReadIReference(dr__, dbColName_model);
            controller = db__.ReadIReference(dr__, dbColName_controller);
            securePackage = db__.ReadBoolean(dr__, dbColName_securePackage);
            frameworkVersion = db__.ReadString(dr__, dbColName_frameworkVersion);
        }

        /// <summary>
        /// Binds every column to a named parameter and calls SaveObject, and a false result aborts
        /// with false. While SaveObject reports recorded as true, the loop binds all parameters
        /// again and repeats the call, returning true once recorded comes back false. The old
        /// version is the previous version's number when one exists, otherwise VersionNumber minus
        /// one. For example, version 5 with no previous version sends oldVersion 4 and newVersion
        /// 5.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("FriendlyName", friendlyName);
                db__.SetParameter("SourceDefinitions", sourceDefinitions);
                db__.SetParameter("TargetLanguage", targetLanguage);
                db__.SetParameter("HoldingDatabase", holdingDatabase);
                db__.SetParameter("DefaultLayoutStyle", defaultLayoutStyle);
                db__.SetParameter("StartUp", startUp);
                db__.SetParameter("Model", model);
                db__.SetParameter("Controller", controller);
                db__.SetParameter("SecurePackage", securePackage);
                db__.SetParameter("FrameworkVersion", frameworkVersion);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Mirrors CreateFromDatabase for the message format: the protected constructor leaves
        /// fields unset and FillFromMessage supplies them.
        /// </summary>
        public static Package CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Package instance = new Package(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Accepts the slots SaveToMessage writes (1 to 4, 8, 11 to 14, 19 and 20). References are
        /// stored unresolved, as with database loading, and any other slot, including collection
        /// slots, goes to Persistent.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : friendlyName = message__.ReadString(); break;
                case 3 : sourceDefinitions = message__.ReadString(); break;
                case 4 :
                    targetLanguage = (IReference)message__.ReadIReference();
                    break;
                case 8 :
                    holdingDatabase = (IReference)message__.ReadIReference();
                    break;
                case 11 :
                    defaultLayoutStyle = (IReference)message__.ReadIReference();
                    break;
                case 12 :
                    startUp = (IReference)message__.ReadIReference();
                    break;
                case 13 :
                    model = (IReference)message__.ReadIReference();
                    break;
                case 14 :
                    controller = (IReference)message__.ReadIReference();
                    break;
                case 19 : securePackage = message__.ReadBoolean(); break;
                case 20 : frameworkVersion = message__.ReadString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base call passes false, so only this call appends the -1 terminator, and only when
        /// topLevel is true. Slots are written with the numbers SetMemberFromMessage reads.
        /// Reference fields are passed as held, without going through the resolving getters.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, friendlyName);
            message__.Append(3, sourceDefinitions);
            message__.Append(4, targetLanguage);
            message__.Append(8, holdingDatabase);
            message__.Append(11, defaultLayoutStyle);
            message__.Append(12, startUp);
            message__.Append(13, model);
            message__.Append(14, controller);
            message__.Append(19, securePackage);
            message__.Append(20, frameworkVersion);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// With initScalars, the three modules are assigned through their setters, which call
        /// Adopt, so the new modules become owned by this package. With initCollections, the
        /// collections are created with getData false, whereas the lazy getters pass true.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                friendlyName = String.Empty;
                sourceDefinitions = String.Empty;
                StartUp = new Module();
                Model = new Module();
                Controller = new Module();
                frameworkVersion = String.Empty;
            }

            if (initCollections__)
            {
                persistentClasses = PersistentClass.Collection(this, PersistentClassesFlagSet, slotNum_persistentClasses, false);
                classCategories = ClassCategory.Collection(this, ClassCategoriesFlagSet, slotNum_classCategories, false);
                workspaces = Workspace.Collection(this, WorkspacesFlagSet, slotNum_workspaces, false);
                targetDatabases = Database.Collection(this, TargetDatabasesFlagSet, slotNum_targetDb, false);
                usedPackages = Package.Collection(this, UsedPackagesFlagSet, slotNum_usedPackages, false);
                userInterfaces = Module.Collection(this, UserInterfacesFlagSet, slotNum_userInterfaces, false);
            }
        }

        /// <summary>
        /// Associations such as the target language, holding database and layout style are only
        /// detached with DeAssociate. Each collection member is depersisted from its own
        /// collection, and the three owned modules are depersisted directly when present. The base
        /// class runs last, after every child has been handled.
        /// </summary>
        public override void DePersist(object context__)
        {

            // This is more complex as we must first deassociate the collections of
            // nested persistent classes and workspaces from their ascendant (our PERSISTENT
            // parent, not INDIRECT ascendant).  Otherwise they will all be deleted
            // through cascading, when they should only be dankified (which hopefully will
            // cause them to get destroyed anyway through dereferential orphaning).

            Persistent.DeAssociate(this, targetLanguage, slotNum_targetLanguage);

            // Each collection is read through its property, which creates it with getData true if
            // the field is still null.
            foreach (PersistentClass x in PersistentClasses)
                x.DePersistFrom(PersistentClasses, context__);

            foreach (ClassCategory x in ClassCategories)
                x.DePersistFrom(ClassCategories, context__);

            foreach (Workspace x in Workspaces)
                x.DePersistFrom(Workspaces, context__);

            Persistent.DeAssociate(this, holdingDatabase, slotNum_holdingDatabase);

            foreach (Database x in TargetDatabases)
                x.DePersistFrom(TargetDatabases, context__);

            foreach (Package x in UsedPackages)
                x.DePersistFrom(UsedPackages, context__);

            Persistent.DeAssociate(this, defaultLayoutStyle, slotNum_defaultLayoutStyle);

            if (StartUp != null)
                StartUp.DePersist(context__);

            if (Model != null)
                Model.DePersist(context__);

            if (Controller != null)
                Controller.DePersist(context__);

            foreach (Module x in UserInterfaces)
                x.DePersistFrom(UserInterfaces, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// When RootFirst is set, the base branch runs before the members and a false base result
        /// stops the walk. Otherwise the base call comes last and its result is ignored.
        /// Associations go through TreeCallAssociated, while owned collections and modules receive
        /// CallTree directly with their slot numbers. Every path that reaches the end returns true.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            // Call tree for any members
            callTreeData__.TreeCallAssociated(TargetLanguage, this, slotNum_targetLanguage, callTreeData__);

            // Call tree for each container
            PersistentClasses.CallTree(callTreeData__, slotNum_persistentClasses);
            ClassCategories.CallTree(callTreeData__, slotNum_classCategories);
            Workspaces.CallTree(callTreeData__, slotNum_workspaces);
            callTreeData__.TreeCallAssociated(HoldingDatabase, this, slotNum_holdingDatabase, callTreeData__);
            callTreeData__.TreeCallAssociated(TargetDatabases, this, slotNum_targetDb, callTreeData__);
            callTreeData__.TreeCallAssociated(UsedPackages, this, slotNum_usedPackages, callTreeData__);
            callTreeData__.TreeCallAssociated(DefaultLayoutStyle, this, slotNum_defaultLayoutStyle, callTreeData__);

            if (StartUp != null)
                StartUp.CallTree(callTreeData__, slotNum_startUp);
            if (Model != null)
                Model.CallTree(callTreeData__, slotNum_model);
            if (Controller != null)
                Controller.CallTree(callTreeData__, slotNum_controller);

            UserInterfaces.CallTree(callTreeData__, slotNum_userInterfaces);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Returns members through their properties, so references are resolved and collections
        /// loaded on demand, and ObjectClasses builds a new list on each call. GetFieldValue, by
        /// contrast, returns the raw fields.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_friendlyName : return FriendlyName;
                case slotNum_sourceDefinitions : return SourceDefinitions;
                case slotNum_targetLanguage : return TargetLanguage;
                case slotNum_persistentClasses : return PersistentClasses;
                case slotNum_classCategories : return ClassCategories;
                case slotNum_workspaces : return Workspaces;
                case slotNum_holdingDatabase : return HoldingDatabase;
                case slotNum_targetDb : return TargetDatabases;
                case slotNum_usedPackages : return UsedPackages;
                case slotNum_defaultLayoutStyle : return DefaultLayoutStyle;
                case slotNum_startUp : return StartUp;
                case slotNum_model : return Model;
                case slotNum_controller : return Controller;
                case slotNum_userInterfaces : return UserInterfaces;
                case slotNum_objectClasses : return ObjectClasses;
                case slotNum_securePackage : return SecurePackage;
                case slotNum_frameworkVersion : return FrameworkVersion;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Values go through the properties, so scalars mark the object modified, references pass
        /// through Associate and modules through Adopt. Collection slots and the ObjectClasses slot
        /// have no case and fall to the base class. A value of the wrong type throws
        /// InvalidCastException at the reference casts.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_friendlyName : FriendlyName = ValueOf<string>(value__); break;
                case slotNum_sourceDefinitions : SourceDefinitions = ValueOf<string>(value__); break;
                case slotNum_targetLanguage : TargetLanguage = (TargetLanguage)value__; break;
                case slotNum_holdingDatabase : HoldingDatabase = (Database)value__; break;
                case slotNum_defaultLayoutStyle : DefaultLayoutStyle = (LayoutStyle)value__; break;
                case slotNum_startUp : StartUp = (Module)value__; break;
                case slotNum_model : Model = (Module)value__; break;
                case slotNum_controller : Controller = (Module)value__; break;
                case slotNum_securePackage : SecurePackage = ValueOf<bool>(value__); break;
                case slotNum_frameworkVersion : FrameworkVersion = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns stored fields without resolving them. A reference slot may yield either a
        /// reference or a resolved object, and a collection slot yields null if the collection has
        /// never been accessed.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_friendlyName : return friendlyName;
                case slotNum_sourceDefinitions : return sourceDefinitions;
                case slotNum_targetLanguage : return targetLanguage;
                case slotNum_persistentClasses : return persistentClasses;
                case slotNum_classCategories : return classCategories;
                case slotNum_workspaces : return workspaces;
                case slotNum_holdingDatabase : return holdingDatabase;
                case slotNum_targetDb : return targetDatabases;
                case slotNum_usedPackages : return usedPackages;
                case slotNum_defaultLayoutStyle : return defaultLayoutStyle;
                case slotNum_startUp : return startUp;
                case slotNum_model : return model;
                case slotNum_controller : return controller;
                case slotNum_userInterfaces : return userInterfaces;
                case slotNum_securePackage : return securePackage;
                case slotNum_frameworkVersion : return frameworkVersion;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes fields directly, skipping SetModified, OnModified, Associate and Adopt, so
        /// nothing here marks the package modified or changes ownership.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_friendlyName : friendlyName = ValueOf<string>(value__); break;
                case slotNum_sourceDefinitions : sourceDefinitions = ValueOf<string>(value__); break;
                case slotNum_targetLanguage : targetLanguage = (IReference)value__; break;
                case slotNum_holdingDatabase : holdingDatabase = (IReference)value__; break;
                case slotNum_defaultLayoutStyle : defaultLayoutStyle = (IReference)value__; break;
                case slotNum_startUp : startUp = (IReference)value__; break;
                case slotNum_model : model = (IReference)value__; break;
                case slotNum_controller : controller = (IReference)value__; break;
                case slotNum_securePackage : securePackage = ValueOf<bool>(value__); break;
                case slotNum_frameworkVersion : frameworkVersion = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A standalone collection with no parent, slot 0 and getData false, keyed like every
        /// package collection.
        /// </summary>
        public static IndexedList<Package> Collection()
        {
            return new IndexedList<Package>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// Used by InitialiseMembers and the UsedPackages getter for collections owned by a
        /// package.
        /// </summary>
        public static IndexedList<Package> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Package>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Auxiliary Associations
        #endregion

        #region Membership Associations

        /// <summary>
        /// Yields null when the parent is not an Environment, because of the as cast.
        /// </summary>
        public Environment ParentEnvironment
        {
            get
            {
                return Parent as Environment;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// Every scalar setter calls SetModified before assigning and OnModified after, so
        /// OnModified runs with the new value already in place.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                SetModified(); name = value; OnModified();
            }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
            set
            {
                SetModified(); friendlyName = value; OnModified();
            }
        }

        public string SourceDefinitions
        {
            get { return sourceDefinitions; }
            set
            {
                SetModified(); sourceDefinitions = value; OnModified();
            }
        }

        /// <summary>
        /// Reference fields hold either an unresolved IReference or, after a getter has run, the
        /// resolved object itself; the getters test the runtime type to tell the two apart.
        /// </summary>
        private string name;
        private string friendlyName;
        private string sourceDefinitions;
        private IReference targetLanguage;
        private IReference holdingDatabase;
        private IReference defaultLayoutStyle;
        private IReference startUp;
        private IReference model;
        private IReference controller;

        /// <summary>
        /// Static state read by ActiveSession_ResolveReference. CreatePackage(Message) sets it just
        /// before deserialising and clears it right after, so it is only meaningful in that window
        /// and is shared by every thread.
        /// </summary>
        private static Environment containingEnvironment;

        /// <summary>
        /// The type test and null check run outside the lock. Inside it, the field is overwritten
        /// with the dereferenced object so later reads skip resolution. A null field returns null.
        /// Associations are dereferenced with a null argument, whereas the owned modules below pass
        /// this.
        /// </summary>
        public TargetLanguage TargetLanguage
        {
            get
            {

                // Resolve target language if required
                if (!(targetLanguage is TargetLanguage) && targetLanguage != null)
                    lock (locker) { targetLanguage = targetLanguage.DeReference(null); }

                return (TargetLanguage)targetLanguage;
            }
            set { Associate(value, ref targetLanguage, slotNum_targetLanguage); }
        }

        /// <summary>
        /// The null test and the creation both happen inside the lock, so concurrent first reads
        /// create a single collection, and later calls return the cached instance.
        /// </summary>
        public IndexedList<PersistentClass> PersistentClasses
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (persistentClasses == null)
                        persistentClasses = PersistentClass.Collection(this, PersistentClassesFlagSet,
                                        slotNum_persistentClasses, true);
                }

                return persistentClasses;
            }
        }

        /// <summary>
        /// Reading a count creates and loads the collection if it is still null.
        /// </summary>
        public int PersistentClassesCount
        {
            get { return PersistentClasses.Count; }
        }

        public IndexedList<ClassCategory> ClassCategories
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (classCategories == null)
                        classCategories = ClassCategory.Collection(this, ClassCategoriesFlagSet,
                                        slotNum_classCategories, true);
                }

                return classCategories;
            }
        }

        public int ClassCategoriesCount
        {
            get { return ClassCategories.Count; }
        }

        public IndexedList<Workspace> Workspaces
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (workspaces == null)
                        workspaces = Workspace.Collection(this, WorkspacesFlagSet,
                                        slotNum_workspaces, true);
                }

                return workspaces;
            }
        }

        public int WorkspacesCount
        {
            get { return Workspaces.Count; }
        }

        /// <summary>
        /// Set through Associate, like the target language. CreatePackage(Message) and the
        /// parameter-set constructor both set it before calling StoreInDatabase.
        /// </summary>
        public Database HoldingDatabase
        {
            get
            {

                // Resolve holding database if required
                if (!(holdingDatabase is Database) && holdingDatabase != null)
                    lock (locker) { holdingDatabase = holdingDatabase.DeReference(null); }

                return (Database)holdingDatabase;
            }
            set
            {
                Associate(value, ref holdingDatabase, slotNum_holdingDatabase);
            }
        }

        public IndexedList<Database> TargetDatabases
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (targetDatabases == null)
                        targetDatabases = Database.Collection(this, TargetDatabasesFlagSet,
                                        slotNum_targetDb, true);
                }

                return targetDatabases;
            }
        }

        public int TargetDatabasesCount
        {
            get { return TargetDatabases.Count; }
        }

        /// <summary>
        /// Loaded like the other collections, using Package.Collection with this package as parent.
        /// </summary>
        public IndexedList<Package> UsedPackages
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (usedPackages == null)
                        usedPackages = Package.Collection(this, UsedPackagesFlagSet,
                                        slotNum_usedPackages, true);
                }

                return usedPackages;
            }
        }

        public int UsedPackagesCount
        {
            get { return UsedPackages.Count; }
        }

        public LayoutStyle DefaultLayoutStyle
        {
            get
            {

                // Resolve holding default layout style if required
                if (!(defaultLayoutStyle is LayoutStyle) && defaultLayoutStyle != null)
                    lock (locker) { defaultLayoutStyle = defaultLayoutStyle.DeReference(null); }

                return (LayoutStyle)defaultLayoutStyle;
            }
            set
            {
                Associate(value, ref defaultLayoutStyle, slotNum_defaultLayoutStyle);
            }
        }

        /// <summary>
        /// An owned module, resolved with this as the parent and set through Adopt rather than
        /// Associate. DePersist therefore depersists it instead of only detaching it.
        /// </summary>
        public Module StartUp
        {
            get
            {

                // Resolve the member if required
                if (!(startUp is Module) && startUp != null)
                    lock (locker) { startUp = startUp.DeReference(this); }

                return (Module)startUp;
            }
            set
            {
                Adopt(value, ref startUp, slotNum_startUp);
            }
        }

        public Module Model
        {
            get
            {

                // Resolve the member if required
                if (!(model is Module) && model != null)
                    lock (locker) { model = model.DeReference(this); }

                return (Module)model;
            }
            set
            {
                Adopt(value, ref model, slotNum_model);
            }
        }

        public Module Controller
        {
            get
            {

                // Resolve the member if required
                if (!(controller is Module) && controller != null)
                    lock (locker) { controller = controller.DeReference(this); }

                return (Module)controller;
            }
            set
            {
                Adopt(value, ref controller, slotNum_controller);
            }
        }

        /// <summary>
        /// Searched by GetUiModule and DeployModule. NullUserInterfaceCollection drops the cached
        /// list so the next read loads it again.
        /// </summary>
        public IndexedList<Module> UserInterfaces
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (userInterfaces == null)
                        userInterfaces = Module.Collection(this, UserInterfacesFlagSet,
                                        slotNum_userInterfaces, true);
                }

                return userInterfaces;
            }
        }

        public int UserInterfacesCount
        {
            get { return UserInterfaces.Count; }
        }

        /// <summary>
        /// Computed on each read by filtering PersistentClasses and never cached.
        /// </summary>
        public IndexedList<ObjectClass> ObjectClasses
        {
            get { return GetObjectClasses(); }
        }

        private bool securePackage;

        /// <summary>
        /// Follows the same modify pattern as Name. FrameworkVersion below is compared with the
        /// running version by CreatePackage(Message) whenever model code is present.
        /// </summary>
        public bool SecurePackage
        {
            get { return securePackage; }
            set
            {
                SetModified(); securePackage = value; OnModified();
            }
        }

        private string frameworkVersion;

        public string FrameworkVersion
        {
            get { return frameworkVersion; }
            set
            {
                SetModified(); frameworkVersion = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Maps the key constants to their values; unknown key numbers go to the base class.
        /// </summary>
        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case NameKey : return Name;
                case FriendlyNameKey : return FriendlyName;
                default : return base.GetKey(keyNum__);
            }
        }

        /// <summary>
        /// The base text and FriendlyName, joined with AnnotationSeparator. DiscriminativeText also
        /// carries Name before FriendlyName.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, FriendlyName);
            }
        }

        public override string DiscriminativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText, Name, FriendlyName);
            }
        }

        #endregion
        #region Internal

        /// <summary>
        /// Chains to the default constructor first, so the modules and collections already exist.
        /// HoldingDatabase must be set before StoreInDatabase. The module names derive from the
        /// package name: for a package named Sales they become Sales.StartUp, Sales.Model and
        /// Sales.Controller, with optional Sales.Desktop and Sales.Web user interface modules.
        /// </summary>
        internal Package(CreatePackageParameterSet parameters) : this()
        {
            friendlyName  = parameters.PackageDisplayName;
            name          = parameters.PackageName;
            frameworkVersion = parameters.Framework;
            HoldingDatabase = parameters.HoldingDatabase;
            StoreInDatabase(HoldingDatabase);
            TargetLanguage  = parameters.TargetLanguage;
            DefaultLayoutStyle = parameters.DefaultLayoutStyle;

            // Create its modules
            StartUp.Initialise(name + ".StartUp", ModuleType.StartUp);
            Model.Initialise(name + ".Model", ModuleType.Model);
            Controller.Initialise(name + ".Controller", ModuleType.Controller);

            // create the user interface modules
            if (parameters.CreateDesktopUi)
                UserInterfaces.Add(new Module(name + ".Desktop", ModuleType.DesktopUi));
            if (parameters.CreateWebUi)
                UserInterfaces.Add(new Module(name + ".Web",     ModuleType.WebUi));
        }

        /// <summary>
        /// Derives the resource name from the assembly. For an assembly named Sales.Model, the
        /// package name is the text before the first dot, Sales, and the resource is
        /// Sales.Model.Sales.ser; an assembly named Sales gives Sales.Sales.ser. The first tree
        /// becomes the package, its modules are deployed and the session is committed before the
        /// remaining trees restore configurative singletons.
        /// </summary>
        internal static Package CreatePackage(Assembly model, Environment environment, Session session)
        {
            // work out the name of the serialised package embedded in the assembly
            string assemblyName = model.GetName().Name;
            int dot = assemblyName.IndexOf(".");
            string packageName = dot < 0 ? assemblyName : assemblyName.Substring(0, dot);
            string resourceName = assemblyName + "." + packageName + serialFileExtension;

            // read the message trees from the resource
            List<Message> trees = null;
            using (Stream stream = model.GetManifestResourceStream(resourceName))
            {
                trees = TreeDeserialiser.Read(stream);
            }

            // create the package and deploy its modules beside the assembly
            Package package = CreatePackage(trees[0], environment, session, null);
            // Modules deploy into the assembly's own folder: the desktop UI only when such a
            // module exists, and StartUp last.
            string folder = Path.GetDirectoryName(model.Location);
            package.Model.Deploy(folder);
            package.Controller.Deploy(folder);
            if (package.DesktopUiModule != null)
                package.DesktopUiModule.Deploy(folder);
            package.StartUp.Deploy(folder);
            session.Commit();

            // restore the configurative singletons
            for (int i = 1; i < trees.Count; i++)
                package.DeserialiseConfigurativeTree(trees[i], environment, true);

            return package;
        }

        /// <summary>
        /// Uses the same tree layout as the assembly form. The first tree is the package, and each
        /// later tree is a configurative root restored after the message overload has created and
        /// committed the package.
        /// </summary>
        internal static Package CreatePackage(string filePath, Environment environment, Session session, UserInterface ui)
        {
            // read the package and its configurative trees from the file
            List<Message> trees = TreeDeserialiser.Read(filePath);
            Package package = CreatePackage(trees[0], environment, session, ui);
            for (int i = 1; i < trees.Count; i++)
                package.DeserialiseConfigurativeTree(trees[i], environment, true);

            return package;
        }

        /// <summary>
        /// The resolver is subscribed and containingEnvironment set only around the Deserialise
        /// call, then both are undone. The duplicate-name check and the framework check both throw
        /// IxdevexUserException before StoreInDatabase runs. Classes are registered with Order
        /// reset to 0. Database objects are created and committed before SetPackageMetaData binds
        /// classes to code, and singletons are fetched only for bound classes.
        /// </summary>
        internal static Package CreatePackage(Message message, Environment environment, Session session, UserInterface ui)
        {
            if (ExecutionContext.IsViewer)
                throw new IxdevexUserException("Can't create package in Ixdevex Viewer");
            if (ui != null) ui.SetStatus("Recreating package", 1);

            // deserialise the package, normalising its references to this domain and environment
            session.ResolveReference += resolveReferences;
            containingEnvironment = environment;
            Package package = (Package)TreeDeserialiser.Deserialise(message);
            session.ResolveReference -= resolveReferences;
            containingEnvironment = null;

            // Looked up by name in ProductPackages; an existing entry aborts the import with a
            // user exception that names the package.
            if (environment.ProductPackages[package.Name] != null)
                throw new IxdevexUserException("Package '{0}' already exists in this environment.",
                    new object[] { package.Name });

            // load the model code, which must match the running framework version
            Assembly modelAssembly = null;
            // The framework version is checked only when the model module carries code. A package
            // serialised without code skips both the check and the load, leaving modelAssembly
            // null for SetPackageMetaData.
            if (package.Model.AssemblyCode.Length > 0)
            {
                string builtVersion = package.frameworkVersion;
                string runningVersion = ExecutionContext.ExecutingFrameworkVersion;
                if (builtVersion != runningVersion)
                    throw new IxdevexUserException("Package '{0}' was built with the .Net Framework version {1}.  You can import only packages built using version {2}.",
                        new object[] { package.name, builtVersion, runningVersion });
                modelAssembly = package.Model.Load();
            }

            // store the package in the environment's database
            Database database = environment.HoldingDatabase;
            package.HoldingDatabase = database;
            package.StoreInDatabase(database);
            // The package joins both the product and the available packages of the target
            // environment.
            environment.ProductPackages.Add(package);
            environment.AvailablePackages.Add(package);

            // register its classes with the domain
            foreach (PersistentClass pc in package.PersistentClasses)
            {
                ObjectClass oc = pc as ObjectClass;
                if (oc != null)
                {
                    oc.Order = 0;
                    The.Domain.AddObjectClass(oc);
                }
            }

            // create the database objects, bind the classes to code and ensure singletons
            package.AddTargetDatabase(database, ui);
            session.Commit();
            package.SetPackageMetaData(modelAssembly);
            // a class not bound to code (no model built yet) gets its singleton at the package's first session
            foreach (ObjectClass oc in package.FindSingletons())
                if (oc.TargetType != null)
                    environment.GetEntryPoint(oc, true).GetEntryObject();
            session.Commit();

            return package;
        }

        /// <summary>
        /// A single static delegate instance, so the object added with += is the same one removed
        /// with -=.
        /// </summary>
        static ResolveReferenceEventHandler resolveReferences
            = new ResolveReferenceEventHandler(ActiveSession_ResolveReference);

        /// <summary>
        /// Rewrites meta references during deserialisation and leaves other kinds untouched. A copy
        /// is changed and returned as e.Replacement only if some part changed. Part 0 becomes this
        /// domain's name. If part 1 starts with D and the domain has no database of that name, it
        /// is redirected to the containing environment's holding database. If it starts with L and
        /// no such layout style exists, it becomes LSystem. For example, DArchive with no database
        /// named Archive becomes D plus the holding database name.
        /// </summary>
        static void ActiveSession_ResolveReference(object sender, ResolveReferenceEventArgs e)
        {

            // check for meta reference
            IReference reference = e.Reference;
            if (!(reference is MetaReference))
                return;

            // normalize reference
            MetaReference metaRef = (MetaReference)reference;
            MetaReference normalized = metaRef.Copy();
            bool changed = false;

            // ensure metaRef has association of this domain
            string thisName = The.Domain.Name;
            if (normalized[0] != thisName)
            {
                normalized[0] = thisName;
                changed = true;
            }

            // ensure any database associations have referents
            string association = normalized[1];
            if (association.StartsWith("D"))
            {
                string databaseName = association.Substring(1);
                if (The.Domain.Databases[databaseName] == null)
                {
                    normalized[1] = "D" + containingEnvironment.HoldingDatabase.Name;
                    changed = true;
                }
            }
            // ensure any layout style associations have referents
            else if (association.StartsWith("L"))
            {
                string layoutStyleName = association.Substring(1);
                if (The.Domain.LayoutStyles[layoutStyleName] == null)
                {
                    normalized[1] = "LSystem";
                    changed = true;
                }
            }

            if (changed)
                e.Replacement = normalized;
        }

        /// <summary>
        /// Writes the package as tree 0, followed by one tree per configurative singleton, so the
        /// array holds the singleton count plus one. Each singleton's entry object comes from the
        /// parent environment. When code is excluded, module code is cleared in memory first and
        /// RefreshModules is called after the write.
        /// </summary>
        internal void SerialisePackage(string filePath, bool includeCode)
        {

            // Create a tree of messages representing the root object and all other branches.
            if (!includeCode)
                ClearAssemblyCode();

            IndexedList<ObjectClass> roots = FindConfigurativeSingletons();
            Message[] trees = new Message[roots.Count + 1];
            trees[0] = TreeSerialiser.Serialise(this, PackageSerialiserFilter);
            for (int i = 0; i < roots.Count; i++)
            {
                Persistent root = ParentEnvironment.GetEntryPoint(roots[i], true).GetEntryObject();
                trees[i + 1] = TreeSerialiser.Serialise(root, PackageSerialiserFilter);
            }

            // Now serialise to disk...

            TreeSerialiser.Write(trees, filePath);

            //  clean up...
            if (!includeCode)
                RefreshModules();
        }

        /// <summary>
        /// Decides which objects enter a serialised tree. For associations, a database is kept only
        /// if it is the holding database of the package passed as root, a domain only if it is the
        /// current domain, and anything else is kept. For contained objects, only those whose class
        /// has the SaveInConfiguration flag are kept.
        /// </summary>
        internal static bool PackageSerialiserFilter(bool association,
            IClassified target, Persistent parent, Persistent root)
        {
            if (association)
            {
                // Prevent database connection details being serialised
                if (target is Database)
                    return (target == ((Package)root).HoldingDatabase);
                // ensure just one environment (ours)
                else if (target is Domain)
                    return (target == The.Domain);
                else
                { return true; }
            }
            // Filter out objects that are only used internally to Ixdevex itself
            else
                return target.Class.ClassFlagSet.AllSet(FlagSet.SaveInConfiguration);
        }

        /// <summary>
        /// A null root ends the call with nothing stored. Otherwise the entry point for the root's
        /// class is fetched with true, the root is stored in the target environment's holding
        /// database, and only then is it attached as the entry object.
        /// </summary>
        internal void DeserialiseConfigurativeTree(Message message, Environment target, bool usePreviousNodeMap)
        {
            // Do the persistent tree using the supplied holding database
            Persistent root = TreeDeserialiser.Deserialise(message, true, usePreviousNodeMap);
            if (root == null) return;
            ObjectClass oc = root.Class;

            // find the provisional entrypoint object
            EntryPoint entrypoint = target.GetEntryPoint(oc, true);

            // Assign version number
            root.StoreInDatabase(target.HoldingDatabase);

            // Point the provisional entrypoint to this instance.
            entrypoint.EntryObject = root;
        }

        /// <summary>
        /// Replaces each reference field with its reference form and nulls each collection, so
        /// later access resolves and reloads everything through the property getters.
        /// </summary>
        internal void ClearInternalCaches()
        {
            // do an underhand removal of any existing PO's and their references, etc. to avoid
            // dependency errors.
            targetLanguage = targetLanguage.ToReference();
            persistentClasses = null;
            classCategories = null;
            workspaces = null;
            targetDatabases = null;
            usedPackages = null;
            defaultLayoutStyle = defaultLayoutStyle.ToReference();
            startUp = startUp.ToReference();
            model = model.ToReference();
            controller = controller.ToReference();
            userInterfaces = null;
        }

        /// <summary>
        /// The AssemblyCode slot is looked up once on Model's class and reused for every module, so
        /// all modules are expected to share that slot number. Each module's code is set to an
        /// empty byte array.
        /// </summary>
        internal void ClearAssemblyCode()
        {
            // set fields directly, to avoid IsSaved becoming false.
            int slot = Model.Class.FindMember(0, "AssemblyCode").Slot;
            Model.SetFieldValue(slot, new byte[0]);
            Controller.SetFieldValue(slot, new byte[0]);
            StartUp.SetFieldValue(slot, new byte[0]);
            foreach (Module x in UserInterfaces)
                x.SetFieldValue(slot, new byte[0]);
        }

        /// <summary>
        /// Called by SerialisePackage after a write that excluded code.
        /// </summary>
        internal void RefreshModules()
        {
            Model.Refresh();
            Controller.Refresh();
            StartUp.Refresh();
            foreach (Module x in UserInterfaces)
                x.Refresh();
        }
        #endregion

        #region Public

        /// <summary>
        /// Builds a new list holding the persistent classes that are ObjectClass instances, in
        /// their PersistentClasses order.
        /// </summary>
        public IndexedList<ObjectClass> GetObjectClasses()
        {
            IndexedList<ObjectClass> classes = ObjectClass.Collection();
            ObjectClass oc;
            foreach (PersistentClass pc in PersistentClasses)
            {
                oc = pc as ObjectClass;
                if (oc != null)
                    classes.Add(pc);
            }
            return classes;
        }

        /// <summary>
        /// Delegates to the development environment, using the package name as the solution name.
        /// </summary>
        internal void CreateSolution(string folder)
        {
            ExecutionContext.DevelopmentEnvironment.CreateSolution(name, folder);
        }

        /// <summary>
        /// Null unless running as an add-in; otherwise the development environment supplies the
        /// folder of the solution named after the package.
        /// </summary>
        internal string SolutionFolderPath
        {
            get
            {
                return ExecutionContext.IsAddIn
                    ? ExecutionContext.DevelopmentEnvironment.SolutionFolderPath(name)
                    : null;
            }
        }

        /// <summary>
        /// False outside an add-in without asking the development environment.
        /// </summary>
        internal bool SolutionIsLoaded
        {
            get
            {
                return ExecutionContext.IsAddIn && ExecutionContext.DevelopmentEnvironment.IsSolutionLoaded(name);
            }
        }

        /// <summary>
        /// Returns the first user interface module of the requested type, or null when none exists;
        /// the three properties below rely on it.
        /// </summary>
        internal Module GetUiModule(ModuleType moduleType)
        {
            foreach (Module x in UserInterfaces)
                if (x.ModuleType == moduleType)
                    return x;

            return null;
        }

        public Module DesktopUiModule
        {
            get { return GetUiModule(ModuleType.DesktopUi); }
        }

        internal Module WebUiModule
        {
            get { return GetUiModule(ModuleType.WebUi); }
        }

        internal Module MobileUiModule
        {
            get { return GetUiModule(ModuleType.MobileUi); }
        }

        /// <summary>
        /// False when Model is null, otherwise whatever the model module reports.
        /// </summary>
        internal bool IsIxdevexInDevelopment
        {
            get
            {
                return Model != null && Model.IsIxdevexModelInDevelopment;
            }
        }

        /// <summary>
        /// For a package named Sales this is Sales.per.
        /// </summary>
        public string DefinitionFileName { get { return name + ".per"; } }

        public void AddTargetDatabase(Database newTarget, UserInterface ui)
        {
            AddTargetDatabases(new Database[] { newTarget }, ui);
        }

        /// <summary>
        /// Only databases not already in TargetDatabases are added, but database objects are
        /// generated for every database passed in, including ones already present.
        /// </summary>
        public void AddTargetDatabases(IEnumerable<Database> databases, UserInterface ui)
        {
            foreach (Database d in databases)
                if (!TargetDatabases.Contains(d))
                    TargetDatabases.Add(d);

            CreateDatabaseObjects(databases, ui);
        }

        /// <summary>
        /// Runs three passes, and each covers all non-root object classes before the next begins,
        /// so every class has tables and indexes before any views and procedures, and those before
        /// discriminate views. Progress starts at 2 and grows by 95 / (classes × 3 + 1) per class
        /// per pass, root classes included. With 10 classes the step is 95/31, about 3.06, ending
        /// near 93.9. A null ui only suppresses status messages.
        /// </summary>
        internal void CreateDatabaseObjects(IEnumerable<Database> databases, UserInterface ui)
        {
            int nSteps = 3;
            float slotSize = 95f / (PersistentClasses.Count * nSteps + 1);
            float status = 2;

            // append tables
            string[] actions = { "Generating tables and indexes for ",
                                 "Generating views and procedures for ",
                                 "Generating discriminate views for "};
            for (int step = 1; step <= nSteps; step++)
            {
                // initialise progress feedback
                string message = actions[step - 1];

                // work through classes
                foreach (PersistentClass pc in PersistentClasses)
                {
                    ObjectClass oc = pc as ObjectClass;
                    if (oc != null && !oc.IsRootClass)
                    {
                        // output progress feedback
                        if (ui != null) ui.SetStatus(message + oc.FriendlyName, status);

                        // build database tables etc for objectclasses
                        foreach (Database db in databases)
                            oc.UpdateDatabase(db, step);
                    }
                    status += slotSize;
                }
            }
        }

        /// <summary>
        /// Refusals come first and change nothing: deleting the Ixdevex package itself, deleting a
        /// package that other packages are associated with, or deleting while any serviced
        /// package's server reports Running. The ui must be supplied because confirmation and
        /// status calls use it directly. Only after confirmation are the cache, associations, entry
        /// points and database objects removed.
        /// </summary>
        internal ExecutionResult DeletePackage(UserInterface ui)
        {
            if (name == "Ixdevex")
                return new ExecutionResult(ResultAction.Warning, "You cannot delete the 'Ixdevex' package");

            // check for other packages using this one
            IndexedList<Package> dependents = GetAssociators<Package>();
            int used = dependents.Count;
            if (used > 0)
                return new ExecutionResult(ResultAction.Warning,
                    string.Format("You cannot delete the '{0}' package as it is used by {1} other package(s)", name, used));

            // check for servers active in package
            IndexedList<ServicedPackage> servicers = GetAssociators<ServicedPackage>();
            // Each server's status is refreshed before it is read; only servers reporting Running
            // are counted, so stopped ones do not block deletion.
            int active = 0;
            foreach (ServicedPackage sp in servicers)
            {
                Server s = sp.ParentServer;
                s.UpdateStatus();
                if (s.ServiceControllerStatus == System.ServiceProcess.ServiceControllerStatus.Running)
                    active++;
            }
            if (active > 0)
                return new ExecutionResult(ResultAction.Warning,
                    string.Format("You cannot delete the '{0}' package as it is currently being serviced by {1} running server/environment combination(s)", name, active));

            // confirm purging, done last so as few errors as possible
            if (!ui.UserConfirms("Do you really want to delete the {0} package and remove its tables from all databases?", name))
                return ExecutionResult.NoActionResult;

            ui.SetStatus("Purging cache...", 2);
            ObjectCache.PurgePackageObjects(this);

            // remove associations
            ui.SetStatus("Removing associations...", 4);
            // Environments drop the package from their available list, and servers drop their
            // serviced-package entries. Workspaces and package grants are removed only when their
            // parent is a Principal, and sessions lose their package reference before the commit.
            foreach (Environment env in GetAssociators<Environment>())
                env.AvailablePackages.Remove(this);

            foreach (ServicedPackage sp in servicers)
                sp.ParentServer.ServicedPackages.Remove(sp);

            foreach (Workspace w in GetAssociators<Workspace>())
                if (w.Parent is Principal)
                    ((Principal)w.Parent).Workspaces.Remove(w);

            foreach (PackageGrant pg in GetAssociators<PackageGrant>())
                if (pg.Parent is Principal)
                    ((Principal)pg.Parent).PackageGrants.Remove(pg);

            foreach (Session s in GetAssociators<Session>())
                s.Package = null;

            // Ensure these changes are committed so that oc deletions will work
            Session.ActiveSession.Commit();

            // delete descendants
            int nClasses = 0;
            // Counts object classes so that progress can be divided among them.
            foreach (PersistentClass pc in PersistentClasses)
                if (pc is ObjectClass)
                    nClasses++;

            // Work out how much each class should produce as it's deleted.
            float nSlots = 94f / (nClasses + 1);  // Allow for leaving 6%+1% unaccounted
            // With 3 object classes, each deletion adds 94/4 = 23.5, taking progress from 6 to
            // 76.5.
            float progress = 6;  // allow for packages already deleted

            // delete any entry point objects and pointers
            ui.SetStatus("Deleting classes...", progress);
            // Entry points for this package's singletons are removed from every environment in the
            // domain, not just the parent. They are removed only where one already exists, since
            // GetEntryPoint is called with false.
            IndexedList<ObjectClass> ocs = FindSingletons();
            foreach (Environment env in The.Domain.Environments)
                foreach (ObjectClass oc in ocs)
                {
                    EntryPoint ep = env.GetEntryPoint(oc, false);
                    if (ep != null)
                    {
                        ep.RemoveEntryObject();
                        env.RootEntryPoints.Remove(ep);
                    }
                }

            // drop database objects
            StringBuilder errors = new StringBuilder();
            // Drop errors are collected rather than thrown, so every class is attempted. Only
            // classes whose runtime type is exactly ObjectClass are removed from the domain;
            // subclasses stay registered.
            foreach (PersistentClass pc in PersistentClasses)
                if (pc is ObjectClass)
                {
                    ObjectClass oc = (ObjectClass)pc;
                    oc.DropFromDatabases(TargetDatabases, errors);

                    // Remove the domain's reference to the persistent class if not a subtype
                    if (oc.GetType() == typeof(ObjectClass))
                        The.Domain.RemoveObjectClass(oc);

                    ui.SetStatus("Deleted class " + oc.FriendlyName, progress += nSlots);
                }

            // Write delete errors out into file; at this stage the model may be lost
            if (errors.Length > 0)
            {
                // The error file goes into the model's project folder and replaces any earlier
                // file of that name.
                string path = Model.ProjectFolderPath + "DeleteErrors.txt";
                File.Delete(path);
                File.WriteAllText(path, errors.ToString());
                ui.Warn("One or more errors were encountered deleting database objects for the package." +
                    "\n\nThese have been written to the file " + path);
            }

            // remove from environment...
            ParentEnvironment.ProductPackages.Remove(this);

            // Returns a Commit action with progress 100 and a completion message that names the
            // package.
            return new ExecutionResult(ResultAction.Commit,
                string.Format("The package '{0}' has been deleted along with all of its " +
                    "tables in all databases.\n\n", name), "Package deletion complete", 100);
        }

        /// <summary>
        /// Returns an empty list for the package named Ixdevex; otherwise it returns every object
        /// class whose flags include Singleton, in collection order.
        /// </summary>
        internal IndexedList<ObjectClass> FindSingletons()
        {
            IndexedList<ObjectClass> roots = ObjectClass.Collection();

            // The Ixdevex package doesn't support singletons as everything else depends on it
            if (Name == "Ixdevex")
                return roots;

            // search for roots
            foreach (PersistentClass pc in PersistentClasses)
            {
                ObjectClass oc = pc as ObjectClass;
                if (oc != null
                &&  oc.ClassFlagSet.AllSet(FlagSet.Singleton))
                    roots.Add(oc);
            }

            return roots;
        }

        /// <summary>
        /// Like FindSingletons, but requires both Singleton and SaveInConfiguration; these are the
        /// roots SerialisePackage writes as extra trees.
        /// </summary>
        internal IndexedList<ObjectClass> FindConfigurativeSingletons()
        {
            IndexedList<ObjectClass> roots = ObjectClass.Collection();

            // The Ixdevex package is 'starter's package
            if (Name == "Ixdevex") return roots;

            // search for roots
            foreach (PersistentClass pc in PersistentClasses)
            {
                ObjectClass oc = pc as ObjectClass;
                if (oc != null
                && oc.ClassFlagSet.AllSet(FlagSet.Singleton | FlagSet.SaveInConfiguration))
                    roots.Add(oc);
            }

            return roots;
        }

        /// <summary>
        /// Asks each singleton's entry point in the given environment for its entry object, without
        /// the bound-to-code filter that CreatePackage(Message) applies.
        /// </summary>
        internal void EnsureSingletons(Environment environmentToUse)
        {
            foreach (ObjectClass x in FindSingletons())
                environmentToUse.GetEntryPoint(x, true).GetEntryObject();
        }

        /// <summary>
        /// Always inspects traverse[1], whatever startPos is. The three built-in words advance
        /// startPos by one and return their fixed classes. Otherwise Utl.FindByName matches words
        /// from startPos against singleton friendly names, and its result, possibly null, is
        /// returned.
        /// </summary>
        internal ObjectClass FindEntryPointClass(string[] traverse, ref int startPos)
        {
            // check for built-in ixdevex classes
            string word = traverse[1];
            if (word == "internet") { startPos++; return Internet.ItsObjectClass; }
            if (word == "domain") { startPos++; return Domain.ItsObjectClass; }
            if (word == "environment") { startPos++; return Environment.ItsObjectClass; }

            // try singletons
            IndexedList<ObjectClass> singletons = FindSingletons();
            ObjectClass foundClass = (ObjectClass) Utl.FindByName(traverse, ref startPos,
                delegate(string name)
                {
                    foreach(ObjectClass sc in singletons)
                        if (sc.FriendlyName == name)
                            return sc;
                    return null;
                });

            return foundClass;
        }

        /// <summary>
        /// Without a model module, nothing is bound. A supplied assembly is attached to Model first
        /// so that FindType can search it. Classes whose names match no type are skipped and stay
        /// unbound.
        /// </summary>
        internal void SetPackageMetaData(Assembly modelAssembly)
        {
            // set up access to code
            if (Model == null) return;
            if (modelAssembly != null)
                Model.LoadedAssembly = modelAssembly;

            // try to bind each class to code
            foreach (PersistentClass pc in PersistentClasses)
            {
                ObjectClass oc = pc as ObjectClass;
                if(oc != null)
                {
                    Type type = Model.FindType(oc.Name);
                    if (type == null) continue;
                    oc.SetMetaData(type);
                }
            }
        }

        /// <summary>
        /// Key 2 is used when a plural name is wanted, key 1 otherwise, and the first package in
        /// list order holding the trimmed name wins. Failing that, the leading words are matched
        /// against package friendly names, and the remaining words, rejoined with single spaces,
        /// are looked up in the matched package. For example, "Sales Order Line" with a package
        /// named Sales searches Sales for "Order Line".
        /// </summary>
        internal static PersistentClass FindClassInScope(string suppliedName, List<Package> packages, bool findPlural)
        {
            // first look in packages supplied
            int keyNum = findPlural ? 2 : 1;
            PersistentClass pc = null;
            foreach (Package p in packages)
            {
                pc = p.PersistentClasses[keyNum, suppliedName.Trim()];
                if (pc != null) break;
            }

            // if not found, look for a leading package name among the supplied packages
            if (pc == null)
            {
                // A null separator array splits on whitespace, and RemoveEmptyEntries drops the
                // gaps left by repeated spaces.
                string[] tokenWords = suppliedName.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int pos = 0;
                Package found = (Package) Utl.FindByName(tokenWords, ref pos,
                    delegate(string name)
                    {
                        foreach(Package p in packages)
                            if (p.friendlyName == name)
                                return p;
                        return null;
                    });
                if (found != null)
                {
                    // The pos value, as advanced by Utl.FindByName, marks where the words after
                    // the matched package name begin.
                    suppliedName = string.Join(" ", tokenWords, pos, tokenWords.Length - pos);
                    pc = found.PersistentClasses[keyNum, suppliedName];
                }
            }

            return pc;
        }

        /// <summary>
        /// Linear search by exact Name; returns the first match or null.
        /// </summary>
        public Workspace FindWorkspace(string name)
        {
            foreach (Workspace w in Workspaces)
                if (w.Name == name)
                    return w;

            return null;
        }

        #endregion

        #region Development Time Support

        /// <summary>
        /// Failed builds are ignored. The IDE's session context is installed on the current thread
        /// before any package lookup. The project file name without its extension, such as
        /// Sales.Model for Sales.Model.csproj, names the module to deploy.
        /// </summary>
        internal static void ProjectBuildDone(SessionThreadContext ideContext, IDevelopmentEnvironment ide, ProjectBuildEventArgs args)
        {
            if (!args.Success) return;
            Session.SessionThreadContext = ideContext;
            Package p = FindPackageInDevelopment(ide);
            if (p != null)
            {
                // work out name of built project (which is the name of the module to get the code from as well)
                string name = Path.GetFileNameWithoutExtension(args.ProjectPath);

                // copy out the DLL and any required runtimes
                p.DeployModule(name);
            }
        }

        /// <summary>
        /// Returns null when there is no IDE, and also when the open solution's name matches no
        /// product package or matches packages in more than one place, so an ambiguous match is
        /// treated like no match.
        /// </summary>
        internal static Package FindPackageInDevelopment(IDevelopmentEnvironment ide)
        {
            if (ide == null) return null;

            // find out what the package name of the solution currently being used is
            string solutionName = ide.OpenSolutionName();
            List<Package> packages = new List<Package>();
            foreach (Environment env in The.Domain.Environments)
                foreach (Package p in env.ProductPackages)
                    if (p.Name == solutionName)
                        packages.Add(p);

            return packages.Count != 1 ? null : packages[0];
        }

        /// <summary>
        /// Matches by name in the order Controller, Model, StartUp, then user interfaces, and
        /// returns quietly when nothing matches. Deployment runs inside a session execution, and
        /// its result decides whether a warning or an info line is logged.
        /// </summary>
        private void DeployModule(string name)
        {
            Module match = null;
            if (Controller.Name == name) match = Controller;
            else if (Model.Name == name) match = Model;
            else if (StartUp.Name == name) match = StartUp;
            else
                foreach (Module uiModule in UserInterfaces)
                    if (uiModule.Name == name)
                    {
                        match = uiModule;
                        break;
                    }

            if (match == null) return;

            Session  session = Session.ActiveSession;
            Execution exec = session.StartExecution();
            match.Deploy();
            ExecutionResult result = session.EndExecution(exec);
            if (result.IsException)
                Logger.LogWarning("Deployment of module {0} failed:  {1}", match.Name, result.Exception.Message);
            else
                Logger.LogInfo("Deployed module {0}.", match.Name);
        }

        /// <summary>
        /// Skipped for the domain's own package. Otherwise it writes the package with code included
        /// into the solution folder; for Sales the file is Sales_Deploy.ser.
        /// </summary>
        internal void CreateSerialisedPackage()
        {
            if (this != The.Domain.IxdevexPackage)
            {
                string serialisedPath = SolutionFolderPath + Path.DirectorySeparatorChar + Name + "_Deploy" + serialFileExtension;
                SerialisePackage(serialisedPath, true);
                Logger.LogInfo("Serialised package created in file {0}.", serialisedPath);
            }
        }

        #endregion

        #region IMetaReferable Implementation

        /// <summary>
        /// The parent appends its names first and this adds P followed by the package name, so the
        /// list runs from the top ancestor down.
        /// </summary>
        public void BuildNames(List<string> names)
        {
            // ascend the persistent parent/child references assuming meta 'names' to obtain a 'reference'.
            ((IMetaReferable)Parent).BuildNames(names);
            names.Add("P" + name);
        }

        /// <summary>
        /// The first character selects persistent classes (P), class categories (C) or workspaces
        /// (W), and the rest is the name. An unknown prefix or a name that is not found throws
        /// IxdevexDeReferenceException.
        /// </summary>
        public IMetaReferable DeReferenceSection(string nameSection)
        {
            IMetaReferable reference = null;
            char prefix = nameSection[0];
            string name = nameSection.Substring(1);

            switch (prefix)
            {
                case 'P': reference = PersistentClasses[name]; break;
                case 'C': reference = ClassCategories[name]; break;
                case 'W': reference = FindWorkspace(name); break;
            }
            if (reference == null)
                throw new IxdevexDeReferenceException(null, "index from Package", nameSection);

            return reference;
        }
        #endregion

        /// <summary>
        /// Drops the cached user interface list so the next UserInterfaces read builds it again
        /// with getData true.
        /// </summary>
        internal void NullUserInterfaceCollection()
        {
            userInterfaces = null;
        }
    }
}
