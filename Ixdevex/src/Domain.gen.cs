// Generated members of Domain: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Domain.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Domain :
        Persistent, IMetaReferable
    {
        #region Key Access Methods

        /// <summary>
        /// Key number 0 is the only key. GetKey maps it to Name, and DefaultKeyNumber makes it the
        /// key that Domain lists built by Collection use by default.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// Both Collection overloads pass these to IndexedList&lt;Domain&gt;. With a single key,
        /// numbered 0, a list of domains is indexed only by name.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers tie each member to its entry in the slot switches, CallTree, DePersist and
        /// the collection factories. SetMemberFromMessage and SaveToMessage repeat 1, 3, 11 and 12
        /// as literal tags, so renumbering a slot means changing those too. Slots 2 and 4 to 10 are
        /// collections and have no column or message tag.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_databases = 2;
        private const int slotNum_holdingDatabase = 3;
        private const int slotNum_environments = 4;
        private const int slotNum_layoutStyles = 5;
        private const int slotNum_principals = 6;
        private const int slotNum_servers = 7;
        private const int slotNum_formats = 8;
        private const int slotNum_targetLanguages = 9;
        private const int slotNum_objectClasses = 10;
        private const int slotNum_ixdevexPackage = 11;
        private const int slotNum_systemEnvironment = 12;

        /// <summary>
        /// FillFromDatabase reads these columns: one for the name and one for each single
        /// reference. The collections have no column, because they are built as lists bound to this
        /// parent and a slot.
        /// </summary>
        private const string dbColName_name = "Domain_name";
        private const string dbColName_holdingDatabase = "Domain_holdingDatabase";
        private const string dbColName_ixdevexPackage = "Domain_ixdevexPackage";
        private const string dbColName_systemEnvironment = "Domain_systemEnvironment";

        #endregion

        #region Class MetaData

        /// <summary>
        /// All Domain instances share this value, which is set through SetObjectClass. Class,
        /// ItsObjectClass, SaveToDatabase and both Collection overloads read it, and they get null
        /// until that call has been made.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Each nested collection gets one flag set, handed to its factory in InitialiseMembers and
        /// in the lazy getter. ObjectClasses has a value of its own, and it is also the one
        /// collection that CallTree walks through TreeCallAssociated instead of its own CallTree.
        /// </summary>
        private static readonly FlagSet DatabasesFlagSet = new FlagSet(1024);
        private static readonly FlagSet EnvironmentsFlagSet = new FlagSet(1024);
        private static readonly FlagSet LayoutStylesFlagSet = new FlagSet(1024);
        private static readonly FlagSet PrincipalsFlagSet = new FlagSet(1024);
        private static readonly FlagSet ServersFlagSet = new FlagSet(1024);
        private static readonly FlagSet FormatsFlagSet = new FlagSet(1024);
        private static readonly FlagSet TargetLanguagesFlagSet = new FlagSet(1024);
        private static readonly FlagSet ObjectClassesFlagSet = new FlagSet(5121);

        /// <summary>
        /// The field is static, so one call sets the metadata for every Domain, whether it exists
        /// already or is created later.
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
        /// Initialises both parts: name becomes empty, and all eight collections are created empty
        /// without a database read.
        /// </summary>
        public Domain() : this(true, true) { }

        // Nested Collections

        private IndexedList<Database> databases = null;
        /// <summary>
        /// The protected constructor leaves these fields null. Each collection property then
        /// creates its list on first access.
        /// </summary>
        private IndexedList<Environment> environments = null;
        private IndexedList<LayoutStyle> layoutStyles = null;
        private IndexedList<Principal> principals = null;
        private IndexedList<Server> servers = null;
        private IndexedList<Format> formats = null;
        private IndexedList<TargetLanguage> targetLanguages = null;
        private IndexedList<ObjectClass> objectClasses = null;

        /// <summary>
        /// The base is built with both flags false, so its members are initialised only once. That
        /// happens when InitialiseMembers calls base.InitialiseMembers with the real flags, before
        /// Domain's own members.
        /// </summary>
        public Domain(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. No member initialisation runs, so the
        /// fields come only from the row or the message, and the collections stay null until their
        /// properties are read.
        /// </summary>
        protected Domain(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// A new FlagSet is built on each read, so each caller gets its own instance.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(5505024);
            }
        }

        public static Domain CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Domain instance = new Domain(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Base columns are read first, then Domain's own. The three references are stored as read,
        /// still unresolved, and the matching properties dereference them on first access.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            holdingDatabase = db__.ReadIReference(dr__, dbColName_holdingDatabase);
            ixdevexPackage = db__.ReadIReference(dr__, dbColName_ixdevexPackage);
            systemEnvironment = db__.ReadIReference(dr__, dbColName_systemEnvironment);
        }

        /// <summary>
        /// Writes only the name and the three references; the nested collections are not saved
        /// here.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // All parameters are set again on each pass, because SaveObject can report recorded as
            // true, which repeats the save. A false return from SaveObject ends the method with
            // false at once. The method returns true only after a pass ends with recorded false.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no previous version, the old version is taken as one below the current: for
                // example, version 5 saves with oldVersion 4. Otherwise the previous version's own
                // number is used, even if the gap is larger.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                // The reference fields are passed as stored, which may be either an unresolved
                // reference or the loaded object.
                db__.SetParameter("HoldingDatabase", holdingDatabase);
                db__.SetParameter("IxdevexPackage", ixdevexPackage);
                db__.SetParameter("SystemEnvironment", systemEnvironment);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Follows the same two steps as CreateFromDatabase: the protected constructor, then
        /// FillFromMessage, which hands each tagged value to SetMemberFromMessage.
        /// </summary>
        public static Domain CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Domain instance = new Domain(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Tags 1, 3, 11 and 12 are Domain's slots for the name and the three references. Every
        /// other tag, including base members and collection slots, goes to the base class, and
        /// length__ is only passed along.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                // Stored unresolved, as with the database columns; the HoldingDatabase getter
                // resolves it later.
                case 3 :
                    holdingDatabase = (IReference)message__.ReadIReference();
                    break;
                case 11 :
                    ixdevexPackage = (IReference)message__.ReadIReference();
                    break;
                case 12 :
                    systemEnvironment = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is called with topLevel false, so the end marker -1 is written only once: after
        /// Domain's members, and only when this is the outermost call. Nested collections are not
        /// written to the message.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            // These tags match the ones SetMemberFromMessage reads back, so the two methods must
            // change together.
            message__.Append(3, holdingDatabase);
            message__.Append(11, ixdevexPackage);
            message__.Append(12, systemEnvironment);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Base members are initialised first. Collections built here pass getData false, so they
        /// start empty without reading the database, unlike the getters, which pass true.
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
                databases = Database.Collection(this, DatabasesFlagSet, slotNum_databases, false);
                environments = Environment.Collection(this, EnvironmentsFlagSet, slotNum_environments, false);
                layoutStyles = LayoutStyle.Collection(this, LayoutStylesFlagSet, slotNum_layoutStyles, false);
                principals = Principal.Collection(this, PrincipalsFlagSet, slotNum_principals, false);
                servers = Server.Collection(this, ServersFlagSet, slotNum_servers, false);
                formats = Format.Collection(this, FormatsFlagSet, slotNum_formats, false);
                targetLanguages = TargetLanguage.Collection(this, TargetLanguagesFlagSet, slotNum_targetLanguages, false);
                objectClasses = ObjectClass.Collection(this, ObjectClassesFlagSet, slotNum_objectClasses, false);
            }
        }

        /// <summary>
        /// Every item of every owned collection is de-persisted from its list, and each single
        /// reference is de-associated, in slot order; the base class runs last. Iterating through
        /// the properties creates any list that is still null with a database read, so stored items
        /// that were not yet loaded are included.
        /// </summary>
        public override void DePersist(object context__)
        {

            foreach (Database x in Databases)
                x.DePersistFrom(Databases, context__);

            // The raw field is passed, so a reference that is not yet resolved is not loaded for
            // this call.
            Persistent.DeAssociate(this, holdingDatabase, slotNum_holdingDatabase);

            foreach (Environment x in Environments)
                x.DePersistFrom(Environments, context__);

            foreach (LayoutStyle x in LayoutStyles)
                x.DePersistFrom(LayoutStyles, context__);

            foreach (Principal x in Principals)
                x.DePersistFrom(Principals, context__);

            foreach (Server x in Servers)
                x.DePersistFrom(Servers, context__);

            foreach (Format x in Formats)
                x.DePersistFrom(Formats, context__);

            foreach (TargetLanguage x in TargetLanguages)
                x.DePersistFrom(TargetLanguages, context__);

            foreach (ObjectClass x in ObjectClasses)
                x.DePersistFrom(ObjectClasses, context__);

            Persistent.DeAssociate(this, ixdevexPackage, slotNum_ixdevexPackage);

            Persistent.DeAssociate(this, systemEnvironment, slotNum_systemEnvironment);

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst, the base is visited first, and a false result stops the walk with false.
        /// Otherwise Domain's members come first and the base last, with its result ignored, so the
        /// method returns true. Owned collections are walked through their own CallTree, while the
        /// single references and ObjectClasses go through TreeCallAssociated. Because the
        /// properties are used, references get resolved and lists get loaded along the way.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            Databases.CallTree(callTreeData__, slotNum_databases);
            callTreeData__.TreeCallAssociated(HoldingDatabase, this, slotNum_holdingDatabase, callTreeData__);
            Environments.CallTree(callTreeData__, slotNum_environments);
            LayoutStyles.CallTree(callTreeData__, slotNum_layoutStyles);
            Principals.CallTree(callTreeData__, slotNum_principals);
            Servers.CallTree(callTreeData__, slotNum_servers);
            Formats.CallTree(callTreeData__, slotNum_formats);
            TargetLanguages.CallTree(callTreeData__, slotNum_targetLanguages);
            callTreeData__.TreeCallAssociated(ObjectClasses, this, slotNum_objectClasses, callTreeData__);
            callTreeData__.TreeCallAssociated(IxdevexPackage, this, slotNum_ixdevexPackage, callTreeData__);
            callTreeData__.TreeCallAssociated(SystemEnvironment, this, slotNum_systemEnvironment, callTreeData__);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Goes through the properties, so a reference slot returns the resolved object and a
        /// collection slot loads its list if needed. GetFieldValue below returns the raw fields
        /// instead.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_databases : return Databases;
                case slotNum_holdingDatabase : return HoldingDatabase;
                case slotNum_environments : return Environments;
                case slotNum_layoutStyles : return LayoutStyles;
                case slotNum_principals : return Principals;
                case slotNum_servers : return Servers;
                case slotNum_formats : return Formats;
                case slotNum_targetLanguages : return TargetLanguages;
                case slotNum_objectClasses : return ObjectClasses;
                case slotNum_ixdevexPackage : return IxdevexPackage;
                case slotNum_systemEnvironment : return SystemEnvironment;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Only the name and the three references can be set here; collection slots fall through to
        /// the base. The casts throw InvalidCastException for a value of another type, and the
        /// setters mark the object modified or record the association.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_holdingDatabase : HoldingDatabase = (Database)value__; break;
                case slotNum_ixdevexPackage : IxdevexPackage = (Package)value__; break;
                case slotNum_systemEnvironment : SystemEnvironment = (Environment)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns raw fields. A reference slot may give an unresolved IReference, and a collection
        /// slot gives null if its list was never created.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_databases : return databases;
                case slotNum_holdingDatabase : return holdingDatabase;
                case slotNum_environments : return environments;
                case slotNum_layoutStyles : return layoutStyles;
                case slotNum_principals : return principals;
                case slotNum_servers : return servers;
                case slotNum_formats : return formats;
                case slotNum_targetLanguages : return targetLanguages;
                case slotNum_objectClasses : return objectClasses;
                case slotNum_ixdevexPackage : return ixdevexPackage;
                case slotNum_systemEnvironment : return systemEnvironment;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes fields directly, with no modification marking and no Associate call, and takes
        /// any IReference for the reference slots.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_holdingDatabase : holdingDatabase = (IReference)value__; break;
                case slotNum_ixdevexPackage : ixdevexPackage = (IReference)value__; break;
                case slotNum_systemEnvironment : systemEnvironment = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// Builds a list with no parent, slot 0 and getData false, so it starts empty and is not
        /// bound to an owner.
        /// </summary>
        public static IndexedList<Domain> Collection()
        {
            return new IndexedList<Domain>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// Used for lists owned by another object; getData chooses whether the list reads its items
        /// from the database.
        /// </summary>
        public static IndexedList<Domain> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Domain>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when there is no parent or the parent is not an Internet.
        /// </summary>
        public Internet ParentInternet
        {
            get
            {
                return Parent as Internet;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        private string name;

        /// <summary>
        /// The object is marked modified before the change and notified after it, even when the new
        /// name equals the old one.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                SetModified(); name = value; OnModified();
            }
        }

        /// <summary>
        /// When the field is still null, the list is created under locker with getData true, so it
        /// is filled from the database. The lock is released before returning, so callers iterate
        /// without holding it.
        /// </summary>
        public IndexedList<Database> Databases
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (databases == null)
                        databases = Database.Collection(this, DatabasesFlagSet,
                                        slotNum_databases, true);
                }

                return databases;
            }
        }

        /// <summary>
        /// Reading the count creates and loads the list if that has not happened yet.
        /// </summary>
        public int DatabasesCount
        {
            get { return Databases.Count; }
        }

        /// <summary>
        /// Holds either an unresolved reference or, once HoldingDatabase has been read, the
        /// Database itself.
        /// </summary>
        private IReference holdingDatabase;

        /// <summary>
        /// When the field is set but is not yet a Database, the result of DeReference(null)
        /// replaces it, so later reads skip the lookup. The cast throws if that result is of
        /// another type, and a null field gives null.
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
                // Associate receives the field by reference, so it can update the field together
                // with the association for this slot.
                Associate(value, ref holdingDatabase, slotNum_holdingDatabase);
            }
        }

        public IndexedList<Environment> Environments
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (environments == null)
                        environments = Environment.Collection(this, EnvironmentsFlagSet,
                                        slotNum_environments, true);
                }

                return environments;
            }
        }

        public int EnvironmentsCount
        {
            get { return Environments.Count; }
        }

        public IndexedList<LayoutStyle> LayoutStyles
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (layoutStyles == null)
                        layoutStyles = LayoutStyle.Collection(this, LayoutStylesFlagSet,
                                        slotNum_layoutStyles, true);
                }

                return layoutStyles;
            }
        }

        public int LayoutStylesCount
        {
            get { return LayoutStyles.Count; }
        }

        public IndexedList<Principal> Principals
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (principals == null)
                        principals = Principal.Collection(this, PrincipalsFlagSet,
                                        slotNum_principals, true);
                }

                return principals;
            }
        }

        public int PrincipalsCount
        {
            get { return Principals.Count; }
        }

        public IndexedList<Server> Servers
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (servers == null)
                        servers = Server.Collection(this, ServersFlagSet,
                                        slotNum_servers, true);
                }

                return servers;
            }
        }

        public int ServersCount
        {
            get { return Servers.Count; }
        }

        public IndexedList<Format> Formats
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (formats == null)
                        formats = Format.Collection(this, FormatsFlagSet,
                                        slotNum_formats, true);
                }

                return formats;
            }
        }

        public int FormatsCount
        {
            get { return Formats.Count; }
        }

        public IndexedList<TargetLanguage> TargetLanguages
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (targetLanguages == null)
                        targetLanguages = TargetLanguage.Collection(this, TargetLanguagesFlagSet,
                                        slotNum_targetLanguages, true);
                }

                return targetLanguages;
            }
        }

        public int TargetLanguagesCount
        {
            get { return TargetLanguages.Count; }
        }

        public IndexedList<ObjectClass> ObjectClasses
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (objectClasses == null)
                        objectClasses = ObjectClass.Collection(this, ObjectClassesFlagSet,
                                        slotNum_objectClasses, true);
                }

                return objectClasses;
            }
        }

        public int ObjectClassesCount
        {
            get { return ObjectClasses.Count; }
        }

        /// <summary>
        /// Follows the same pattern as holdingDatabase: it stays an unresolved reference until
        /// IxdevexPackage resolves it to a Package.
        /// </summary>
        private IReference ixdevexPackage;

        public Package IxdevexPackage
        {
            get
            {

                // Resolve the member if required
                if (!(ixdevexPackage is Package) && ixdevexPackage != null)
                    lock (locker) { ixdevexPackage = ixdevexPackage.DeReference(null); }

                return (Package)ixdevexPackage;
            }
            set
            {
                Associate(value, ref ixdevexPackage, slotNum_ixdevexPackage);
            }
        }

        /// <summary>
        /// Holds a reference to an Environment, which is resolved on the first read of
        /// SystemEnvironment.
        /// </summary>
        private IReference systemEnvironment;

        public Environment SystemEnvironment
        {
            get
            {

                // Resolve the member if required
                if (!(systemEnvironment is Environment) && systemEnvironment != null)
                    lock (locker) { systemEnvironment = systemEnvironment.DeReference(null); }

                return (Environment)systemEnvironment;
            }
            set
            {
                Associate(value, ref systemEnvironment, slotNum_systemEnvironment);
            }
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
