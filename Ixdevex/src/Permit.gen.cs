// Generated members of Permit: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Permit.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Permit :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Key number under which GetKey returns Name. It is the only key (NumberOfKeys is 1) and
        /// also the default one, and every IndexedList built by Collection receives it.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// Both values are passed unchanged to every IndexedList&lt;Permit&gt; constructor in the
        /// Collection methods.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot 1 carries name through messages and the slot switches; the message code uses the
        /// literal 1, so renumbering must change both. Slot 2 has no column or message entry and is
        /// only passed to the allowance collection and to CallTree.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_allowances = 2;

        /// <summary>
        /// Column that FillFromDatabase reads; SaveToDatabase writes the same value through the
        /// "Name" parameter instead.
        /// </summary>
        private const string dbColName_name = "Permit_name";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Stays null until SetObjectClass runs. Class, ItsObjectClass, Collection and
        /// SaveToDatabase all read it, so SetObjectClass must come before any of them.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// One static instance is shared by the allowances collection of every Permit, whether it
        /// was created eagerly or lazily.
        /// </summary>
        private static readonly FlagSet AllowancesFlagSet = new FlagSet(1024);

        /// <summary>
        /// Static, so the class set here applies to all Permit instances at once.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Returns the same static objClass as ItsObjectClass, whatever the instance.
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
        /// Initialises both scalars and collections, so a new Permit starts with an empty name and
        /// an empty, unloaded allowances list.
        /// </summary>
        public Permit() : this(true, true) { }

        // Nested Collections

        private IndexedList<Allowance> allowances = null;

        /// <summary>
        /// Passes false to the base constructor and hands the real flags to InitialiseMembers,
        /// whose override passes them on to base.InitialiseMembers.
        /// </summary>
        public Permit(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage; it skips InitialiseMembers, so
        /// allowances stays null until the Allowances getter loads it from the database.
        /// </summary>
        protected Permit(Reference thisObj, IReference parentObj)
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
                return new FlagSet(1079246848);
            }
        }

        /// <summary>
        /// The protected constructor leaves members unset, and FillFromDatabase fills them from the
        /// current row of dr.
        /// </summary>
        public static Permit CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Permit instance = new Permit(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Base columns are read first, then Permit_name; allowances are not read here.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
        }

        /// <summary>
        /// The whole parameter set is written again on each pass, and the loop repeats while
        /// SaveObject sets recorded to true. oldVersion uses PreviousVersion's number when there is
        /// one, otherwise VersionNumber - 1: VersionNumber 5 with no previous version gives 4 and
        /// 5. Returns false as soon as SaveObject fails.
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

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Permit CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Permit instance = new Permit(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Only slot 1 (name) is read here; slot 2 and all unknown slots go to the base, and
        /// length__ is not used for name.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is told false, so only the outermost call, with topLevel__ true, appends the
        /// closing -1 after all members, base ones included.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Base first; the name becomes an empty string, not null, and the collection is created
        /// with getData false, so nothing is loaded from the database.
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
                allowances = Allowance.Collection(this, AllowancesFlagSet, slotNum_allowances, false);
            }
        }

        /// <summary>
        /// Each allowance is de-persisted from the Allowances collection before the base runs;
        /// reading Allowances can load it from the database first.
        /// </summary>
        public override void DePersist(object context__)
        {

            foreach (Allowance x in Allowances)
                x.DePersistFrom(Allowances, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst the base goes first and a false result stops the walk. Otherwise the base
        /// runs after the allowances and its result is ignored, so the method then always returns
        /// true.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            Allowances.CallTree(callTreeData__, slotNum_allowances);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Goes through the properties, so slot 2 triggers the lazy database load of the
        /// allowances.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_allowances : return Allowances;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Goes through the Name setter, so modification is signalled; slot 2 has no case and falls
        /// to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns the raw fields, so slot 2 may yield null when the allowances were never loaded.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_allowances : return allowances;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes the field directly, skipping SetModified and OnModified.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A top-level list: no parent, FlagSet(1), slot 0, and no data loaded.
        /// </summary>
        public static IndexedList<Permit> Collection()
        {
            return new IndexedList<Permit>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// A list nested under parent in the given slot; getData decides whether its contents come
        /// from the database.
        /// </summary>
        public static IndexedList<Permit> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Permit>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when the parent is missing or is not an Environment.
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

        private string name;

        /// <summary>
        /// SetModified comes before the assignment and OnModified after it, with no check that the
        /// value changed, so assigning the same name still marks the object modified.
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
        /// Created under locker so that concurrent first reads build only one list. Unlike
        /// InitialiseMembers it passes getData true, so the list is filled from the database.
        /// </summary>
        public IndexedList<Allowance> Allowances
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (allowances == null)
                        allowances = Allowance.Collection(this, AllowancesFlagSet,
                                        slotNum_allowances, true);
                }

                return allowances;
            }
        }

        /// <summary>
        /// Reading the count forces the allowances to load if they have not been.
        /// </summary>
        public int AllowancesCount
        {
            get { return Allowances.Count; }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Any key number other than NameKey goes to the base.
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
        /// The base text and Name are joined with AnnotationSeparator.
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
