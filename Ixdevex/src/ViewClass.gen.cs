// Generated members of ViewClass: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in ViewClass.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ViewClass :
        ObjectClass
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot 12 identifies the root view node: SetMemberFromMessage and SaveToMessage use the
        /// literal 12, while CallTree and the four member and field switches use this constant, so
        /// a change here must be made in both places.
        /// </summary>
        private const int slotNum_rootViewNode = 12;

        /// <summary>
        /// Column read by FillFromDatabase; SaveToDatabase passes the node under the parameter name
        /// "RootViewNode" rather than this column name.
        /// </summary>
        private const string dbColName_rootViewNode = "ViewClass_rootViewNode";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Shared by every ViewClass and null until SetObjectClass runs, so Class, ItsObjectClass,
        /// SaveToDatabase, the Collection factories and baseClassReference all rely on it being set
        /// first.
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

        public ViewClass() : this(true, true) { }

        /// <summary>
        /// The base gets false, false, and then InitialiseMembers runs; its override calls
        /// base.InitialiseMembers with the caller's flags before it gives the view a new root node.
        /// </summary>
        public ViewClass(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage: it skips InitialiseMembers because the
        /// fields are filled from the row or the message straight afterwards.
        /// </summary>
        protected ViewClass(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // The same fixed value for every instance, not read from any field; SetClassInfo
                // sets ClassFlagSet from the category instead.
                return new FlagSet(1079246848);
            }
        }

        public static ViewClass CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            ViewClass instance = new ViewClass(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Fields of the base class are read first; the root node is kept as an unresolved
        /// reference until the RootViewNode getter first loads it.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            rootViewNode = db__.ReadIReference(dr__, dbColName_rootViewNode);
            // The base-class row comes from the column named after the parent, not from a column
            // of its own.
            baseClassReference = db__.ReadIReference(dr__, "ViewClass_parent");
        }

        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // The parameters are set again on each pass, and SaveObject is called until it reports
            // recorded as false; if SaveObject returns false, the save stops and returns false.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no previous version the old version is taken as one less than the current
                // one, for example 5 gives 4.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                // The raw field is passed, a ViewNode or a still-unresolved reference, so saving
                // does not load the node.
                db__.SetParameter("RootViewNode", rootViewNode);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static ViewClass CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            ViewClass instance = new ViewClass(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // Slot 12 reads the root node as an unresolved reference; any other slot is passed on
            // to the base class.
            switch (slot__)
            {
                // Set all the fields

                case 12 :
                    rootViewNode = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base writes with topLevel false, so only the outermost call appends -1, and it does
        /// so after slot 12.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(12, rootViewNode);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                // Goes through the setter, so the new empty node is adopted under slot 12; this
                // class has no collections to initialise.
                RootViewNode = new ViewNode();
            }

            if (initCollections__)
            {
            }
        }

        public override void DePersist(object context__)
        {

            // Uses the getter, so an unresolved root node is loaded before it is de-persisted, and
            // this happens before the base class is de-persisted.
            if (RootViewNode != null)
                RootViewNode.DePersist(context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst the base handles this object first, and a false from it ends the walk;
        /// otherwise the root node goes first and the base after it, with its result ignored.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            if (RootViewNode != null)
                RootViewNode.CallTree(callTreeData__, slotNum_rootViewNode);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                // Member access goes through RootViewNode and resolves the reference;
                // GetFieldValue returns the raw field.
                case slotNum_rootViewNode : return RootViewNode;
                default : return base.GetMemberValue(slot__);
            }
        }

        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                // The cast throws for a value that is not a ViewNode, while null passes through to
                // the setter.
                case slotNum_rootViewNode : RootViewNode = (ViewNode)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_rootViewNode : return rootViewNode;
                default : return base.GetFieldValue(slot__);
            }
        }

        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                // Sets the raw field with no adoption and no resolving, as FillFromDatabase and
                // SetMemberFromMessage do.
                case slotNum_rootViewNode : rootViewNode = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<ViewClass> Collection()
        {
            // No parent, FlagSet(1), slot 0 and no data fetched; the final 3, 0 are the same in
            // the overload that takes a parent.
            return new IndexedList<ViewClass>(ItsObjectClass, null, new FlagSet(1), 0, false, 3, 0);
        }
        public static IndexedList<ViewClass> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<ViewClass>(ItsObjectClass,
                 parent, flags, slot, getData, 3, 0);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// The row of the ViewClass in the table of its base class.
        /// </summary>
        private Reference baseClassReference
        {
            // The row is found through the base class of the shared metadata, so objClass must be
            // set before this is read.
            get { return BaseClassRow(objClass.BaseObjectClass); }
            set { BaseClassReference(this, value); }
        }

        private IReference rootViewNode;

        public ViewNode RootViewNode
        {
            get
            {

                // Resolve the member if required
                if (!(rootViewNode is ViewNode) && rootViewNode != null)
                    lock (locker) { rootViewNode = rootViewNode.DeReference(this); }

                return (ViewNode)rootViewNode;
            }
            set
            {
                // Adopt gets the field by reference together with slot 12, the slot CallTree also
                // reports for this node.
                Adopt(value, ref rootViewNode, slotNum_rootViewNode);
            }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
