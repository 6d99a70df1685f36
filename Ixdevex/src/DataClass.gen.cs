// Generated members of DataClass: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in DataClass.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class DataClass :
        PersistentClass
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers for this class's members run from 4 to 17; each switch below sends any
        /// other slot to the base class. SetMemberFromMessage and SaveToMessage repeat 4 to 16 as
        /// literals, so renumbering a slot means changing those cases too.
        /// </summary>
        private const int slotNum_baseDataType = 4;
        private const int slotNum_length = 5;
        private const int slotNum_typicalLength = 6;
        private const int slotNum_scale = 7;
        private const int slotNum_validationRequired = 8;
        private const int slotNum_lowIntegral = 9;
        private const int slotNum_highIntegral = 10;
        private const int slotNum_lowFloating = 11;
        private const int slotNum_highFloating = 12;
        private const int slotNum_lowFixed = 13;
        private const int slotNum_highFixed = 14;
        private const int slotNum_lowDatetime = 15;
        private const int slotNum_highDatetime = 16;
        /// <summary>
        /// The collection slot has no column and no message entry. Its items come from
        /// DataValue.Collection, not from FillFromDatabase or SetMemberFromMessage.
        /// </summary>
        private const int slotNum_dataValues = 17;

        /// <summary>
        /// FillFromDatabase reads columns by these names. SaveToDatabase passes the same values
        /// under separate parameter names such as "BaseDataType", so renaming a column does not
        /// rename a procedure parameter.
        /// </summary>
        private const string dbColName_baseDataType = "DataClass_baseDataType";
        private const string dbColName_length = "DataClass_length";
        private const string dbColName_typicalLength = "DataClass_typicalLength";
        private const string dbColName_scale = "DataClass_scale";
        private const string dbColName_validationRequired = "DataClass_validationRequired";
        private const string dbColName_lowIntegral = "DataClass_lowIntegral";
        private const string dbColName_highIntegral = "DataClass_highIntegral";
        private const string dbColName_lowFloating = "DataClass_lowFloating";
        private const string dbColName_highFloating = "DataClass_highFloating";
        private const string dbColName_lowFixed = "DataClass_lowFixed";
        private const string dbColName_highFixed = "DataClass_highFixed";
        private const string dbColName_lowDatetime = "DataClass_lowDatetime";
        private const string dbColName_highDatetime = "DataClass_highDatetime";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Shared by every instance and null until SetObjectClass runs. Class, ItsObjectClass, both
        /// Collection factories, SaveToDatabase and baseClassReference all read it, so it must be
        /// set before any of them is used.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// The same flag set is passed to both DataValue.Collection calls, the one in
        /// InitialiseMembers and the lazy one in DataValues, so either way of creating the
        /// collection gives it the same flags.
        /// </summary>
        private static readonly FlagSet DataValuesFlagSet = new FlagSet(1024);

        /// <summary>
        /// Replaces the class metadata for every DataClass instance at once, not just one object.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Every instance returns the same static metadata, so the result never varies between
        /// objects of this class.
        /// </summary>
        public override ObjectClass Class
        {
            get
            {
                // return object class of dynamic type
                return objClass;
            }
        }

        /// <summary>
        /// Static access to the same field as Class, for code with no instance, such as the
        /// Collection factories.
        /// </summary>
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
        /// Equivalent to asking for both scalars and collections to be initialised.
        /// </summary>
        public DataClass() : this(true, true) { }

        // Nested Collections

        private IndexedList<DataValue> dataValues = null;

        /// <summary>
        /// The base is built with (false, false), and the InitialiseMembers override then calls the
        /// base version with the caller's flags. Base members are thus set up once, with these
        /// flags. With initCollections false, dataValues stays null until DataValues first creates
        /// it.
        /// </summary>
        public DataClass(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It skips InitialiseMembers, so
        /// dataValues stays null until the DataValues getter loads it.
        /// </summary>
        protected DataClass(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// A new FlagSet with the same fixed value is built on each read.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1079246848);
            }
        }

        /// <summary>
        /// The parameters match the call Database.CreateFromDb makes through the class's
        /// CreateFromDb delegate: database, reader, reference and parent.
        /// </summary>
        public static DataClass CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            DataClass instance = new DataClass(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base columns are read first. Each Database reader turns a null column into a
        /// default: 0, false, 0m, or DateTime.MinValue. ReadDateTime also turns the engine's
        /// smallest date into DateTime.MinValue, so a stored MinValue reads back unchanged.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            // The int is cast with no range check, and a null column reads as 0, giving
            // (BaseDataType)0.
            baseDataType = (BaseDataType)db__.ReadInt32(dr__, dbColName_baseDataType);
            length = db__.ReadInt32(dr__, dbColName_length);
            typicalLength = db__.ReadInt32(dr__, dbColName_typicalLength);
            scale = db__.ReadInt32(dr__, dbColName_scale);
            validationRequired = db__.ReadBoolean(dr__, dbColName_validationRequired);
            lowIntegral = db__.ReadInt64(dr__, dbColName_lowIntegral);
            highIntegral = db__.ReadInt64(dr__, dbColName_highIntegral);
            lowFloating = db__.ReadDouble(dr__, dbColName_lowFloating);
            highFloating = db__.ReadDouble(dr__, dbColName_highFloating);
            lowFixed = db__.ReadDecimal(dr__, dbColName_lowFixed);
            highFixed = db__.ReadDecimal(dr__, dbColName_highFixed);
            lowDatetime = db__.ReadDateTime(dr__, dbColName_lowDatetime);
            highDatetime = db__.ReadDateTime(dr__, dbColName_highDatetime);
            // The row of this object in its base class table. ReadIReference yields null for a
            // null column or for 0, and the value is stored through the baseClassReference setter.
            baseClassReference = db__.ReadIReference(dr__, "DataClass_parent");
        }

        /// <summary>
        /// Must run on one of this database's workers, since Database.SetParameter throws
        /// otherwise. context__ goes to SaveObject, which treats it as the DbWorkItem being run.
        /// Returns false as soon as one SaveObject fails.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // SaveObject sets recorded when an update conflict was settled by keeping this object.
            // All parameters are then set again from the current fields and the save repeats until
            // a pass ends without that.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no previous version, the old version is taken as one less than the new. For
                // example, VersionNumber 5 sends oldVersion 4 and newVersion 5.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                // The enum goes as its int. The other scalars pass through SetParameter's object
                // overload unchanged, and only references, multi values, colours, fonts and images
                // are converted there.
                db__.SetParameter("BaseDataType", (int)baseDataType);
                db__.SetParameter("Length", length);
                db__.SetParameter("TypicalLength", typicalLength);
                db__.SetParameter("Scale", scale);
                db__.SetParameter("ValidationRequired", validationRequired);
                db__.SetParameter("LowIntegral", lowIntegral);
                db__.SetParameter("HighIntegral", highIntegral);
                db__.SetParameter("LowFloating", lowFloating);
                db__.SetParameter("HighFloating", highFloating);
                db__.SetParameter("LowFixed", lowFixed);
                db__.SetParameter("HighFixed", highFixed);
                db__.SetParameter("LowDatetime", lowDatetime);
                db__.SetParameter("HighDatetime", highDatetime);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// The reference constructor leaves members uninitialised. Values arriving in the message
        /// set slots 4 to 16 through SetMemberFromMessage.
        /// </summary>
        public static DataClass CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            DataClass instance = new DataClass(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Each slot is read with the reader matching the type SaveToMessage appended for it.
        /// length__ is not used for these slots and is only passed on to the base. Slot 17 is never
        /// in a message and would go to the base.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 4 : baseDataType = (BaseDataType)message__.ReadInt32(); break;
                // These literals equal the slotNum constants; for example, 5 is slotNum_length.
                case 5 : length = message__.ReadInt32(); break;
                case 6 : typicalLength = message__.ReadInt32(); break;
                case 7 : scale = message__.ReadInt32(); break;
                case 8 : validationRequired = message__.ReadBoolean(); break;
                case 9 : lowIntegral = message__.ReadInt64(); break;
                case 10 : highIntegral = message__.ReadInt64(); break;
                case 11 : lowFloating = message__.ReadDouble(); break;
                case 12 : highFloating = message__.ReadDouble(); break;
                case 13 : lowFixed = message__.ReadDecimal(); break;
                case 14 : highFixed = message__.ReadDecimal(); break;
                case 15 : lowDatetime = message__.ReadDateTime(); break;
                case 16 : highDatetime = message__.ReadDateTime(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// Each value is tagged with its slot number so the reader can dispatch on it. The
        /// collection is not written.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(4, (int)baseDataType);
            message__.Append(5, length);
            message__.Append(6, typicalLength);
            message__.Append(7, scale);
            message__.Append(8, validationRequired);
            message__.Append(9, lowIntegral);
            message__.Append(10, highIntegral);
            message__.Append(11, lowFloating);
            message__.Append(12, highFloating);
            message__.Append(13, lowFixed);
            message__.Append(14, highFixed);
            message__.Append(15, lowDatetime);
            message__.Append(16, highDatetime);

            // The base is called with false, so only the outermost call appends the -1 end marker,
            // and it appears once, after all members of all levels.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// The scalar block is empty, so on a fresh object the scalars keep their C# defaults: 0,
        /// false, 0m, DateTime.MinValue and (BaseDataType)0.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
            }

            if (initCollections__)
            {
                // This passes false for getData, where the lazy DataValues getter passes true.
                dataValues = DataValue.Collection(this, DataValuesFlagSet, slotNum_dataValues, false);
            }
        }

        public override void DePersist(object context__)
        {

            // Reads DataValues, so a collection not yet created is loaded before its items are
            // de-persisted, and this happens ahead of the base.
            foreach (DataValue x in DataValues)
                x.DePersistFrom(DataValues, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// In root-first order the base is visited before the collection, and a false from it stops
        /// the walk. Otherwise the collection comes first and the base last. In both orders the
        /// method returns true unless that root-first base call fails.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            DataValues.CallTree(callTreeData__, slotNum_dataValues);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Reads go through the public properties, so slot 17 loads the collection if needed.
        /// GetFieldValue, by contrast, returns raw fields.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_baseDataType : return BaseDataType;
                case slotNum_length : return Length;
                case slotNum_typicalLength : return TypicalLength;
                case slotNum_scale : return Scale;
                case slotNum_validationRequired : return ValidationRequired;
                case slotNum_lowIntegral : return LowIntegral;
                case slotNum_highIntegral : return HighIntegral;
                case slotNum_lowFloating : return LowFloating;
                case slotNum_highFloating : return HighFloating;
                case slotNum_lowFixed : return LowFixed;
                case slotNum_highFixed : return HighFixed;
                case slotNum_lowDatetime : return LowDatetime;
                case slotNum_highDatetime : return HighDatetime;
                case slotNum_dataValues : return DataValues;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Writes go through the properties, so SetModified and OnModified run. Slot 17 is not
        /// handled here and falls to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_baseDataType : BaseDataType = ValueOf<BaseDataType>(value__); break;
                case slotNum_length : Length = ValueOf<int>(value__); break;
                case slotNum_typicalLength : TypicalLength = ValueOf<int>(value__); break;
                case slotNum_scale : Scale = ValueOf<int>(value__); break;
                case slotNum_validationRequired : ValidationRequired = ValueOf<bool>(value__); break;
                case slotNum_lowIntegral : LowIntegral = ValueOf<long>(value__); break;
                case slotNum_highIntegral : HighIntegral = ValueOf<long>(value__); break;
                case slotNum_lowFloating : LowFloating = ValueOf<double>(value__); break;
                case slotNum_highFloating : HighFloating = ValueOf<double>(value__); break;
                case slotNum_lowFixed : LowFixed = ValueOf<decimal>(value__); break;
                case slotNum_highFixed : HighFixed = ValueOf<decimal>(value__); break;
                case slotNum_lowDatetime : LowDatetime = ValueOf<DateTime>(value__); break;
                case slotNum_highDatetime : HighDatetime = ValueOf<DateTime>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns raw fields with no lazy loading, so slot 17 can return null. Database.SaveObject
        /// reads base-class members through this method.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_baseDataType : return baseDataType;
                case slotNum_length : return length;
                case slotNum_typicalLength : return typicalLength;
                case slotNum_scale : return scale;
                case slotNum_validationRequired : return validationRequired;
                case slotNum_lowIntegral : return lowIntegral;
                case slotNum_highIntegral : return highIntegral;
                case slotNum_lowFloating : return lowFloating;
                case slotNum_highFloating : return highFloating;
                case slotNum_lowFixed : return lowFixed;
                case slotNum_highFixed : return highFixed;
                case slotNum_lowDatetime : return lowDatetime;
                case slotNum_highDatetime : return highDatetime;
                case slotNum_dataValues : return dataValues;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Assigns fields directly, without the modification calls the property setters make.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_baseDataType : baseDataType = ValueOf<BaseDataType>(value__); break;
                case slotNum_length : length = ValueOf<int>(value__); break;
                case slotNum_typicalLength : typicalLength = ValueOf<int>(value__); break;
                case slotNum_scale : scale = ValueOf<int>(value__); break;
                case slotNum_validationRequired : validationRequired = ValueOf<bool>(value__); break;
                case slotNum_lowIntegral : lowIntegral = ValueOf<long>(value__); break;
                case slotNum_highIntegral : highIntegral = ValueOf<long>(value__); break;
                case slotNum_lowFloating : lowFloating = ValueOf<double>(value__); break;
                case slotNum_highFloating : highFloating = ValueOf<double>(value__); break;
                case slotNum_lowFixed : lowFixed = ValueOf<decimal>(value__); break;
                case slotNum_highFixed : highFixed = ValueOf<decimal>(value__); break;
                case slotNum_lowDatetime : lowDatetime = ValueOf<DateTime>(value__); break;
                case slotNum_highDatetime : highDatetime = ValueOf<DateTime>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A collection with no parent, in slot 0, with getData false.
        /// </summary>
        public static IndexedList<DataClass> Collection()
        {
            return new IndexedList<DataClass>(ItsObjectClass, null, new FlagSet(1), 0, false, 3, 0);
        }
        /// <summary>
        /// Takes the same trailing arguments as the parentless factory, with the parent, flags,
        /// slot and getData given by the caller.
        /// </summary>
        public static IndexedList<DataClass> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<DataClass>(ItsObjectClass,
                 parent, flags, slot, getData, 3, 0);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when the parent is not a Package.
        /// </summary>
        public Package ParentPackage
        {
            get
            {
                return Parent as Package;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// The row of the DataClass in the table of its base class.
        /// </summary>
        private Reference baseClassReference
        {
            // Computed from objClass.BaseObjectClass on each read, so objClass must be set.
            // SaveObject sends this same BaseClassRow value as the "parent" parameter.
            get { return BaseClassRow(objClass.BaseObjectClass); }
            set { BaseClassReference(this, value); }
        }

        /// <summary>
        /// The raw field, used by loading, messages and GetFieldValue. The property below wraps it
        /// for change tracking.
        /// </summary>
        private BaseDataType baseDataType;

        public BaseDataType BaseDataType
        {
            get { return baseDataType; }
            set
            {
                // SetModified runs before the assignment and OnModified after it, even when the
                // value is unchanged. Every scalar setter in this class follows this order.
                SetModified(); baseDataType = value; OnModified();
            }
        }

        private int length;

        public int Length
        {
            get { return length; }
            set
            {
                SetModified(); length = value; OnModified();
            }
        }

        private int typicalLength;

        public int TypicalLength
        {
            get { return typicalLength; }
            set
            {
                SetModified(); typicalLength = value; OnModified();
            }
        }

        private int scale;

        public int Scale
        {
            get { return scale; }
            set
            {
                SetModified(); scale = value; OnModified();
            }
        }

        private bool validationRequired;

        public bool ValidationRequired
        {
            get { return validationRequired; }
            set
            {
                SetModified(); validationRequired = value; OnModified();
            }
        }

        private long lowIntegral;

        public long LowIntegral
        {
            get { return lowIntegral; }
            set
            {
                SetModified(); lowIntegral = value; OnModified();
            }
        }

        private long highIntegral;

        public long HighIntegral
        {
            get { return highIntegral; }
            set
            {
                SetModified(); highIntegral = value; OnModified();
            }
        }

        private double lowFloating;

        public double LowFloating
        {
            get { return lowFloating; }
            set
            {
                SetModified(); lowFloating = value; OnModified();
            }
        }

        private double highFloating;

        public double HighFloating
        {
            get { return highFloating; }
            set
            {
                SetModified(); highFloating = value; OnModified();
            }
        }

        private decimal lowFixed;

        public decimal LowFixed
        {
            get { return lowFixed; }
            set
            {
                SetModified(); lowFixed = value; OnModified();
            }
        }

        private decimal highFixed;

        public decimal HighFixed
        {
            get { return highFixed; }
            set
            {
                SetModified(); highFixed = value; OnModified();
            }
        }

        private DateTime lowDatetime;

        public DateTime LowDatetime
        {
            get { return lowDatetime; }
            set
            {
                SetModified(); lowDatetime = value; OnModified();
            }
        }

        private DateTime highDatetime;

        public DateTime HighDatetime
        {
            get { return highDatetime; }
            set
            {
                SetModified(); highDatetime = value; OnModified();
            }
        }

        /// <summary>
        /// Created on first read with getData true. The lock keeps two threads from both creating
        /// the collection.
        /// </summary>
        public IndexedList<DataValue> DataValues
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (dataValues == null)
                        dataValues = DataValue.Collection(this, DataValuesFlagSet,
                                        slotNum_dataValues, true);
                }

                return dataValues;
            }
        }

        /// <summary>
        /// Goes through DataValues, so asking for the count can create and load the collection.
        /// </summary>
        public int DataValuesCount
        {
            get { return DataValues.Count; }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
