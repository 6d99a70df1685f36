// Generated members of Server: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Server.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Server :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Key number 0 makes GetKey return HostName. With NumberOfKeys 1 and DefaultKeyNumber 0 it
        /// is the only key and also the default, and both Collection overloads pass these values to
        /// IndexedList.
        /// </summary>
        public const int HostNameKey = 0;

        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// These slot numbers drive the switches below. SetMemberFromMessage matches the literal 1
        /// and SaveToMessage appends with the literal 1, so changing slotNum_hostName alone would
        /// put it out of step with them.
        /// </summary>
        private const int slotNum_hostName = 1;
        private const int slotNum_servicedPackages = 2;

        /// <summary>
        /// FillFromDatabase reads this column, but SaveToDatabase passes the same value under the
        /// parameter name "HostName".
        /// </summary>
        private const string dbColName_hostName = "Server_hostName";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Every Server shares this field, and it stays null until SetObjectClass runs. Class,
        /// ItsObjectClass, both Collection overloads and the SaveObject call all read it, so it has
        /// to be set before any of them is used.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Every Server's serviced-package collection gets this one flag set, both when
        /// InitialiseMembers builds the collection and when the ServicedPackages getter builds it.
        /// </summary>
        private static readonly FlagSet ServicedPackagesFlagSet = new FlagSet(1024);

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

        public Server() : this(true, true) { }

        // Nested Collections

        private IndexedList<ServicedPackage> servicedPackages = null;

        /// <summary>
        /// The base gets false, false, and InitialiseMembers then runs the base initialisation and
        /// this class's own with the caller's flags.
        /// </summary>
        public Server(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// CreateFromDatabase and CreateFromMessage use this constructor. It skips
        /// InitialiseMembers, so hostName stays null until it is filled, and servicedPackages stays
        /// null until the ServicedPackages getter creates it with getData true.
        /// </summary>
        protected Server(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // Each read builds a new FlagSet, so changes to a returned set don't reach later
                // reads.
                return new FlagSet(5505024);
            }
        }

        public static Server CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Server instance = new Server(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            // The base reads its own columns first, then hostName is read from its column.
            base.FillFromDatabase(db__, dr__);

            hostName = db__.ReadString(dr__, dbColName_hostName);
        }

        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // Each pass sets every parameter again and calls SaveObject. The loop repeats while
            // SaveObject reports recorded as true, and a false return from SaveObject ends the
            // method with false at once.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // Without a previous version, the old version is one below the current one:
                // VersionNumber 5 gives oldVersion 4. Otherwise it is the previous version's own
                // number.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("HostName", hostName);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Server CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Server instance = new Server(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // Only slot 1 is read here, since the serviced packages are not written to the
            // message. Any other slot goes to the base.
            switch (slot__)
            {
                // Set all the fields

                case 1 : hostName = message__.ReadString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, hostName);

            // The base was called with false, so -1 is appended once, by the outermost call, after
            // this class's member.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// With initCollections the collection is created with getData false, unlike the lazy
        /// creation in ServicedPackages, which passes true.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                hostName = String.Empty;
            }

            if (initCollections__)
            {
                servicedPackages = ServicedPackage.Collection(this, ServicedPackagesFlagSet, slotNum_servicedPackages, false);
            }
        }

        public override void DePersist(object context__)
        {

            // Each serviced package is detached from the collection before the base de-persists
            // the server. Reading the ServicedPackages property here creates the collection if it
            // is still null.
            foreach (ServicedPackage x in ServicedPackages)
                x.DePersistFrom(ServicedPackages, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// The collection is visited between base calls. With RootFirst the base runs first, and a
        /// false result stops the walk. Otherwise the base runs after the collection, its result is
        /// ignored and the method returns true.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            ServicedPackages.CallTree(callTreeData__, slotNum_servicedPackages);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// This goes through the properties, so slot 2 may create and load the collection.
        /// GetFieldValue returns the raw fields, where servicedPackages may still be null.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_hostName : return HostName;
                case slotNum_servicedPackages : return ServicedPackages;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Slot 1 goes through the HostName setter, which marks the object modified. Slot 2 has no
        /// setter and falls through to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_hostName : HostName = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_hostName : return hostName;
                case slotNum_servicedPackages : return servicedPackages;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// This writes the field directly, without SetModified or OnModified, unlike
        /// SetMemberValue.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_hostName : hostName = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<Server> Collection()
        {
            // This collection has no parent, slot 0 and no data fetch, and is keyed by
            // HostNameKey.
            return new IndexedList<Server>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        public static IndexedList<Server> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Server>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// This is null when there is no parent or the parent is not a Domain.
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

        private string hostName;

        public string HostName
        {
            get { return hostName; }
            set
            {
                // SetModified runs before the field changes, and OnModified runs after it.
                SetModified(); hostName = value; OnModified();
            }
        }

        public IndexedList<ServicedPackage> ServicedPackages
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    // The null check and the creation sit inside the lock, so concurrent first
                    // reads create the collection only once. The return is outside the lock.
                    if (servicedPackages == null)
                        servicedPackages = ServicedPackage.Collection(this, ServicedPackagesFlagSet,
                                        slotNum_servicedPackages, true);
                }

                return servicedPackages;
            }
        }

        public int ServicedPackagesCount
        {
            // Reading the count goes through ServicedPackages, so it may create and load the
            // collection first.
            get { return ServicedPackages.Count; }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Key 0 returns HostName, and any other key number goes to the base.
        /// </summary>
        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case HostNameKey : return HostName;
                default : return base.GetKey(keyNum__);
            }
        }

        #endregion
    }
}
