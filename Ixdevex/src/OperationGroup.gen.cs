// Generated members of OperationGroup: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in OperationGroup.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class OperationGroup :
        Member
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// The two nested lists use slots 11 and 12. The collection factories and CallTree get
        /// these numbers so that each list and each tree visit knows which slot of the group it
        /// belongs to.
        /// </summary>
        private const int slotNum_operations = 11;
        private const int slotNum_operationGroups = 12;


        #endregion

        #region Class MetaData

        /// <summary>
        /// The class object is one static value shared by every OperationGroup. The
        /// baseClassReference getter dereferences it, so SetObjectClass must run before that getter
        /// is used, or the null objClass makes it throw.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Every group shares these flag sets, and passes them both when creating lists eagerly in
        /// InitialiseMembers and when creating them lazily in the properties.
        /// </summary>
        private static readonly FlagSet OperationsFlagSet = new FlagSet(1280);
        private static readonly FlagSet OperationGroupsFlagSet = new FlagSet(1024);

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

        public OperationGroup() : this(true, true) { }

        // Nested Collections

        private IndexedList<Operation> operations = null;
        /// <summary>
        /// Both lists stay null until InitialiseMembers runs with initCollections true or the
        /// Operations or OperationGroups property is first read.
        /// </summary>
        private IndexedList<OperationGroup> operationGroups = null;

        /// <summary>
        /// The base gets false, false, and InitialiseMembers then initialises each level once
        /// through the override chain.
        /// </summary>
        public OperationGroup(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// This constructor leaves both lists null, so a group made from a row or message loads its
        /// lists from the database on first access.
        /// </summary>
        protected OperationGroup(Reference thisObj, IReference parentObj)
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

        public static OperationGroup CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            OperationGroup instance = new OperationGroup(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            // The OperationGroup_parent column goes through the baseClassReference setter into
            // BaseClassReference(this, value). The nested lists are not read here; they load
            // through the properties.
            baseClassReference = db__.ReadIReference(dr__, "OperationGroup_parent");
        }

        /// <summary>
        /// Only the id, the parent and the version numbers are saved. The nested operations and
        /// groups are not written by this method.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // oldVersion follows the same rule as in Operation: the previous version's number,
                // or VersionNumber - 1 when there is none.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static OperationGroup CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            OperationGroup instance = new OperationGroup(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // OperationGroup has no slots of its own in messages, so every slot goes to the base
            // class, and the nested lists are not read from messages.
            switch (slot__)
            {
                // Set all the fields


                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// No slots of this class are written. Only the top-level call appends -1.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container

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
            }

            // The lists created here use getData false and are not null afterwards. The lazy
            // getters then never replace them, so a group built with initCollections true does not
            // load its lists from the database.
            if (initCollections__)
            {
                operations = Operation.Collection(this, OperationsFlagSet, slotNum_operations, false);
                operationGroups = OperationGroup.Collection(this, OperationGroupsFlagSet, slotNum_operationGroups, false);
            }
        }

        public override void DePersist(object context__)
        {

            // Each child is released through DePersistFrom with the list that holds it. All
            // operations are handled first, then all nested groups, and the base class last.
            foreach (Operation x in Operations)
                x.DePersistFrom(Operations, context__);

            foreach (OperationGroup x in OperationGroups)
                x.DePersistFrom(OperationGroups, context__);

            base.DePersist(context__);
        }

        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            // Going through the properties loads the lists if they are still null. The results of
            // the two CallTree calls are ignored, so a failure inside a child list does not change
            // the true result.
            Operations.CallTree(callTreeData__, slotNum_operations);
            OperationGroups.CallTree(callTreeData__, slotNum_operationGroups);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                // The properties load a list that is still null, while GetFieldValue returns the
                // raw fields, which can be null.
                case slotNum_operations : return Operations;
                case slotNum_operationGroups : return OperationGroups;
                default : return base.GetMemberValue(slot__);
            }
        }

        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                // There are no cases for slots 11 and 12, so the nested lists cannot be replaced
                // through SetMemberValue; those slots go to the base class.
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_operations : return operations;
                case slotNum_operationGroups : return operationGroups;
                default : return base.GetFieldValue(slot__);
            }
        }

        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<OperationGroup> Collection()
        {
            // The list is built with key count 2 and default key 0 as literals, with no parent and
            // getData false.
            return new IndexedList<OperationGroup>(ItsObjectClass, null, new FlagSet(1), 0, false, 2, 0);
        }
        public static IndexedList<OperationGroup> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<OperationGroup>(ItsObjectClass,
                 parent, flags, slot, getData, 2, 0);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// The row of the OperationGroup in the table of its base class.
        /// </summary>
        private Reference baseClassReference
        {
            // The row is looked up in the table of the base class, so the getter needs objClass
            // and its BaseObjectClass to be set.
            get { return BaseClassRow(objClass.BaseObjectClass); }
            set { BaseClassReference(this, value); }
        }

        public IndexedList<Operation> Operations
        {
            // The null check and the creation happen under locker, so concurrent first reads
            // create only one list. The list is returned after the lock is released, with getData
            // true.
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (operations == null)
                        operations = Operation.Collection(this, OperationsFlagSet,
                                        slotNum_operations, true);
                }

                return operations;
            }
        }

        public int OperationsCount
        {
            // Reading the count creates and loads the list if it has not been created yet.
            get { return Operations.Count; }
        }

        public IndexedList<OperationGroup> OperationGroups
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (operationGroups == null)
                        operationGroups = OperationGroup.Collection(this, OperationGroupsFlagSet,
                                        slotNum_operationGroups, true);
                }

                // As with Operations, the null check and the creation happen under locker, and the
                // list is returned after the lock is released.
                return operationGroups;
            }
        }

        public int OperationGroupsCount
        {
            get { return OperationGroups.Count; }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
