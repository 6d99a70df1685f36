// Generated members of ViewMember: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in ViewMember.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ViewMember :
        Member
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slots 11 to 13 also appear as literals in SetMemberFromMessage and SaveToMessage, so a
        /// change here must be repeated there.
        /// </summary>
        private const int slotNum_traverse = 11;
        private const int slotNum_aggregate = 12;
        private const int slotNum_ordinal = 13;

        /// <summary>
        /// Columns read by FillFromDatabase; SaveToDatabase uses the parameter names Traverse,
        /// Aggregate and Ordinal instead.
        /// </summary>
        private const string dbColName_traverse = "ViewMember_traverse";
        private const string dbColName_aggregate = "ViewMember_aggregate";
        private const string dbColName_ordinal = "ViewMember_ordinal";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Shared by every ViewMember and null until SetObjectClass runs; Class, ItsObjectClass,
        /// SaveToDatabase, the Collection factories and baseClassReference all read it.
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
        /// A new member gets an empty traverse; aggregate and ordinal keep the zero defaults of
        /// their types until UpdateViewMember sets them.
        /// </summary>
        public ViewMember() : this(true, true) { }

        /// <summary>
        /// The base gets false, false, and then InitialiseMembers runs, which calls the base
        /// version with the caller's flags before it sets the traverse.
        /// </summary>
        public ViewMember(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by the database and message factories, which fill every field right after, so
        /// InitialiseMembers is skipped.
        /// </summary>
        protected ViewMember(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // A fixed value for every instance, not derived from any field.
                return new FlagSet(1081344000);
            }
        }

        public static ViewMember CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            ViewMember instance = new ViewMember(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Base fields are read first. The aggregate is stored as an int and cast back, and in C#
        /// such a cast does not check that the number names a defined AggregateFunction.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            // Read as a coerced string, the same reading that SetMemberFromMessage does for slot
            // 11.
            traverse = db__.ReadCoercedString(dr__, dbColName_traverse);
            aggregate = (AggregateFunction)db__.ReadInt32(dr__, dbColName_aggregate);
            ordinal = db__.ReadInt32(dr__, dbColName_ordinal);
            baseClassReference = db__.ReadIReference(dr__, "ViewMember_parent");
        }

        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // Parameters are set again on each pass until SaveObject reports recorded as false; a
            // false return from SaveObject ends the save with false.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // Without a previous version the old version is the current one minus one, for
                // example 3 gives 2.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Traverse", traverse);
                // Written as an int so that FillFromDatabase can read it back with ReadInt32 and
                // the cast.
                db__.SetParameter("Aggregate", (int)aggregate);
                db__.SetParameter("Ordinal", ordinal);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static ViewMember CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            ViewMember instance = new ViewMember(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // Slots 11 to 13 fill the fields directly with no modification marking; any other slot
            // is handled by the base class.
            switch (slot__)
            {
                // Set all the fields

                case 11 : traverse = message__.ReadCoercedString(); break;
                case 12 : aggregate = (AggregateFunction)message__.ReadInt32(); break;
                case 13 : ordinal = message__.ReadInt32(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base writes first with topLevel false; the three slots then follow in order, and
        /// only a top-level call appends -1 after them.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(11, traverse);
            message__.Append(12, (int)aggregate);
            message__.Append(13, ordinal);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Only the traverse needs a value here, the empty string; the value-type fields already
        /// default to zero, and there are no collections.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                traverse = String.Empty;
            }

            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// No objects of its own are held, so only the base class is de-persisted.
        /// </summary>
        public override void DePersist(object context__)
        {

            base.DePersist(context__);
        }

        /// <summary>
        /// No child objects to visit, so the only work is the base call: before returning true when
        /// RootFirst is set, after it otherwise.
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
        /// Values are returned through the properties; GetFieldValue reads the same fields
        /// directly, and for these plain fields the result is the same.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_traverse : return Traverse;
                case slotNum_aggregate : return Aggregate;
                case slotNum_ordinal : return Ordinal;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Assigning through the properties calls SetModified and OnModified for each change;
        /// SetFieldValue writes the fields without either call.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_traverse : Traverse = ValueOf<string>(value__); break;
                case slotNum_aggregate : Aggregate = ValueOf<AggregateFunction>(value__); break;
                case slotNum_ordinal : Ordinal = ValueOf<int>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_traverse : return traverse;
                case slotNum_aggregate : return aggregate;
                case slotNum_ordinal : return ordinal;
                default : return base.GetFieldValue(slot__);
            }
        }

        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_traverse : traverse = ValueOf<string>(value__); break;
                case slotNum_aggregate : aggregate = ValueOf<AggregateFunction>(value__); break;
                case slotNum_ordinal : ordinal = ValueOf<int>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<ViewMember> Collection()
        {
            // Built like the ViewClass collection except that the second-to-last argument is 2
            // rather than 3.
            return new IndexedList<ViewMember>(ItsObjectClass, null, new FlagSet(1), 0, false, 2, 0);
        }
        public static IndexedList<ViewMember> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<ViewMember>(ItsObjectClass,
                 parent, flags, slot, getData, 2, 0);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// The row of the ViewMember in the table of its base class.
        /// </summary>
        private Reference baseClassReference
        {
            // Found through the base class of the shared metadata, so objClass must already be
            // set.
            get { return BaseClassRow(objClass.BaseObjectClass); }
            set { BaseClassReference(this, value); }
        }

        private string traverse;

        public string Traverse
        {
            get { return traverse; }
            // The setter marks the member modified even when the value is unchanged; for that
            // reason UpdateViewMember compares each value before assigning it.
            set
            {
                SetModified(); traverse = value; OnModified();
            }
        }

        private AggregateFunction aggregate;

        public AggregateFunction Aggregate
        {
            get { return aggregate; }
            // The same marking applies here: SetModified runs before the assignment and OnModified
            // after it.
            set
            {
                SetModified(); aggregate = value; OnModified();
            }
        }

        private int ordinal;

        public int Ordinal
        {
            get { return ordinal; }
            // Ordinal comes from token [4] in UpdateViewMember, which assigns it only when it
            // differs.
            set
            {
                SetModified(); ordinal = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
