// Generated members of Property: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Property.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Property :
        Member
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slots 11 to 16 belong to Property; any other slot number falls through to Member in
        /// every switch below. SetMemberFromMessage and SaveToMessage use the literals 11 to 16
        /// rather than these constants, so a renumbering must change both places.
        /// </summary>
        private const int slotNum_sourceName = 11;
        private const int slotNum_calculation = 12;
        private const int slotNum_fromClause = 13;
        private const int slotNum_fromClauseAccessString = 14;
        private const int slotNum_within = 15;
        private const int slotNum_fromClauseSourceMember = 16;

        /// <summary>
        /// FillFromDatabase reads these column names. SaveToDatabase passes the same fields under
        /// shorter parameter names, so the two sets must be kept in step by hand.
        /// </summary>
        private const string dbColName_sourceName = "Property_sourceName";
        private const string dbColName_calculation = "Property_calculation";
        private const string dbColName_fromClause = "Property_fromClause";
        private const string dbColName_fromClauseAccessString = "Property_fromClauseAccessString";
        private const string dbColName_within = "Property_within";
        private const string dbColName_fromClauseSourceMember = "Property_fromClauseSourceMember";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Starts as null and is shared by every Property. SetObjectClass must run before Class,
        /// SaveToDatabase, the Collection methods or baseClassReference are used.
        /// baseClassReference reads objClass.BaseObjectClass, so it throws NullReferenceException
        /// while this is null.
        /// </summary>
        private static ObjectClass objClass = null;


        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Every instance reports the same static class object, whatever its own data.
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

        public Property() : this(true, true) { }

        /// <summary>
        /// The base constructor gets false, false. Initialisation is done instead by
        /// InitialiseMembers, whose override chain calls Member's InitialiseMembers with the
        /// caller's flags.
        /// </summary>
        public Property(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It initialises no fields, because the
        /// fill that follows supplies them.
        /// </summary>
        protected Property(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // A fresh FlagSet with the same value is built on every read.
                return new FlagSet(1081344000);
            }
        }

        public static Property CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Property instance = new Property(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base class columns are read first, then Property's own columns. Assigning
        /// baseClassReference goes through its setter, which passes the row to BaseClassReference
        /// rather than storing it here.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            sourceName = db__.ReadString(dr__, dbColName_sourceName);
            calculation = db__.ReadCoercedString(dr__, dbColName_calculation);
            fromClause = db__.ReadCoercedString(dr__, dbColName_fromClause);
            fromClauseAccessString = db__.ReadCoercedString(dr__, dbColName_fromClauseAccessString);
            within = db__.ReadBoolean(dr__, dbColName_within);
            fromClauseSourceMember = db__.ReadIReference(dr__, dbColName_fromClauseSourceMember);
            // The "Property_parent" column is read only here; it has no dbColName constant.
            baseClassReference = db__.ReadIReference(dr__, "Property_parent");
        }

        /// <summary>
        /// It keeps setting the parameters and calling SaveObject for as long as SaveObject reports
        /// recorded as true. It returns false as soon as one save fails, and true once a save
        /// reports recorded as false.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With a PreviousVersion, its number is sent. Without one, the current number
                // minus one is sent: version 5 with no previous object gives oldVersion 4.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("SourceName", sourceName);
                db__.SetParameter("Calculation", calculation);
                db__.SetParameter("FromClause", fromClause);
                db__.SetParameter("FromClauseAccessString", fromClauseAccessString);
                db__.SetParameter("Within", within);
                db__.SetParameter("FromClauseSourceMember", fromClauseSourceMember);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Property CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Property instance = new Property(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The message carries slot numbers, and each case reads the value type that SaveToMessage
        /// appended for that slot. Slot 16 is stored as an unresolved IReference; the
        /// FromClauseSourceMember getter resolves it later.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 11 : sourceName = message__.ReadString(); break;
                case 12 : calculation = message__.ReadCoercedString(); break;
                case 13 : fromClause = message__.ReadCoercedString(); break;
                case 14 : fromClauseAccessString = message__.ReadCoercedString(); break;
                case 15 : within = message__.ReadBoolean(); break;
                case 16 :
                    fromClauseSourceMember = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// Base members are written with topLevel false, so only the outermost call appends the -1
        /// terminator, after slots 11 to 16.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(11, sourceName);
            message__.Append(12, calculation);
            message__.Append(13, fromClause);
            message__.Append(14, fromClauseAccessString);
            message__.Append(15, within);
            message__.Append(16, fromClauseSourceMember);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Only the four strings get a scalar default, the empty string. within stays false and
        /// fromClauseSourceMember stays null. Property has no collections of its own.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                sourceName = String.Empty;
                calculation = String.Empty;
                fromClause = String.Empty;
                fromClauseAccessString = String.Empty;
            }

            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// The association made by the FromClauseSourceMember setter is undone, under the same slot
        /// number, before the base class depersists.
        /// </summary>
        public override void DePersist(object context__)
        {

            Persistent.DeAssociate(this, fromClauseSourceMember, slotNum_fromClauseSourceMember);

            base.DePersist(context__);
        }

        /// <summary>
        /// RootFirst sets the order. When it is true, the base branch runs first and a false result
        /// from it stops the walk. When it is false, the associated member is visited first and the
        /// base result is ignored. Passing FromClauseSourceMember, not the field, resolves the
        /// reference before it is visited.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            callTreeData__.TreeCallAssociated(FromClauseSourceMember, this, slotNum_fromClauseSourceMember, callTreeData__);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// This goes through the public properties, so slot 16 comes back resolved to a Member.
        /// GetFieldValue returns the raw field, which may still be an unresolved IReference.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_sourceName : return SourceName;
                case slotNum_calculation : return Calculation;
                case slotNum_fromClause : return FromClause;
                case slotNum_fromClauseAccessString : return FromClauseAccessString;
                case slotNum_within : return Within;
                case slotNum_fromClauseSourceMember : return FromClauseSourceMember;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Each assignment goes through a property setter, so the object is marked modified. Slot
        /// 16 goes through Associate.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_sourceName : SourceName = ValueOf<string>(value__); break;
                case slotNum_calculation : Calculation = ValueOf<string>(value__); break;
                case slotNum_fromClause : FromClause = ValueOf<string>(value__); break;
                case slotNum_fromClauseAccessString : FromClauseAccessString = ValueOf<string>(value__); break;
                case slotNum_within : Within = ValueOf<bool>(value__); break;
                // The cast accepts null, but a value that is not a Member throws
                // InvalidCastException.
                case slotNum_fromClauseSourceMember : FromClauseSourceMember = (Member)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_sourceName : return sourceName;
                case slotNum_calculation : return calculation;
                case slotNum_fromClause : return fromClause;
                case slotNum_fromClauseAccessString : return fromClauseAccessString;
                case slotNum_within : return within;
                case slotNum_fromClauseSourceMember : return fromClauseSourceMember;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Unlike SetMemberValue, this writes the fields directly: no SetModified, no OnModified
        /// and no Associate. Slot 16 accepts any IReference.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_sourceName : sourceName = ValueOf<string>(value__); break;
                case slotNum_calculation : calculation = ValueOf<string>(value__); break;
                case slotNum_fromClause : fromClause = ValueOf<string>(value__); break;
                case slotNum_fromClauseAccessString : fromClauseAccessString = ValueOf<string>(value__); break;
                case slotNum_within : within = ValueOf<bool>(value__); break;
                case slotNum_fromClauseSourceMember : fromClauseSourceMember = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A list with no parent object. The overload below ties the list to a parent, flags and
        /// slot, and lets the caller choose whether data is fetched.
        /// </summary>
        public static IndexedList<Property> Collection()
        {
            return new IndexedList<Property>(ItsObjectClass, null, new FlagSet(1), 0, false, 2, 0);
        }
        public static IndexedList<Property> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Property>(ItsObjectClass,
                 parent, flags, slot, getData, 2, 0);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// The row of the Property in the table of its base class.
        /// </summary>
        private Reference baseClassReference
        {
            // The row comes from BaseClassRow for the base object class; nothing is stored in this
            // object.
            get { return BaseClassRow(objClass.BaseObjectClass); }
            set { BaseClassReference(this, value); }
        }

        private string sourceName;

        public string SourceName
        {
            get { return sourceName; }
            set
            {
                // SetModified runs before the value changes and OnModified after it. Every setter
                // here follows this order.
                SetModified(); sourceName = value; OnModified();
            }
        }

        private string calculation;

        public string Calculation
        {
            get { return calculation; }
            set
            {
                SetModified(); calculation = value; OnModified();
            }
        }

        private string fromClause;

        public string FromClause
        {
            get { return fromClause; }
            set
            {
                SetModified(); fromClause = value; OnModified();
            }
        }

        private string fromClauseAccessString;

        public string FromClauseAccessString
        {
            get { return fromClauseAccessString; }
            set
            {
                SetModified(); fromClauseAccessString = value; OnModified();
            }
        }

        private bool within;

        public bool Within
        {
            get { return within; }
            set
            {
                SetModified(); within = value; OnModified();
            }
        }

        private IReference fromClauseSourceMember;

        /// <summary>
        /// A field that holds a reference which is not yet a Member is dereferenced once, under
        /// locker, with no parent. The field is then replaced by the object, so later reads skip
        /// the lookup. A null field returns null.
        /// </summary>
        public Member FromClauseSourceMember
        {
            get
            {

                // Resolve the member if required
                if (!(fromClauseSourceMember is Member) && fromClauseSourceMember != null)
                    lock (locker) { fromClauseSourceMember = fromClauseSourceMember.DeReference(null); }

                return (Member)fromClauseSourceMember;
            }
            set
            {
                // Associate records the link under slotNum_fromClauseSourceMember. DePersist and
                // CallTree use the same slot.
                Associate(value, ref fromClauseSourceMember, slotNum_fromClauseSourceMember);
            }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
