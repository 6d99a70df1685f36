// Generated members of Principal: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Principal.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Principal :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// The only key and the default one. GetKey returns Identification for it, the same value
        /// that Principal.cs uses to look up principals and to match credentials.
        /// </summary>
        public const int IdentificationKey = 0;

        /// <summary>
        /// Passed unchanged to every IndexedList&lt;Principal&gt; built by the Collection methods.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot 1 holds identification, and slots 2 to 5 hold the four child collections. Only slot
        /// 1 goes into messages, as the literal 1 in SetMemberFromMessage and SaveToMessage, so
        /// renumbering must change those too.
        /// </summary>
        private const int slotNum_identification = 1;
        private const int slotNum_sessions = 2;
        private const int slotNum_packageGrants = 3;
        private const int slotNum_permitGrants = 4;
        private const int slotNum_workspaces = 5;

        /// <summary>
        /// The only column this class reads; the save writes the same value through the
        /// "Identification" parameter.
        /// </summary>
        private const string dbColName_identification = "Principal_identification";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Null until SetObjectClass is called. Class, ItsObjectClass, Collection and
        /// SaveToDatabase depend on it, so the class must be registered before any Principal is
        /// loaded, saved or listed.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Each flag set is a single static instance shared by the matching collection of every
        /// Principal, in both the eager and the lazy path.
        /// </summary>
        private static readonly FlagSet SessionsFlagSet = new FlagSet(1024);
        private static readonly FlagSet PackageGrantsFlagSet = new FlagSet(1024);
        private static readonly FlagSet PermitGrantsFlagSet = new FlagSet(1024);
        private static readonly FlagSet WorkspacesFlagSet = new FlagSet(1024);

        /// <summary>
        /// Static: one call sets the class for all Principal instances.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// The static objClass, the same for every instance.
        /// </summary>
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
        /// A fully initialised principal: empty identification and four empty, unloaded
        /// collections. UnauthenticatedPrincipal in Principal.cs builds its principal this way
        /// before adding it.
        /// </summary>
        public Principal() : this(true, true) { }

        // Nested Collections

        private IndexedList<Session> sessions = null;
        private IndexedList<PackageGrant> packageGrants = null;
        private IndexedList<PermitGrant> permitGrants = null;
        private IndexedList<Workspace> workspaces = null;

        /// <summary>
        /// The base constructor receives false for both flags; the real flags reach the base
        /// through this class's InitialiseMembers override.
        /// </summary>
        public Principal(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by the factory methods; it skips InitialiseMembers, so all four collection fields
        /// stay null until their getters load them.
        /// </summary>
        protected Principal(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// Returns a new FlagSet with a fixed value on each read.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(5505024);
            }
        }

        /// <summary>
        /// The instance starts with unset members, which FillFromDatabase then fills from dr.
        /// </summary>
        public static Principal CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Principal instance = new Principal(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Base columns come first; no collection is read here, each one loads when its property is
        /// first used.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            identification = db__.ReadString(dr__, dbColName_identification);
        }

        /// <summary>
        /// The loop repeats while SaveObject sets recorded to true, and the parameters are set
        /// again on each pass. oldVersion is PreviousVersion.VersionNumber if it exists, otherwise
        /// VersionNumber - 1: a principal at version 3 with no previous version saves oldVersion 2
        /// and newVersion 3. Collections are not saved here.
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
                db__.SetParameter("Identification", identification);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Principal CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Principal instance = new Principal(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Only slot 1 is read here; slots 2 to 5 and unknown ones go to the base.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : identification = message__.ReadString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is told false so that the -1 terminator is appended once, after this class's
        /// members, by the top-level call alone.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, identification);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Base members first, then an empty identification; the four collections are created with
        /// getData false, so a new principal does not query the database for children.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                identification = String.Empty;
            }

            if (initCollections__)
            {
                sessions = Session.Collection(this, SessionsFlagSet, slotNum_sessions, false);
                packageGrants = PackageGrant.Collection(this, PackageGrantsFlagSet, slotNum_packageGrants, false);
                permitGrants = PermitGrant.Collection(this, PermitGrantsFlagSet, slotNum_permitGrants, false);
                workspaces = Workspace.Collection(this, WorkspacesFlagSet, slotNum_workspaces, false);
            }
        }

        /// <summary>
        /// Sessions, package grants, permit grants and workspaces are de-persisted in that order,
        /// each from its own collection, and the base only after all four. Each property read may
        /// load its collection first.
        /// </summary>
        public override void DePersist(object context__)
        {

            foreach (Session x in Sessions)
                x.DePersistFrom(Sessions, context__);

            foreach (PackageGrant x in PackageGrants)
                x.DePersistFrom(PackageGrants, context__);

            foreach (PermitGrant x in PermitGrants)
                x.DePersistFrom(PermitGrants, context__);

            foreach (Workspace x in Workspaces)
                x.DePersistFrom(Workspaces, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// Root-first walks check the base before the children and return false if it fails.
        /// Otherwise the base runs after the four collections and its result is discarded, so the
        /// method then always returns true. The collections' own results are ignored either way.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            Sessions.CallTree(callTreeData__, slotNum_sessions);
            PackageGrants.CallTree(callTreeData__, slotNum_packageGrants);
            PermitGrants.CallTree(callTreeData__, slotNum_permitGrants);
            Workspaces.CallTree(callTreeData__, slotNum_workspaces);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Collection slots go through the properties and are loaded on demand, so reading any of
        /// them here can hit the database.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_identification : return Identification;
                case slotNum_sessions : return Sessions;
                case slotNum_packageGrants : return PackageGrants;
                case slotNum_permitGrants : return PermitGrants;
                case slotNum_workspaces : return Workspaces;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Only identification is settable by slot, through its property, so modification is
        /// signalled; collection slots fall to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_identification : Identification = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Raw fields: a collection slot returns null when it was never initialised or loaded.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_identification : return identification;
                case slotNum_sessions : return sessions;
                case slotNum_packageGrants : return packageGrants;
                case slotNum_permitGrants : return permitGrants;
                case slotNum_workspaces : return workspaces;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Sets the field without SetModified or OnModified.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_identification : identification = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A parentless list in slot 0 with FlagSet(1) and no data loaded.
        /// </summary>
        public static IndexedList<Principal> Collection()
        {
            return new IndexedList<Principal>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// A list owned by parent at slot; getData says whether it is filled from the database.
        /// </summary>
        public static IndexedList<Principal> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Principal>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when the parent is not a Domain.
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

        private string identification;

        /// <summary>
        /// Every assignment marks the principal modified, even one that repeats the current value.
        /// </summary>
        public string Identification
        {
            get { return identification; }
            set
            {
                SetModified(); identification = value; OnModified();
            }
        }

        /// <summary>
        /// Built lazily under locker with getData true, so the first read loads the sessions from
        /// the database. The field is returned outside the lock once it is set.
        /// </summary>
        public IndexedList<Session> Sessions
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (sessions == null)
                        sessions = Session.Collection(this, SessionsFlagSet,
                                        slotNum_sessions, true);
                }

                return sessions;
            }
        }

        /// <summary>
        /// Forces the sessions to load before counting them.
        /// </summary>
        public int SessionsCount
        {
            get { return Sessions.Count; }
        }

        /// <summary>
        /// Same lazy, locked load as Sessions, for the package grants in slot 3.
        /// </summary>
        public IndexedList<PackageGrant> PackageGrants
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (packageGrants == null)
                        packageGrants = PackageGrant.Collection(this, PackageGrantsFlagSet,
                                        slotNum_packageGrants, true);
                }

                return packageGrants;
            }
        }

        public int PackageGrantsCount
        {
            get { return PackageGrants.Count; }
        }

        /// <summary>
        /// Same lazy, locked load, for the permit grants in slot 4.
        /// </summary>
        public IndexedList<PermitGrant> PermitGrants
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (permitGrants == null)
                        permitGrants = PermitGrant.Collection(this, PermitGrantsFlagSet,
                                        slotNum_permitGrants, true);
                }

                return permitGrants;
            }
        }

        public int PermitGrantsCount
        {
            get { return PermitGrants.Count; }
        }

        /// <summary>
        /// Lazily loaded under locker. FindNamedWorkspace and FindStartupWorkspace in Principal.cs
        /// scan this list before falling back to the package's.
        /// </summary>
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

        /// <summary>
        /// Reading the count loads the workspaces if needed.
        /// </summary>
        public int WorkspacesCount
        {
            get { return Workspaces.Count; }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Only IdentificationKey is handled here; other key numbers go to the base.
        /// </summary>
        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case IdentificationKey : return Identification;
                default : return base.GetKey(keyNum__);
            }
        }

        /// <summary>
        /// The base text and Identification are joined with AnnotationSeparator.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, Identification);
            }
        }

        public override string DiscriminativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText, Identification);
            }
        }

        #endregion
    }
}
