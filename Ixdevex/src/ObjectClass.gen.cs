// Generated members of ObjectClass: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in ObjectClass.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ObjectClass :
        PersistentClass
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slots 4 to 11 belong to this class, and any other slot number is passed on to the base
        /// class. The message methods below use the same numbers as literals, so any renumbering
        /// has to be made there as well. Members (9) and Layouts (10) are collections, so they have
        /// no database column and no message entry.
        /// </summary>
        private const int slotNum_baseObjectClass = 4;
        private const int slotNum_classOfParent = 5;
        private const int slotNum_classCategory = 6;
        private const int slotNum_classFlagSet = 7;
        private const int slotNum_order = 8;
        private const int slotNum_members = 9;
        private const int slotNum_layouts = 10;
        private const int slotNum_databaseObjectsCreated = 11;

        /// <summary>
        /// Each column is prefixed with the class name. FillFromDatabase reads these columns, while
        /// SaveToDatabase passes the same values as parameters with their own names, such as
        /// "BaseObjectClass".
        /// </summary>
        private const string dbColName_baseObjectClass = "ObjectClass_baseObjectClass";
        private const string dbColName_classOfParent = "ObjectClass_classOfParent";
        private const string dbColName_classCategory = "ObjectClass_classCategory";
        private const string dbColName_classFlagSet = "ObjectClass_classFlagSet";
        private const string dbColName_order = "ObjectClass_order";
        private const string dbColName_databaseObjectsCreated = "ObjectClass_databaseObjectsCreated";

        #endregion

        #region Class MetaData

        /// <summary>
        /// This is shared by every instance and stays null until SetObjectClass runs. Class,
        /// ItsObjectClass, SaveToDatabase, Collection and baseClassReference all read it.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// These flag sets are used both when InitialiseMembers creates the collections empty and
        /// when Members or Layouts creates them lazily, so both paths build the same kind of list.
        /// </summary>
        private static readonly FlagSet MembersFlagSet = new FlagSet(1026);
        private static readonly FlagSet LayoutsFlagSet = new FlagSet(1024);

        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// The result is the static class object and does not depend on the instance, so it is null
        /// until SetObjectClass has been called.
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
        /// A new object gets both its scalar defaults and its empty collections.
        /// </summary>
        public ObjectClass() : this(true, true) { }

        // Nested Collections

        private IndexedList<Member> members = null;
        private IndexedList<Layout> layouts = null;

        /// <summary>
        /// The base constructor is told to initialise nothing. The virtual InitialiseMembers then
        /// calls base.InitialiseMembers with the caller's flags, so each level is initialised once
        /// and with the same flags.
        /// </summary>
        public ObjectClass(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage: nothing is initialised, because the
        /// fill methods set the scalars. Members and layouts stay null until their properties first
        /// create them and read them from the database.
        /// </summary>
        protected ObjectClass(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // A new FlagSet is built on each read.
                return new FlagSet(1079246848);
            }
        }

        /// <summary>
        /// Callers use this instead of the public constructors, so the scalars are not set to
        /// defaults before the row overwrites them.
        /// </summary>
        public static ObjectClass CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            ObjectClass instance = new ObjectClass(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base fields are read first, then this class's columns. The flag set is stored as an
        /// Int32 and cast back. The last line assigns through the private baseClassReference
        /// setter, which hands the value read from "ObjectClass_parent" to BaseClassReference.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            baseObjectClass = db__.ReadIReference(dr__, dbColName_baseObjectClass);
            classOfParent = db__.ReadIReference(dr__, dbColName_classOfParent);
            classCategory = db__.ReadIReference(dr__, dbColName_classCategory);
            classFlagSet = (FlagSet)db__.ReadInt32(dr__, dbColName_classFlagSet);
            order = db__.ReadInt32(dr__, dbColName_order);
            databaseObjectsCreated = db__.ReadCoercedString(dr__, dbColName_databaseObjectsCreated);
            baseClassReference = db__.ReadIReference(dr__, "ObjectClass_parent");
        }

        /// <summary>
        /// All parameters are set again on each pass, and SaveObject is called for as long as it
        /// reports recorded as true. A false result from SaveObject is returned at once. Members
        /// and layouts are not written here.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no PreviousVersion, the old version is taken as one less than the current
                // one. For example, VersionNumber 7 gives oldVersion 6 and newVersion 7.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("BaseObjectClass", baseObjectClass);
                db__.SetParameter("ClassOfParent", classOfParent);
                db__.SetParameter("ClassCategory", classCategory);
                db__.SetParameter("ClassFlagSet", (int)classFlagSet);
                db__.SetParameter("Order", order);
                db__.SetParameter("DatabaseObjectsCreated", databaseObjectsCreated);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// The message counterpart of CreateFromDatabase: it uses the same uninitialised
        /// constructor and then reads the fields.
        /// </summary>
        public static ObjectClass CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            ObjectClass instance = new ObjectClass(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Only slots 4 to 8 and 11 are handled here, matching what SaveToMessage appends. The
        /// length argument is passed only to the base class.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 4 :
                    baseObjectClass = (IReference)message__.ReadIReference();
                    break;
                case 5 :
                    classOfParent = (IReference)message__.ReadIReference();
                    break;
                case 6 :
                    classCategory = (IReference)message__.ReadIReference();
                    break;
                case 7 : classFlagSet = (FlagSet)message__.ReadInt32(); break;
                case 8 : order = message__.ReadInt32(); break;
                case 11 : databaseObjectsCreated = message__.ReadCoercedString(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base class is called with topLevel false so that the -1 end marker is appended only
        /// once, after this class's own slots.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(4, baseObjectClass);
            message__.Append(5, classOfParent);
            message__.Append(6, classCategory);
            message__.Append(7, (int)classFlagSet);
            message__.Append(8, order);
            message__.Append(11, databaseObjectsCreated);

            // Only the outermost call ends the message. A subclass calling this with false leaves
            // the message open for its own slots.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Of this class's scalars, only databaseObjectsCreated gets an explicit value (an empty
        /// string). The references, the flag set and order keep their default values.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                databaseObjectsCreated = String.Empty;
            }

            if (initCollections__)
            {
                // getData is false here, so a newly built object does not query the database for
                // its lists.
                members = Member.Collection(this, MembersFlagSet, slotNum_members, false);
                layouts = Layout.Collection(this, LayoutsFlagSet, slotNum_layouts, false);
            }
        }

        /// <summary>
        /// The three references are detached under their slot numbers before the contained members
        /// and layouts are de-persisted, and the base class is handled last. Members and Layouts
        /// are read through their properties, so a collection not yet loaded is first read from the
        /// database.
        /// </summary>
        public override void DePersist(object context__)
        {

            Persistent.DeAssociate(this, baseObjectClass, slotNum_baseObjectClass);

            Persistent.DeAssociate(this, classOfParent, slotNum_classOfParent);

            Persistent.DeAssociate(this, classCategory, slotNum_classCategory);

            foreach (Member x in Members)
                x.DePersistFrom(Members, context__);

            foreach (Layout x in Layouts)
                x.DePersistFrom(Layouts, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// RootFirst decides whether this object (through the base class) is visited before or
        /// after its associated objects and collections. Only in root-first order can a false
        /// result from the base class stop the walk; in the other order that result is ignored and
        /// true is returned.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            // The properties are used here, so unresolved references are dereferenced before they
            // are visited.
            callTreeData__.TreeCallAssociated(BaseObjectClass, this, slotNum_baseObjectClass, callTreeData__);
            callTreeData__.TreeCallAssociated(ClassOfParent, this, slotNum_classOfParent, callTreeData__);
            callTreeData__.TreeCallAssociated(ClassCategory, this, slotNum_classCategory, callTreeData__);
            Members.CallTree(callTreeData__, slotNum_members);
            Layouts.CallTree(callTreeData__, slotNum_layouts);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// The values are read through the properties, which resolve references and create
        /// collections. GetFieldValue returns the raw fields instead.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_baseObjectClass : return BaseObjectClass;
                case slotNum_classOfParent : return ClassOfParent;
                case slotNum_classCategory : return ClassCategory;
                case slotNum_classFlagSet : return ClassFlagSet;
                case slotNum_order : return Order;
                case slotNum_members : return Members;
                case slotNum_layouts : return Layouts;
                case slotNum_databaseObjectsCreated : return DatabaseObjectsCreated;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Assignments go through the properties, so references are associated and scalars call
        /// SetModified and OnModified. A value of the wrong type raises an InvalidCastException.
        /// Members and layouts have no case here and go to the base class.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_baseObjectClass : BaseObjectClass = (ObjectClass)value__; break;
                case slotNum_classOfParent : ClassOfParent = (ObjectClass)value__; break;
                case slotNum_classCategory : ClassCategory = (ClassCategory)value__; break;
                case slotNum_classFlagSet : ClassFlagSet = ValueOf<FlagSet>(value__); break;
                case slotNum_order : Order = ValueOf<int>(value__); break;
                case slotNum_databaseObjectsCreated : DatabaseObjectsCreated = ValueOf<string>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// The raw fields are returned, so a reference may still be an unresolved IReference and a
        /// collection may be null.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_baseObjectClass : return baseObjectClass;
                case slotNum_classOfParent : return classOfParent;
                case slotNum_classCategory : return classCategory;
                case slotNum_classFlagSet : return classFlagSet;
                case slotNum_order : return order;
                case slotNum_members : return members;
                case slotNum_layouts : return layouts;
                case slotNum_databaseObjectsCreated : return databaseObjectsCreated;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// This writes the fields directly, without Associate or modification notices. It suits
        /// code that restores stored state.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_baseObjectClass : baseObjectClass = (IReference)value__; break;
                case slotNum_classOfParent : classOfParent = (IReference)value__; break;
                case slotNum_classCategory : classCategory = (IReference)value__; break;
                case slotNum_classFlagSet : classFlagSet = ValueOf<FlagSet>(value__); break;
                case slotNum_order : order = ValueOf<int>(value__); break;
                case slotNum_databaseObjectsCreated : databaseObjectsCreated = ValueOf<string>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<ObjectClass> Collection()
        {
            // This is a free-standing list with no parent, flags 1 and slot 0.
            return new IndexedList<ObjectClass>(ItsObjectClass, null, new FlagSet(1), 0, false, 3, 0);
        }
        public static IndexedList<ObjectClass> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<ObjectClass>(ItsObjectClass,
                 parent, flags, slot, getData, 3, 0);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// This is null when the parent is absent or is not a Package.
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
        /// The row of the ObjectClass in the table of its base class.
        /// </summary>
        private Reference baseClassReference
        {
            // This reads the base of the class set through SetObjectClass, not this instance's
            // baseObjectClass field.
            get { return BaseClassRow(objClass.BaseObjectClass); }
            set { BaseClassReference(this, value); }
        }

        /// <summary>
        /// This holds either an unresolved IReference or the ObjectClass it resolved to.
        /// </summary>
        private IReference baseObjectClass;

        public ObjectClass BaseObjectClass
        {
            get
            {

                // Resolve the member if required
                if (!(baseObjectClass is ObjectClass) && baseObjectClass != null)
                    lock (locker) { baseObjectClass = baseObjectClass.DeReference(null); }

                return (ObjectClass)baseObjectClass;
            }
            set
            {
                // Associate receives the field by reference together with the slot number that
                // DePersist later uses to detach it.
                Associate(value, ref baseObjectClass, slotNum_baseObjectClass);
            }
        }

        private IReference classOfParent;

        public ObjectClass ClassOfParent
        {
            get
            {

                // Resolve the member if required
                if (!(classOfParent is ObjectClass) && classOfParent != null)
                    lock (locker) { classOfParent = classOfParent.DeReference(null); }

                return (ObjectClass)classOfParent;
            }
            set
            {
                Associate(value, ref classOfParent, slotNum_classOfParent);
            }
        }

        private IReference classCategory;

        public ClassCategory ClassCategory
        {
            get
            {

                // Resolve the member if required
                if (!(classCategory is ClassCategory) && classCategory != null)
                    lock (locker) { classCategory = classCategory.DeReference(null); }

                return (ClassCategory)classCategory;
            }
            set
            {
                Associate(value, ref classCategory, slotNum_classCategory);
            }
        }

        private FlagSet classFlagSet;

        public FlagSet ClassFlagSet
        {
            get { return classFlagSet; }
            set
            {
                // SetModified runs before the change and OnModified after it, and the other scalar
                // setters keep the same order.
                SetModified(); classFlagSet = value; OnModified();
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

        /// <summary>
        /// The first access creates the list with getData true, so the members are read from the
        /// database. The lock ensures only one list is created.
        /// </summary>
        public IndexedList<Member> Members
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (members == null)
                        members = Member.Collection(this, MembersFlagSet,
                                        slotNum_members, true);
                }

                return members;
            }
        }

        public int MembersCount
        {
            // Reading the count goes through Members, so it can load the collection.
            get { return Members.Count; }
        }

        public IndexedList<Layout> Layouts
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (layouts == null)
                        layouts = Layout.Collection(this, LayoutsFlagSet,
                                        slotNum_layouts, true);
                }

                return layouts;
            }
        }

        public int LayoutsCount
        {
            get { return Layouts.Count; }
        }

        private string databaseObjectsCreated;

        /// <summary>
        /// InitialiseMembers sets this to an empty string, and FillFromDatabase reads it with
        /// ReadCoercedString.
        /// </summary>
        public string DatabaseObjectsCreated
        {
            get { return databaseObjectsCreated; }
            set
            {
                SetModified(); databaseObjectsCreated = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
