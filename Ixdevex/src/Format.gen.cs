// Generated members of Format: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Format.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Format :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Number of the only key this class defines itself; GetKey returns Name for it, so lists
        /// built by the Collection methods, whose default key number is also 0, are keyed by format
        /// name.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// Passed with DefaultKeyNumber to every IndexedList of formats built by the two Collection
        /// overloads; key numbers other than NameKey are passed on to the base GetKey.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slots 1 to 15 are the numbers written by SaveToMessage and matched by the literal cases
        /// in SetMemberFromMessage, so changing one of these values means changing those literals
        /// too.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_defaultFor = 2;
        private const int slotNum_allowedIn = 3;
        private const int slotNum_sourceItemQuantity = 4;
        private const int slotNum_memberItemQuantity = 5;
        private const int slotNum_memberBaseDataType = 6;
        private const int slotNum_requiresMemberClassDiscrims = 7;
        private const int slotNum_subLayoutType = 8;
        private const int slotNum_nestedLayout = 9;
        private const int slotNum_centreOnForm = 10;
        private const int slotNum_readOnly = 11;
        private const int slotNum_defaultWidth = 12;
        private const int slotNum_defaultHeight = 13;
        private const int slotNum_operationFormat = 14;
        private const int slotNum_visibility = 15;
        /// <summary>
        /// The implementations collection has a slot for CallTree, GetMemberValue and the
        /// collection itself, but it has no database column and is not written to or read from
        /// messages here.
        /// </summary>
        private const int slotNum_implementations = 16;

        /// <summary>
        /// Column names read by FillFromDatabase only; SaveToDatabase passes its values under
        /// separate parameter names such as "Name" and "DefaultFor", so renaming a column does not
        /// change the save side.
        /// </summary>
        private const string dbColName_name = "Format_name";
        private const string dbColName_defaultFor = "Format_defaultFor";
        private const string dbColName_allowedIn = "Format_allowedIn";
        private const string dbColName_sourceItemQuantity = "Format_sourceItemQuantity";
        private const string dbColName_memberItemQuantity = "Format_memberItemQuantity";
        private const string dbColName_memberBaseDataType = "Format_memberBaseDataType";
        private const string dbColName_requiresMemberClassDiscrims = "Format_requiresMemberClassDiscrims";
        private const string dbColName_subLayoutType = "Format_subLayoutType";
        private const string dbColName_nestedLayout = "Format_nestedLayout";
        private const string dbColName_centreOnForm = "Format_centreOnForm";
        private const string dbColName_readOnly = "Format_readOnly";
        private const string dbColName_defaultWidth = "Format_defaultWidth";
        private const string dbColName_defaultHeight = "Format_defaultHeight";
        private const string dbColName_operationFormat = "Format_operationFormat";
        private const string dbColName_visibility = "Format_visibility";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Shared by every Format; it stays null until SetObjectClass runs, and Class,
        /// ItsObjectClass, SaveToDatabase and both Collection overloads all read it, so it must be
        /// set before any of those are used.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Flags given to the implementations collection, both when InitialiseMembers creates it
        /// and when the Implementations getter creates it on first use.
        /// </summary>
        private static readonly FlagSet ImplementationsFlagSet = new FlagSet(1024);

        /// <summary>
        /// Sets the one object class that all instances report; a later call replaces it for
        /// existing instances as well.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Returns the shared static object class, so every Format reports the same class.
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
        /// Builds a new format with its scalars and its implementations collection both
        /// initialised.
        /// </summary>
        public Format() : this(true, true) { }

        // Nested Collections

        private IndexedList<Implementation> implementations = null;

        /// <summary>
        /// The base is built with both flags false, and InitialiseMembers then runs with the
        /// caller's flags; its override calls base.InitialiseMembers with those same flags first.
        /// </summary>
        public Format(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It does not call InitialiseMembers, so
        /// implementations stays null until the Implementations getter builds it with getData true.
        /// </summary>
        protected Format(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// A new FlagSet is built on each read, so callers cannot change a shared instance through
        /// it.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                // The value is passed to FlagSet as it stands; the meaning of its bits is defined
                // outside this class.
                return new FlagSet(1079246848);
            }
        }

        /// <summary>
        /// Builds the object around its existing reference and parent, then fills the scalar and
        /// reference fields from the current row of the reader.
        /// </summary>
        public static Format CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Format instance = new Format(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base fills its fields first. Enum columns are read as Int32 and cast without a range
        /// check, so any stored integer becomes an enum value. operationFormat is kept as an
        /// unresolved reference until the OperationFormat getter reads it, and implementations is
        /// not read here.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            defaultFor = (LayoutType)db__.ReadInt32(dr__, dbColName_defaultFor);
            allowedIn = (LayoutType)db__.ReadInt32(dr__, dbColName_allowedIn);
            sourceItemQuantity = (ItemQuantity)db__.ReadInt32(dr__, dbColName_sourceItemQuantity);
            memberItemQuantity = (ItemQuantity)db__.ReadInt32(dr__, dbColName_memberItemQuantity);
            memberBaseDataType = (BaseDataType)db__.ReadInt32(dr__, dbColName_memberBaseDataType);
            requiresMemberClassDiscrims = db__.ReadBoolean(dr__, dbColName_requiresMemberClassDiscrims);
            subLayoutType = (LayoutType)db__.ReadInt32(dr__, dbColName_subLayoutType);
            nestedLayout = db__.ReadBoolean(dr__, dbColName_nestedLayout);
            centreOnForm = db__.ReadBoolean(dr__, dbColName_centreOnForm);
            readOnly = db__.ReadBoolean(dr__, dbColName_readOnly);
            defaultWidth = db__.ReadInt32(dr__, dbColName_defaultWidth);
            defaultHeight = db__.ReadInt32(dr__, dbColName_defaultHeight);
            operationFormat = db__.ReadIReference(dr__, dbColName_operationFormat);
            visibility = (OperationVisibility)db__.ReadInt32(dr__, dbColName_visibility);
        }

        /// <summary>
        /// Sets every parameter and calls SaveObject, and the whole body repeats for as long as
        /// SaveObject reports recorded as true. A failed save returns false at once. For
        /// oldVersion, VersionNumber 5 with no PreviousVersion gives 4; with a previous version its
        /// own number is used.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // Parameters are set again on each pass because the loop may call SaveObject more than
            // once.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("DefaultFor", (int)defaultFor);
                db__.SetParameter("AllowedIn", (int)allowedIn);
                db__.SetParameter("SourceItemQuantity", (int)sourceItemQuantity);
                db__.SetParameter("MemberItemQuantity", (int)memberItemQuantity);
                db__.SetParameter("MemberBaseDataType", (int)memberBaseDataType);
                db__.SetParameter("RequiresMemberClassDiscrims", requiresMemberClassDiscrims);
                db__.SetParameter("SubLayoutType", (int)subLayoutType);
                db__.SetParameter("NestedLayout", nestedLayout);
                db__.SetParameter("CentreOnForm", centreOnForm);
                db__.SetParameter("ReadOnly", readOnly);
                db__.SetParameter("DefaultWidth", defaultWidth);
                db__.SetParameter("DefaultHeight", defaultHeight);
                // The raw reference field is passed, so saving does not resolve the operation
                // format.
                db__.SetParameter("OperationFormat", operationFormat);
                db__.SetParameter("Visibility", (int)visibility);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Builds the object around its existing reference and parent, then fills its slots from
        /// the message through SetMemberFromMessage.
        /// </summary>
        public static Format CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Format instance = new Format(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Sets the field for each slot number read from the message; numbers it does not know,
        /// including the base class's own slots, go to the base with the length.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // The case labels are literals that must stay equal to the slotNum_ constants and to
            // the numbers SaveToMessage appends.
            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : defaultFor = (LayoutType)message__.ReadInt32(); break;
                case 3 : allowedIn = (LayoutType)message__.ReadInt32(); break;
                case 4 : sourceItemQuantity = (ItemQuantity)message__.ReadInt32(); break;
                case 5 : memberItemQuantity = (ItemQuantity)message__.ReadInt32(); break;
                case 6 : memberBaseDataType = (BaseDataType)message__.ReadInt32(); break;
                case 7 : requiresMemberClassDiscrims = message__.ReadBoolean(); break;
                case 8 : subLayoutType = (LayoutType)message__.ReadInt32(); break;
                case 9 : nestedLayout = message__.ReadBoolean(); break;
                case 10 : centreOnForm = message__.ReadBoolean(); break;
                case 11 : readOnly = message__.ReadBoolean(); break;
                case 12 : defaultWidth = message__.ReadInt32(); break;
                case 13 : defaultHeight = message__.ReadInt32(); break;
                case 14 :
                    // Stored as a reference and resolved only when OperationFormat is first read.
                    operationFormat = (IReference)message__.ReadIReference();
                    break;
                case 15 : visibility = (OperationVisibility)message__.ReadInt32(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is always called with topLevel false, so only this method writes the -1
        /// terminator, and only at top level. A caller passing false can append further slots
        /// before ending the message. Implementations are not written.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, (int)defaultFor);
            message__.Append(3, (int)allowedIn);
            message__.Append(4, (int)sourceItemQuantity);
            message__.Append(5, (int)memberItemQuantity);
            message__.Append(6, (int)memberBaseDataType);
            message__.Append(7, requiresMemberClassDiscrims);
            message__.Append(8, (int)subLayoutType);
            message__.Append(9, nestedLayout);
            message__.Append(10, centreOnForm);
            message__.Append(11, readOnly);
            message__.Append(12, defaultWidth);
            message__.Append(13, defaultHeight);
            message__.Append(14, operationFormat);
            message__.Append(15, (int)visibility);

            // At top level the -1 follows all fifteen slots, after the base's own data.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// The base members are initialised first. Of the scalars, only name is set, to an empty
        /// string; the other fields keep their language defaults such as 0 and false.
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
                // Created with getData false, unlike the getter, which passes true when it builds
                // the collection on first use.
                implementations = Implementation.Collection(this, ImplementationsFlagSet, slotNum_implementations, false);
            }
        }

        /// <summary>
        /// Undoes the association to the operation format on its slot, then has each implementation
        /// de-persist itself from this collection, and only then runs the base's own DePersist.
        /// </summary>
        public override void DePersist(object context__)
        {

            Persistent.DeAssociate(this, operationFormat, slotNum_operationFormat);

            // Reading Implementations here builds the collection with getData true if it is still
            // null.
            foreach (Implementation x in Implementations)
                x.DePersistFrom(Implementations, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// RootFirst chooses whether the base handles this object before or after its children. In
        /// root-first order a false result from the base stops the walk and returns false. In the
        /// other order the base result is ignored and true is returned.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            // OperationFormat is read through its getter, so the reference is resolved before the
            // call is passed on.
            callTreeData__.TreeCallAssociated(OperationFormat, this, slotNum_operationFormat, callTreeData__);
            // Reading Implementations may load the collection first.
            Implementations.CallTree(callTreeData__, slotNum_implementations);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Goes through the public properties, so slot 14 resolves the reference and slot 16 loads
        /// the collection; GetFieldValue returns the raw fields instead.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_defaultFor : return DefaultFor;
                case slotNum_allowedIn : return AllowedIn;
                case slotNum_sourceItemQuantity : return SourceItemQuantity;
                case slotNum_memberItemQuantity : return MemberItemQuantity;
                case slotNum_memberBaseDataType : return MemberBaseDataType;
                case slotNum_requiresMemberClassDiscrims : return RequiresMemberClassDiscrims;
                case slotNum_subLayoutType : return SubLayoutType;
                case slotNum_nestedLayout : return NestedLayout;
                case slotNum_centreOnForm : return CentreOnForm;
                case slotNum_readOnly : return ReadOnly;
                case slotNum_defaultWidth : return DefaultWidth;
                case slotNum_defaultHeight : return DefaultHeight;
                case slotNum_operationFormat : return OperationFormat;
                case slotNum_visibility : return Visibility;
                case slotNum_implementations : return Implementations;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Goes through the setters, so SetModified, OnModified and Associate run. Slot 14 is cast
        /// straight to Format, so the value must be a Format or null. Slot 16 has no case and goes
        /// to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_defaultFor : DefaultFor = ValueOf<LayoutType>(value__); break;
                case slotNum_allowedIn : AllowedIn = ValueOf<LayoutType>(value__); break;
                case slotNum_sourceItemQuantity : SourceItemQuantity = ValueOf<ItemQuantity>(value__); break;
                case slotNum_memberItemQuantity : MemberItemQuantity = ValueOf<ItemQuantity>(value__); break;
                case slotNum_memberBaseDataType : MemberBaseDataType = ValueOf<BaseDataType>(value__); break;
                case slotNum_requiresMemberClassDiscrims : RequiresMemberClassDiscrims = ValueOf<bool>(value__); break;
                case slotNum_subLayoutType : SubLayoutType = ValueOf<LayoutType>(value__); break;
                case slotNum_nestedLayout : NestedLayout = ValueOf<bool>(value__); break;
                case slotNum_centreOnForm : CentreOnForm = ValueOf<bool>(value__); break;
                case slotNum_readOnly : ReadOnly = ValueOf<bool>(value__); break;
                case slotNum_defaultWidth : DefaultWidth = ValueOf<int>(value__); break;
                case slotNum_defaultHeight : DefaultHeight = ValueOf<int>(value__); break;
                // An IReference that is not a Format fails this cast; SetFieldValue takes any
                // IReference for this slot.
                case slotNum_operationFormat : OperationFormat = (Format)value__; break;
                case slotNum_visibility : Visibility = ValueOf<OperationVisibility>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns the stored fields without side effects: slot 14 may be an unresolved reference
        /// and slot 16 may be null.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_defaultFor : return defaultFor;
                case slotNum_allowedIn : return allowedIn;
                case slotNum_sourceItemQuantity : return sourceItemQuantity;
                case slotNum_memberItemQuantity : return memberItemQuantity;
                case slotNum_memberBaseDataType : return memberBaseDataType;
                case slotNum_requiresMemberClassDiscrims : return requiresMemberClassDiscrims;
                case slotNum_subLayoutType : return subLayoutType;
                case slotNum_nestedLayout : return nestedLayout;
                case slotNum_centreOnForm : return centreOnForm;
                case slotNum_readOnly : return readOnly;
                case slotNum_defaultWidth : return defaultWidth;
                case slotNum_defaultHeight : return defaultHeight;
                case slotNum_operationFormat : return operationFormat;
                case slotNum_visibility : return visibility;
                case slotNum_implementations : return implementations;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes fields directly, with no modification calls and no association.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_defaultFor : defaultFor = ValueOf<LayoutType>(value__); break;
                case slotNum_allowedIn : allowedIn = ValueOf<LayoutType>(value__); break;
                case slotNum_sourceItemQuantity : sourceItemQuantity = ValueOf<ItemQuantity>(value__); break;
                case slotNum_memberItemQuantity : memberItemQuantity = ValueOf<ItemQuantity>(value__); break;
                case slotNum_memberBaseDataType : memberBaseDataType = ValueOf<BaseDataType>(value__); break;
                case slotNum_requiresMemberClassDiscrims : requiresMemberClassDiscrims = ValueOf<bool>(value__); break;
                case slotNum_subLayoutType : subLayoutType = ValueOf<LayoutType>(value__); break;
                case slotNum_nestedLayout : nestedLayout = ValueOf<bool>(value__); break;
                case slotNum_centreOnForm : centreOnForm = ValueOf<bool>(value__); break;
                case slotNum_readOnly : readOnly = ValueOf<bool>(value__); break;
                case slotNum_defaultWidth : defaultWidth = ValueOf<int>(value__); break;
                case slotNum_defaultHeight : defaultHeight = ValueOf<int>(value__); break;
                // Any IReference is taken as it stands; the getter resolves it on first read.
                case slotNum_operationFormat : operationFormat = (IReference)value__; break;
                case slotNum_visibility : visibility = ValueOf<OperationVisibility>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A list with no parent, slot 0 and FlagSet(1), keyed by name through the key counts
        /// above; GetValidFormats fills one of these.
        /// </summary>
        public static IndexedList<Format> Collection()
        {
            return new IndexedList<Format>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// A list owned by a parent at the given slot; getData is passed on to the list.
        /// </summary>
        public static IndexedList<Format> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Format>(ItsObjectClass,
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

        private string name;

        /// <summary>
        /// Name is key 0, so changing it changes how lists keyed by name and the texts below see
        /// this format.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                // SetModified runs before the change and OnModified after it; every plain setter
                // in this class keeps that order.
                SetModified(); name = value; OnModified();
            }
        }

        private LayoutType defaultFor;

        /// <summary>
        /// Tested as flags in GetDefaultFormat: a format is a default for a layout type when any
        /// bit is shared.
        /// </summary>
        public LayoutType DefaultFor
        {
            get { return defaultFor; }
            set
            {
                SetModified(); defaultFor = value; OnModified();
            }
        }

        private LayoutType allowedIn;

        /// <summary>
        /// IsValidFor rejects a layout type that shares no bit with this value, so 0 allows no
        /// layout type at all.
        /// </summary>
        public LayoutType AllowedIn
        {
            get { return allowedIn; }
            set
            {
                SetModified(); allowedIn = value; OnModified();
            }
        }

        private ItemQuantity sourceItemQuantity;

        /// <summary>
        /// Left _undefined_, it is not checked; otherwise IsValidFor compares it with the quantity
        /// of the member's source, using None when there is no source.
        /// </summary>
        public ItemQuantity SourceItemQuantity
        {
            get { return sourceItemQuantity; }
            set
            {
                SetModified(); sourceItemQuantity = value; OnModified();
            }
        }

        private ItemQuantity memberItemQuantity;

        public ItemQuantity MemberItemQuantity
        {
            get { return memberItemQuantity; }
            set
            {
                SetModified(); memberItemQuantity = value; OnModified();
            }
        }

        private BaseDataType memberBaseDataType;

        /// <summary>
        /// When it is not Empty, IsValidFor needs at least one bit in common with the member
        /// class's base data type.
        /// </summary>
        public BaseDataType MemberBaseDataType
        {
            get { return memberBaseDataType; }
            set
            {
                SetModified(); memberBaseDataType = value; OnModified();
            }
        }

        private bool requiresMemberClassDiscrims;

        /// <summary>
        /// When true, IsValidFor accepts only members whose class is an object class with one or
        /// more discriminative members.
        /// </summary>
        public bool RequiresMemberClassDiscrims
        {
            get { return requiresMemberClassDiscrims; }
            set
            {
                SetModified(); requiresMemberClassDiscrims = value; OnModified();
            }
        }

        private LayoutType subLayoutType;

        public LayoutType SubLayoutType
        {
            get { return subLayoutType; }
            set
            {
                SetModified(); subLayoutType = value; OnModified();
            }
        }

        private bool nestedLayout;

        public bool NestedLayout
        {
            get { return nestedLayout; }
            set
            {
                SetModified(); nestedLayout = value; OnModified();
            }
        }

        private bool centreOnForm;

        public bool CentreOnForm
        {
            get { return centreOnForm; }
            set
            {
                SetModified(); centreOnForm = value; OnModified();
            }
        }

        private bool readOnly;

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                SetModified(); readOnly = value; OnModified();
            }
        }

        private int defaultWidth;

        public int DefaultWidth
        {
            get { return defaultWidth; }
            set
            {
                SetModified(); defaultWidth = value; OnModified();
            }
        }

        private int defaultHeight;

        public int DefaultHeight
        {
            get { return defaultHeight; }
            set
            {
                SetModified(); defaultHeight = value; OnModified();
            }
        }

        private IReference operationFormat;

        /// <summary>
        /// A non-null value in IsValidFor marks this as a format for operation groups only.
        /// </summary>
        public Format OperationFormat
        {
            get
            {

                // Resolve the member if required
                if (!(operationFormat is Format) && operationFormat != null)
                    lock (locker) { operationFormat = operationFormat.DeReference(null); }

                // Throws if the reference resolved to something other than a Format.
                return (Format)operationFormat;
            }
            set
            {
                // Associate handles the field and the slot; DePersist releases the same slot
                // through DeAssociate.
                Associate(value, ref operationFormat, slotNum_operationFormat);
            }
        }

        private OperationVisibility visibility;

        public OperationVisibility Visibility
        {
            get { return visibility; }
            set
            {
                SetModified(); visibility = value; OnModified();
            }
        }

        /// <summary>
        /// Never returns null: the collection is built on first use under the lock, with getData
        /// true, when the protected constructor left it unset.
        /// </summary>
        public IndexedList<Implementation> Implementations
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (implementations == null)
                        implementations = Implementation.Collection(this, ImplementationsFlagSet,
                                        slotNum_implementations, true);
                }

                return implementations;
            }
        }

        /// <summary>
        /// Reading the count also builds the collection if it is still null.
        /// </summary>
        public int ImplementationsCount
        {
            get { return Implementations.Count; }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Key numbers other than NameKey go to the base.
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
        /// Adds Name after the base's nominative text, joined by AnnotationSeparator.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

        /// <summary>
        /// Adds Name after the base's discriminative text in the same way.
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
