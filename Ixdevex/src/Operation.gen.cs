// Generated members of Operation: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Operation.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Operation :
        Persistent, IOrderable
    {
        #region Key Access Methods

        /// <summary>
        /// NameKey and FriendlyNameKey are the key numbers that GetKey switches on. Key 0 returns
        /// Name and key 1 returns FriendlyName, and any other number goes to the base class.
        /// </summary>
        public const int NameKey = 0;
        public const int FriendlyNameKey = 1;

        /// <summary>
        /// Both Collection overloads pass NumberOfKeys to IndexedList. Its value 2 matches the two
        /// key cases in GetKey, so adding a key means raising it and adding a case there.
        /// DefaultKeyNumber 0 makes NameKey the default key of the list.
        /// </summary>
        private const int NumberOfKeys = 2;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// These slot numbers are used by GetMemberValue, SetMemberValue, GetFieldValue and
        /// SetFieldValue. SetMemberFromMessage and SaveToMessage write the same numbers 1 to 9 as
        /// literals, so renumbering a slot here also means changing those literals, or messages
        /// would fill the wrong fields.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_friendlyName = 2;
        private const int slotNum_operationVisibility = 3;
        private const int slotNum_standardOperation = 4;
        private const int slotNum_collective = 5;
        private const int slotNum_executesInUi = 6;
        private const int slotNum_shortcutKey = 7;
        private const int slotNum_order = 8;
        private const int slotNum_summary = 9;

        /// <summary>
        /// FillFromDatabase reads these column names. SaveToDatabase sets parameters under other
        /// names ("Name", "FriendlyName", …), so changing a column name does not change the save
        /// parameters.
        /// </summary>
        private const string dbColName_name = "Operation_name";
        private const string dbColName_friendlyName = "Operation_friendlyName";
        private const string dbColName_operationVisibility = "Operation_operationVisibility";
        private const string dbColName_standardOperation = "Operation_standardOperation";
        private const string dbColName_collective = "Operation_collective";
        private const string dbColName_executesInUi = "Operation_executesInUi";
        private const string dbColName_shortcutKey = "Operation_shortcutKey";
        private const string dbColName_order = "Operation_order";
        private const string dbColName_summary = "Operation_summary";

        #endregion

        #region Class MetaData

        /// <summary>
        /// The class object is one static value shared by every Operation. It stays null until
        /// SetObjectClass runs, and Class, ItsObjectClass, Collection and SaveToDatabase all read
        /// it.
        /// </summary>
        private static ObjectClass objClass = null;


        /// <summary>
        /// Until this is called, Class and ItsObjectClass return null, Collection builds lists with
        /// a null class, and SaveObject receives null.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Every instance returns the same static objClass, whatever instance it is asked on.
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

        public Operation() : this(true, true) { }

        /// <summary>
        /// The base constructor gets false, false so it initialises nothing itself.
        /// InitialiseMembers then runs the override chain with the caller's flags, and each level
        /// calls its base first, so every level is initialised once, in base-to-derived order.
        /// </summary>
        public Operation(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// CreateFromDatabase and CreateFromMessage use this constructor. It skips
        /// InitialiseMembers because the fields are filled from the row or message straight
        /// afterwards.
        /// </summary>
        protected Operation(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // A new FlagSet is built on each read, so changing the returned set does not
                // affect later reads.
                return new FlagSet(1081344000);
            }
        }

        /// <summary>
        /// FillFromDatabase reads from the row that dr is on now, so the caller must have moved the
        /// reader onto the wanted row first.
        /// </summary>
        public static Operation CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Operation instance = new Operation(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            // The base fields are read before this class's columns.
            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            friendlyName = db__.ReadString(dr__, dbColName_friendlyName);
            // The stored integer is cast straight to the enum, so any integer in the column
            // becomes an OperationVisibility value without a check.
            operationVisibility = (OperationVisibility)db__.ReadInt32(dr__, dbColName_operationVisibility);
            standardOperation = db__.ReadBoolean(dr__, dbColName_standardOperation);
            collective = db__.ReadBoolean(dr__, dbColName_collective);
            executesInUi = db__.ReadBoolean(dr__, dbColName_executesInUi);
            shortcutKey = db__.ReadInt32(dr__, dbColName_shortcutKey);
            order = db__.ReadInt32(dr__, dbColName_order);
            summary = db__.ReadCoercedString(dr__, dbColName_summary);
        }

        /// <summary>
        /// Every parameter is set again inside the loop before each SaveObject call, and the loop
        /// repeats while SaveObject reports recorded as true. A failed SaveObject returns false at
        /// once; only a pass that ends with recorded false leads to true.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // oldVersion is the previous version's number when there is one, otherwise
                // VersionNumber - 1. For example, VersionNumber 5 with no PreviousVersion gives
                // oldVersion 4 and newVersion 5.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("FriendlyName", friendlyName);
                // The enum is saved as its int, matching the ReadInt32 cast in FillFromDatabase.
                db__.SetParameter("OperationVisibility", (int)operationVisibility);
                db__.SetParameter("StandardOperation", standardOperation);
                db__.SetParameter("Collective", collective);
                db__.SetParameter("ExecutesInUi", executesInUi);
                db__.SetParameter("ShortcutKey", shortcutKey);
                db__.SetParameter("Order", order);
                db__.SetParameter("Summary", summary);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Operation CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Operation instance = new Operation(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // Slots 1 to 9 read the field written under the same slot by SaveToMessage, using the
            // same reader type. Any other slot, with its length, goes to the base class.
            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : friendlyName = message__.ReadString(); break;
                case 3 : operationVisibility = (OperationVisibility)message__.ReadInt32(); break;
                case 4 : standardOperation = message__.ReadBoolean(); break;
                case 5 : collective = message__.ReadBoolean(); break;
                case 6 : executesInUi = message__.ReadBoolean(); break;
                case 7 : shortcutKey = message__.ReadInt32(); break;
                case 8 : order = message__.ReadInt32(); break;
                case 9 : summary = message__.ReadCoercedString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base call always gets false. Only the call with topLevel__ true appends -1, once,
        /// after every slot of this class has been written.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            // Fields are appended in slot order, each under the same number that
            // SetMemberFromMessage reads back.
            message__.Append(2, friendlyName);
            message__.Append(3, (int)operationVisibility);
            message__.Append(4, standardOperation);
            message__.Append(5, collective);
            message__.Append(6, executesInUi);
            message__.Append(7, shortcutKey);
            message__.Append(8, order);
            message__.Append(9, summary);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// The base members are initialised first. The three strings start as String.Empty rather
        /// than null. The bools, ints and enum keep their defaults (false, 0 and the enum value 0).
        /// Operation has no collections, so initCollections__ adds nothing here.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                friendlyName = String.Empty;
                summary = String.Empty;
            }

            if (initCollections__)
            {
            }
        }

        public override void DePersist(object context__)
        {

            // Operation owns no nested collections, so only the base class has anything to
            // release.
            base.DePersist(context__);
        }

        /// <summary>
        /// When RootFirst is true, the base is visited first and a false result stops the walk.
        /// When it is false, the base is visited last and its result is ignored. With no child
        /// collections to visit, true is returned unless the root-first base call fails.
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
        /// The public properties are read here, while GetFieldValue reads the backing fields. The
        /// results are boxed objects, and the enum comes back as OperationVisibility, not int.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_friendlyName : return FriendlyName;
                case slotNum_operationVisibility : return OperationVisibility;
                case slotNum_standardOperation : return StandardOperation;
                case slotNum_collective : return Collective;
                case slotNum_executesInUi : return ExecutesInUi;
                case slotNum_shortcutKey : return ShortcutKey;
                case slotNum_order : return Order;
                case slotNum_summary : return Summary;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// The public setters are called here, so each assignment runs SetModified and OnModified.
        /// ValueOf&lt;T&gt; turns the object into the field's type.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_friendlyName : FriendlyName = ValueOf<string>(value__); break;
                case slotNum_operationVisibility : OperationVisibility = ValueOf<OperationVisibility>(value__); break;
                case slotNum_standardOperation : StandardOperation = ValueOf<bool>(value__); break;
                case slotNum_collective : Collective = ValueOf<bool>(value__); break;
                case slotNum_executesInUi : ExecutesInUi = ValueOf<bool>(value__); break;
                case slotNum_shortcutKey : ShortcutKey = ValueOf<int>(value__); break;
                case slotNum_order : Order = ValueOf<int>(value__); break;
                case slotNum_summary : Summary = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_friendlyName : return friendlyName;
                case slotNum_operationVisibility : return operationVisibility;
                case slotNum_standardOperation : return standardOperation;
                case slotNum_collective : return collective;
                case slotNum_executesInUi : return executesInUi;
                case slotNum_shortcutKey : return shortcutKey;
                case slotNum_order : return order;
                case slotNum_summary : return summary;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// The backing fields are written directly, so unlike SetMemberValue no SetModified or
        /// OnModified call happens.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_friendlyName : friendlyName = ValueOf<string>(value__); break;
                case slotNum_operationVisibility : operationVisibility = ValueOf<OperationVisibility>(value__); break;
                case slotNum_standardOperation : standardOperation = ValueOf<bool>(value__); break;
                case slotNum_collective : collective = ValueOf<bool>(value__); break;
                case slotNum_executesInUi : executesInUi = ValueOf<bool>(value__); break;
                case slotNum_shortcutKey : shortcutKey = ValueOf<int>(value__); break;
                case slotNum_order : order = ValueOf<int>(value__); break;
                case slotNum_summary : summary = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<Operation> Collection()
        {
            // The parameterless overload builds a list with no parent, slot 0 and getData false,
            // using the same key count and default key as the other overload.
            return new IndexedList<Operation>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// OperationGroup calls this with getData false when it initialises collections, and with
        /// true when its Operations property creates the list lazily.
        /// </summary>
        public static IndexedList<Operation> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Operation>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        public OperationGroup ParentOperationGroup
        {
            get
            {
                // The as cast gives null when the parent is missing or is not an OperationGroup.
                return Parent as OperationGroup;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        private string name;

        /// <summary>
        /// Each setter calls SetModified before the assignment and OnModified after it, even when
        /// the new value equals the old one. The same pattern holds for every property below.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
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

        private OperationVisibility operationVisibility;

        public OperationVisibility OperationVisibility
        {
            get { return operationVisibility; }
            set
            {
                SetModified(); operationVisibility = value; OnModified();
            }
        }

        private bool standardOperation;

        public bool StandardOperation
        {
            get { return standardOperation; }
            set
            {
                SetModified(); standardOperation = value; OnModified();
            }
        }

        private bool collective;

        public bool Collective
        {
            get { return collective; }
            set
            {
                SetModified(); collective = value; OnModified();
            }
        }

        private bool executesInUi;

        public bool ExecutesInUi
        {
            get { return executesInUi; }
            set
            {
                SetModified(); executesInUi = value; OnModified();
            }
        }

        private int shortcutKey;

        public int ShortcutKey
        {
            get { return shortcutKey; }
            set
            {
                SetModified(); shortcutKey = value; OnModified();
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

        private string summary;

        public string Summary
        {
            get { return summary; }
            set
            {
                SetModified(); summary = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// The key numbers match NameKey and FriendlyNameKey, and any other number goes to the base
        /// class.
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

        public override string NominativeText
        {
            get
            {
                // The base text and FriendlyName are joined with AnnotationSeparator.
                return Utl.Join(AnnotationSeparator, base.NominativeText, FriendlyName);
            }
        }

        public override string DiscriminativeText
        {
            get
            {
                // Name is added between the base text and FriendlyName, so two operations with the
                // same friendly name still give different text when their names differ.
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText, Name, FriendlyName);
            }
        }

        #endregion
    }
}
