// Generated members of Member: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Member.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Member :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Key numbers that GetKey maps to Name and FriendlyName, so an IndexedList&lt;Member&gt;
        /// made by Collection can index members by either; key 0 is also DefaultKeyNumber.
        /// </summary>
        public const int NameKey = 0;
        public const int FriendlyNameKey = 1;

        /// <summary>
        /// Must equal the count of keys GetKey answers itself (two here); adding a key means a new
        /// constant, a new GetKey case and a larger count.
        /// </summary>
        private const int NumberOfKeys = 2;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers for the four slot switches below; SaveToMessage and SetMemberFromMessage
        /// use the same values as literal tags 1 to 10, so renumbering a slot means changing those
        /// literals too, or a message will fill the wrong field. Slots outside 1 to 10 fall through
        /// to the base class.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_friendlyName = 2;
        private const int slotNum_slot = 3;
        private const int slotNum_actualQuantity = 4;
        private const int slotNum_memberClass = 5;
        private const int slotNum_flagSet = 6;
        private const int slotNum_summary = 7;
        private const int slotNum_remarks = 8;
        private const int slotNum_source = 9;
        private const int slotNum_singularName = 10;

        /// <summary>
        /// Column names read by FillFromDatabase, in the "Class_field" form that ColumnName builds
        /// for a member of class Member.
        /// </summary>
        private const string dbColName_name = "Member_name";
        private const string dbColName_friendlyName = "Member_friendlyName";
        private const string dbColName_slot = "Member_slot";
        private const string dbColName_actualQuantity = "Member_actualQuantity";
        private const string dbColName_memberClass = "Member_memberClass";
        private const string dbColName_flagSet = "Member_flagSet";
        private const string dbColName_summary = "Member_summary";
        private const string dbColName_remarks = "Member_remarks";
        private const string dbColName_source = "Member_source";
        private const string dbColName_singularName = "Member_singularName";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Shared by every Member and null until SetObjectClass runs; Class, ItsObjectClass,
        /// Collection and SaveToDatabase all read it, so it has to be set before any of them is
        /// used.
        /// </summary>
        private static ObjectClass objClass = null;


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
        /// Builds an empty Member with both its scalars and its collections set up by
        /// InitialiseMembers.
        /// </summary>
        public Member() : this(true, true) { }

        /// <summary>
        /// The base constructor gets false, false; setup happens in InitialiseMembers instead,
        /// whose override first runs base.InitialiseMembers with these same flags.
        /// </summary>
        public Member(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage; it skips InitialiseMembers, so the
        /// fields stay null or zero until the matching Fill method sets them.
        /// </summary>
        protected Member(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1081344000);
            }
        }

        /// <summary>
        /// Builds the object around an existing reference and parent, then reads the fields from
        /// the reader's current row.
        /// </summary>
        public static Member CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Member instance = new Member(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base fields are read first, then each column by its name. ActualQuantity and FlagSet
        /// are stored as integers and cast back. MemberClass is kept as a bare reference that the
        /// MemberClass getter resolves later. Summary, remarks and source go through
        /// ReadCoercedString, the other strings through ReadString.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            friendlyName = db__.ReadString(dr__, dbColName_friendlyName);
            slot = db__.ReadInt32(dr__, dbColName_slot);
            actualQuantity = (ItemQuantity)db__.ReadInt32(dr__, dbColName_actualQuantity);
            memberClass = db__.ReadIReference(dr__, dbColName_memberClass);
            flagSet = (FlagSet)db__.ReadInt32(dr__, dbColName_flagSet);
            summary = db__.ReadCoercedString(dr__, dbColName_summary);
            remarks = db__.ReadCoercedString(dr__, dbColName_remarks);
            source = db__.ReadCoercedString(dr__, dbColName_source);
            singularName = db__.ReadString(dr__, dbColName_singularName);
        }

        /// <summary>
        /// Each pass sets every parameter again and calls SaveObject. The loop goes round again
        /// while SaveObject reports recorded as true, and the method returns false as soon as
        /// SaveObject fails.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no PreviousVersion the old version is taken as one less than the current
                // one: for VersionNumber 5 that gives oldVersion 4 and newVersion 5.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("FriendlyName", friendlyName);
                db__.SetParameter("Slot", slot);
                db__.SetParameter("ActualQuantity", (int)actualQuantity);
                // The raw field is passed, not MemberClass, so saving does not dereference a
                // member class that has not been resolved yet.
                db__.SetParameter("MemberClass", memberClass);
                db__.SetParameter("FlagSet", (int)flagSet);
                db__.SetParameter("Summary", summary);
                db__.SetParameter("Remarks", remarks);
                db__.SetParameter("Source", source);
                db__.SetParameter("SingularName", singularName);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Same pattern as CreateFromDatabase: the object is built without initialisation and then
        /// filled from the message's tagged fields.
        /// </summary>
        public static Member CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Member instance = new Member(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Called once for each tagged field read. The case labels repeat the slotNum_ values, and
        /// any other tag, together with its length, goes to the base class.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : friendlyName = message__.ReadString(); break;
                case 3 : slot = message__.ReadInt32(); break;
                case 4 : actualQuantity = (ItemQuantity)message__.ReadInt32(); break;
                // Kept as a reference; the MemberClass getter dereferences it when it is first
                // read.
                case 5 :
                    memberClass = (IReference)message__.ReadIReference();
                    break;
                case 6 : flagSet = (FlagSet)message__.ReadInt32(); break;
                case 7 : summary = message__.ReadCoercedString(); break;
                case 8 : remarks = message__.ReadCoercedString(); break;
                case 9 : source = message__.ReadCoercedString(); break;
                case 10 : singularName = message__.ReadString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is called with topLevel false, so only the outermost call appends the closing
        /// -1, once, after every member is written. Each field is tagged with its slot number,
        /// which is how SetMemberFromMessage sends it back to the right field.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, friendlyName);
            message__.Append(3, slot);
            message__.Append(4, (int)actualQuantity);
            // Appends the raw field, which may still be an unresolved reference.
            message__.Append(5, memberClass);
            message__.Append(6, (int)flagSet);
            message__.Append(7, summary);
            message__.Append(8, remarks);
            message__.Append(9, source);
            message__.Append(10, singularName);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// The strings start empty rather than null. Slot, ActualQuantity, FlagSet and MemberClass
        /// keep their default values (0 or null). Member has no collections, so the second branch
        /// does nothing.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                friendlyName = String.Empty;
                summary = String.Empty;
                remarks = String.Empty;
                source = String.Empty;
                singularName = String.Empty;
            }

            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// The link to the member class is undone before the base class depersists the object.
        /// </summary>
        public override void DePersist(object context__)
        {

            Persistent.DeAssociate(this, memberClass, slotNum_memberClass);

            base.DePersist(context__);
        }

        /// <summary>
        /// When RootFirst is set, the base branch runs first and a false from it stops the call.
        /// The associated member class is then visited through MemberClass, which resolves it.
        /// Otherwise the base runs last and its result is ignored, so the method returns true in
        /// that order.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            callTreeData__.TreeCallAssociated(MemberClass, this, slotNum_memberClass, callTreeData__);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Reads through the properties, so asking for slotNum_memberClass dereferences a stored
        /// reference; GetFieldValue gives the raw fields.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_friendlyName : return FriendlyName;
                case slotNum_slot : return Slot;
                case slotNum_actualQuantity : return ActualQuantity;
                case slotNum_memberClass : return MemberClass;
                case slotNum_flagSet : return FlagSet;
                case slotNum_summary : return Summary;
                case slotNum_remarks : return Remarks;
                case slotNum_source : return Source;
                case slotNum_singularName : return SingularName;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Writes through the setters, so SetModified and OnModified run and the member class goes
        /// through Associate. That slot takes only a PersistentClass or null: the cast fails on any
        /// other value.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_friendlyName : FriendlyName = ValueOf<string>(value__); break;
                case slotNum_slot : Slot = ValueOf<int>(value__); break;
                case slotNum_actualQuantity : ActualQuantity = ValueOf<ItemQuantity>(value__); break;
                case slotNum_memberClass : MemberClass = (PersistentClass)value__; break;
                case slotNum_flagSet : FlagSet = ValueOf<FlagSet>(value__); break;
                case slotNum_summary : Summary = ValueOf<string>(value__); break;
                case slotNum_remarks : Remarks = ValueOf<string>(value__); break;
                case slotNum_source : Source = ValueOf<string>(value__); break;
                case slotNum_singularName : SingularName = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns the stored fields as they are, so memberClass may come back as an unresolved
        /// IReference rather than a PersistentClass.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_friendlyName : return friendlyName;
                case slotNum_slot : return slot;
                case slotNum_actualQuantity : return actualQuantity;
                case slotNum_memberClass : return memberClass;
                case slotNum_flagSet : return flagSet;
                case slotNum_summary : return summary;
                case slotNum_remarks : return remarks;
                case slotNum_source : return source;
                case slotNum_singularName : return singularName;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Sets the fields directly, with no SetModified, OnModified or Associate call, unlike
        /// SetMemberValue.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_friendlyName : friendlyName = ValueOf<string>(value__); break;
                case slotNum_slot : slot = ValueOf<int>(value__); break;
                case slotNum_actualQuantity : actualQuantity = ValueOf<ItemQuantity>(value__); break;
                case slotNum_memberClass : memberClass = (IReference)value__; break;
                case slotNum_flagSet : flagSet = ValueOf<FlagSet>(value__); break;
                case slotNum_summary : summary = ValueOf<string>(value__); break;
                case slotNum_remarks : remarks = ValueOf<string>(value__); break;
                case slotNum_source : source = ValueOf<string>(value__); break;
                case slotNum_singularName : singularName = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// An unparented list of Members indexed by NumberOfKeys keys, Name by default, with slot 0
        /// and getData false.
        /// </summary>
        public static IndexedList<Member> Collection()
        {
            return new IndexedList<Member>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// A list owned by parent at the given slot; getData, flags and the keys are passed on to
        /// IndexedList unchanged.
        /// </summary>
        public static IndexedList<Member> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Member>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                // The setters here and below mark the object modified before assigning and call
                // OnModified after, even when the new value equals the old one.
                SetModified(); name = value; OnModified();
            }
        }

        private string friendlyName;

        public string FriendlyName
        {
            get { return friendlyName; }
            set
            {
                SetModified(); friendlyName = value; OnModified();
            }
        }

        private int slot;

        public int Slot
        {
            get { return slot; }
            set
            {
                SetModified(); slot = value; OnModified();
            }
        }

        private ItemQuantity actualQuantity;

        public ItemQuantity ActualQuantity
        {
            get { return actualQuantity; }
            set
            {
                SetModified(); actualQuantity = value; OnModified();
            }
        }

        private IReference memberClass;

        /// <summary>
        /// Resolves lazily: a field that is still a reference is dereferenced under the lock and
        /// replaced by the result, so later reads return it without dereferencing again. A null
        /// field stays null.
        /// </summary>
        public PersistentClass MemberClass
        {
            get
            {

                // Resolve the member if required
                if (!(memberClass is PersistentClass) && memberClass != null)
                    lock (locker) { memberClass = memberClass.DeReference(null); }

                return (PersistentClass)memberClass;
            }
            set
            {
                // Associate updates the field through ref and records the link at
                // slotNum_memberClass, the same slot DePersist passes to DeAssociate.
                Associate(value, ref memberClass, slotNum_memberClass);
            }
        }

        private FlagSet flagSet;

        public FlagSet FlagSet
        {
            get { return flagSet; }
            set
            {
                SetModified(); flagSet = value; OnModified();
            }
        }

        private string summary;

        public string Summary
        {
            get { return summary; }
            set
            {
                SetModified(); summary = value; OnModified();
            }
        }

        private string remarks;

        public string Remarks
        {
            get { return remarks; }
            set
            {
                SetModified(); remarks = value; OnModified();
            }
        }

        private string source;

        public string Source
        {
            get { return source; }
            set
            {
                SetModified(); source = value; OnModified();
            }
        }

        private string singularName;

        public string SingularName
        {
            get { return singularName; }
            set
            {
                SetModified(); singularName = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Key 0 gives Name and key 1 gives FriendlyName; any other number goes to the base class.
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
        /// The base text and FriendlyName joined by AnnotationSeparator.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, FriendlyName);
            }
        }

        /// <summary>
        /// As NominativeText, but with Name placed before FriendlyName.
        /// </summary>
        public override string DiscriminativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText, Name, FriendlyName);
            }
        }

        #endregion
    }
}
