// Generated members of Database: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Database.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Database :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// GetKey maps key number 0 to Name. Because it equals DefaultKeyNumber, collections built
        /// by Collection are keyed by name unless a caller picks another key.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// The IndexedList constructors in Collection receive NumberOfKeys and DefaultKeyNumber;
        /// with one key, only key 0 is handled here.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers 1 to 9 are the shared index for GetMemberValue, SetMemberValue,
        /// GetFieldValue and SetFieldValue. SetMemberFromMessage and SaveToMessage write the same
        /// numbers as literals, so renumbering a slot here means changing those literals too;
        /// otherwise a value read from a message lands in the wrong field. Any slot not listed here
        /// is passed to the base class.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_connectString = 2;
        private const int slotNum_databaseType = 3;
        private const int slotNum_createdOnServer = 4;
        private const int slotNum_queryTimeout = 5;
        private const int slotNum_lockingQueryTimeout = 6;
        private const int slotNum_queryRetries = 7;
        private const int slotNum_lockingQueryRetries = 8;
        private const int slotNum_order = 9;

        /// <summary>
        /// FillFromDatabase reads these column names. SaveToDatabase uses its own parameter names
        /// ("Name", "ConnectString" and so on), so the two lists must be kept in step by hand when
        /// a member is added or renamed.
        /// </summary>
        private const string dbColName_name = "Database_name";
        private const string dbColName_connectString = "Database_connectString";
        private const string dbColName_databaseType = "Database_databaseType";
        private const string dbColName_createdOnServer = "Database_createdOnServer";
        private const string dbColName_queryTimeout = "Database_queryTimeout";
        private const string dbColName_lockingQueryTimeout = "Database_lockingQueryTimeout";
        private const string dbColName_queryRetries = "Database_queryRetries";
        private const string dbColName_lockingQueryRetries = "Database_lockingQueryRetries";
        private const string dbColName_order = "Database_order";

        #endregion

        #region Class MetaData

        /// <summary>
        /// One class descriptor is shared by every Database instance. It stays null until
        /// SetObjectClass runs, so Class, ItsObjectClass, SaveToDatabase and both Collection
        /// overloads see null before that call.
        /// </summary>
        private static ObjectClass objClass = null;


        /// <summary>
        /// Replaces the descriptor for all instances at once, including ones already created.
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

        public Database() : this(true, true) { }

        /// <summary>
        /// The base is built with both flags false; InitialiseMembers then calls
        /// base.InitialiseMembers with the real flags, so base members are initialised once,
        /// through the override chain.
        /// </summary>
        public Database(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It skips InitialiseMembers, so name
        /// and connectString stay null until the row or message fills them.
        /// </summary>
        protected Database(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// Builds a new FlagSet from a fixed value on every call, so callers never share one
        /// instance.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(5505024);
            }
        }

        /// <summary>
        /// The db argument supplies the Read helpers, and dr must already be positioned on the row
        /// to read.
        /// </summary>
        public static Database CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Database instance = new Database(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Base fields are filled first, then each column is read by name straight into the fields,
        /// skipping the setters and their modification marking. The databaseType cast goes through
        /// DatabaseType's int conversion, which throws ArgumentOutOfRangeException for a stored
        /// ordinal outside 0 to 4.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            connectString = db__.ReadString(dr__, dbColName_connectString);
            databaseType = (DatabaseType)db__.ReadInt32(dr__, dbColName_databaseType);
            createdOnServer = db__.ReadBoolean(dr__, dbColName_createdOnServer);
            queryTimeout = db__.ReadInt32(dr__, dbColName_queryTimeout);
            lockingQueryTimeout = db__.ReadInt32(dr__, dbColName_lockingQueryTimeout);
            queryRetries = db__.ReadInt32(dr__, dbColName_queryRetries);
            lockingQueryRetries = db__.ReadInt32(dr__, dbColName_lockingQueryRetries);
            order = db__.ReadInt32(dr__, dbColName_order);
        }

        /// <summary>
        /// Each pass sets every parameter again and calls SaveObject. The method returns false as
        /// soon as SaveObject fails, and loops for as long as SaveObject reports recorded as true.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With a previous version the old number is taken from it; without one it is
                // derived, e.g. VersionNumber 5 gives oldVersion 4.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("ConnectString", connectString);
                // The implicit conversion to int sends the ordinal, e.g. Sql2005 is stored as 4.
                db__.SetParameter("DatabaseType", (int)databaseType);
                db__.SetParameter("CreatedOnServer", createdOnServer);
                db__.SetParameter("QueryTimeout", queryTimeout);
                db__.SetParameter("LockingQueryTimeout", lockingQueryTimeout);
                db__.SetParameter("QueryRetries", queryRetries);
                db__.SetParameter("LockingQueryRetries", lockingQueryRetries);
                db__.SetParameter("Order", order);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Same path as CreateFromDatabase, but the fields come from a message; FillFromMessage is
        /// expected to reach SetMemberFromMessage for each slot.
        /// </summary>
        public static Database CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Database instance = new Database(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Each case must read the same type that SaveToMessage appended for that slot, or the
        /// message stream falls out of step. length__ is only used by the base class, for slots
        /// this class does not own.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : connectString = message__.ReadString(); break;
                case 3 : databaseType = (DatabaseType)message__.ReadInt32(); break;
                case 4 : createdOnServer = message__.ReadBoolean(); break;
                case 5 : queryTimeout = message__.ReadInt32(); break;
                case 6 : lockingQueryTimeout = message__.ReadInt32(); break;
                case 7 : queryRetries = message__.ReadInt32(); break;
                case 8 : lockingQueryRetries = message__.ReadInt32(); break;
                case 9 : order = message__.ReadInt32(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base part is written with topLevel false, so it adds no end marker; only the
        /// outermost call appends -1 after this class's slots 1 to 9.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, connectString);
            message__.Append(3, (int)databaseType);
            message__.Append(4, createdOnServer);
            message__.Append(5, queryTimeout);
            message__.Append(6, lockingQueryTimeout);
            message__.Append(7, queryRetries);
            message__.Append(8, lockingQueryRetries);
            message__.Append(9, order);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Only the two strings are set, to empty. The other scalars keep their defaults: 0, false,
        /// and DatabaseType ordinal 0, which is _undefined_. The collections block is empty because
        /// this class has none.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                connectString = String.Empty;
            }

            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// There is no own state to release, so this only forwards to the base class.
        /// </summary>
        public override void DePersist(object context__)
        {

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst, the base branch runs first and a false result stops the walk. Otherwise
        /// the base runs last, its result is ignored and the method returns true. No child slots
        /// are visited in between.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;


            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Reads through the properties, so any getter logic applies; GetFieldValue reads the
        /// fields directly. Values come back boxed, with DatabaseType as the struct, not its int.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_connectString : return ConnectString;
                case slotNum_databaseType : return DatabaseType;
                case slotNum_createdOnServer : return CreatedOnServer;
                case slotNum_queryTimeout : return QueryTimeout;
                case slotNum_lockingQueryTimeout : return LockingQueryTimeout;
                case slotNum_queryRetries : return QueryRetries;
                case slotNum_lockingQueryRetries : return LockingQueryRetries;
                case slotNum_order : return Order;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Writes through the setters, so SetModified and OnModified run for every slot set here.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_connectString : ConnectString = ValueOf<string>(value__); break;
                case slotNum_databaseType : DatabaseType = ValueOf<DatabaseType>(value__); break;
                case slotNum_createdOnServer : CreatedOnServer = ValueOf<bool>(value__); break;
                case slotNum_queryTimeout : QueryTimeout = ValueOf<int>(value__); break;
                case slotNum_lockingQueryTimeout : LockingQueryTimeout = ValueOf<int>(value__); break;
                case slotNum_queryRetries : QueryRetries = ValueOf<int>(value__); break;
                case slotNum_lockingQueryRetries : LockingQueryRetries = ValueOf<int>(value__); break;
                case slotNum_order : Order = ValueOf<int>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_connectString : return connectString;
                case slotNum_databaseType : return databaseType;
                case slotNum_createdOnServer : return createdOnServer;
                case slotNum_queryTimeout : return queryTimeout;
                case slotNum_lockingQueryTimeout : return lockingQueryTimeout;
                case slotNum_queryRetries : return queryRetries;
                case slotNum_lockingQueryRetries : return lockingQueryRetries;
                case slotNum_order : return order;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes the fields directly, with no SetModified or OnModified. Use SetMemberValue when a
        /// change must be tracked.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_connectString : connectString = ValueOf<string>(value__); break;
                case slotNum_databaseType : databaseType = ValueOf<DatabaseType>(value__); break;
                case slotNum_createdOnServer : createdOnServer = ValueOf<bool>(value__); break;
                case slotNum_queryTimeout : queryTimeout = ValueOf<int>(value__); break;
                case slotNum_lockingQueryTimeout : lockingQueryTimeout = ValueOf<int>(value__); break;
                case slotNum_queryRetries : queryRetries = ValueOf<int>(value__); break;
                case slotNum_lockingQueryRetries : lockingQueryRetries = ValueOf<int>(value__); break;
                case slotNum_order : order = ValueOf<int>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// Builds an unparented collection with slot 0 and getData false, keyed like the other
        /// overload. It passes ItsObjectClass, so SetObjectClass must have run first.
        /// </summary>
        public static IndexedList<Database> Collection()
        {
            return new IndexedList<Database>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        public static IndexedList<Database> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Database>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Because of the as cast, this is null when there is no parent or the parent is not a
        /// Domain.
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

        public string Name
        {
            get { return name; }
            set
            {
                // SetModified runs before the assignment and OnModified after it. No comparison is
                // made, so assigning the current value still marks the object modified. Every
                // property setter below follows this pattern.
                SetModified(); name = value; OnModified();
            }
        }

        private string connectString;

        public string ConnectString
        {
            get { return connectString; }
            set
            {
                SetModified(); connectString = value; OnModified();
            }
        }

        private DatabaseType databaseType;

        public DatabaseType DatabaseType
        {
            get { return databaseType; }
            set
            {
                SetModified(); databaseType = value; OnModified();
            }
        }

        private bool createdOnServer;

        public bool CreatedOnServer
        {
            get { return createdOnServer; }
            set
            {
                SetModified(); createdOnServer = value; OnModified();
            }
        }

        private int queryTimeout;

        public int QueryTimeout
        {
            get { return queryTimeout; }
            set
            {
                SetModified(); queryTimeout = value; OnModified();
            }
        }

        private int lockingQueryTimeout;

        public int LockingQueryTimeout
        {
            get { return lockingQueryTimeout; }
            set
            {
                SetModified(); lockingQueryTimeout = value; OnModified();
            }
        }

        private int queryRetries;

        public int QueryRetries
        {
            get { return queryRetries; }
            set
            {
                SetModified(); queryRetries = value; OnModified();
            }
        }

        private int lockingQueryRetries;

        public int LockingQueryRetries
        {
            get { return lockingQueryRetries; }
            set
            {
                SetModified(); lockingQueryRetries = value; OnModified();
            }
        }

        private int order;

        public int Order
        {
            get { return order; }
            set
            {
                SetModified(); order = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Only key 0 is answered here, with Name; any other key number goes to the base class.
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
        /// The base text and Name are joined with AnnotationSeparator through Utl.Join;
        /// DiscriminativeText below builds its text the same way.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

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
