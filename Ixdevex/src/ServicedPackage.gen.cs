// Generated members of ServicedPackage: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in ServicedPackage.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ServicedPackage :
        Persistent
    {
        #region Key Access Methods


        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slots 1 and 2 match the literal case labels in SetMemberFromMessage and the literal tags
        /// in SaveToMessage, so all of them must change together.
        /// </summary>
        private const int slotNum_package = 1;
        private const int slotNum_environment = 2;

        /// <summary>
        /// FillFromDatabase reads these columns, while SaveToDatabase passes the values under the
        /// parameter names "Package" and "Environment".
        /// </summary>
        private const string dbColName_package = "ServicedPackage_package";
        private const string dbColName_environment = "ServicedPackage_environment";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Every ServicedPackage shares this field, and it stays null until SetObjectClass runs.
        /// Class, ItsObjectClass, both Collection overloads and SaveObject read it.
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

        public ServicedPackage() : this(true, true) { }

        /// <summary>
        /// The base gets false, false, and InitialiseMembers runs the base initialisation with the
        /// caller's flags.
        /// </summary>
        public ServicedPackage(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// CreateFromDatabase and CreateFromMessage use this constructor. It skips
        /// InitialiseMembers, whose own part in this class is empty, so only the base
        /// initialisation is left out.
        /// </summary>
        protected ServicedPackage(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // Each read builds a new FlagSet.
                return new FlagSet(1310720);
            }
        }

        public static ServicedPackage CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            ServicedPackage instance = new ServicedPackage(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            // The base reads its columns first. package and environment are then stored as
            // IReference values, and the Package and Environment getters resolve them on first
            // read.
            base.FillFromDatabase(db__, dr__);

            package = db__.ReadIReference(dr__, dbColName_package);
            environment = db__.ReadIReference(dr__, dbColName_environment);
        }

        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            // Each pass sets every parameter again and calls SaveObject. A false return ends with
            // false, and the loop repeats while recorded comes back true.
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no previous version, VersionNumber 3 gives oldVersion 2. Otherwise the
                // previous version's number is used.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                // The stored IReference fields are passed as they are, whether resolved or not.
                db__.SetParameter("Package", package);
                db__.SetParameter("Environment", environment);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static ServicedPackage CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            ServicedPackage instance = new ServicedPackage(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            // Slots 1 and 2 store references read from the message without resolving them, and any
            // other slot goes to the base.
            switch (slot__)
            {
                // Set all the fields

                case 1 :
                    package = (IReference)message__.ReadIReference();
                    break;
                case 2 :
                    environment = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, package);
            // The raw fields are appended, so writing a message never resolves either reference.
            message__.Append(2, environment);

            // The base was called with false, so only the outermost call appends -1, after both
            // members.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// This class has no scalars or collections of its own, so both branches are empty and only
        /// the base part runs.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
            }

            if (initCollections__)
            {
            }
        }

        public override void DePersist(object context__)
        {

            // Both references are deassociated, package first and then environment, before the
            // base de-persists the object.
            Persistent.DeAssociate(this, package, slotNum_package);

            Persistent.DeAssociate(this, environment, slotNum_environment);

            base.DePersist(context__);
        }

        /// <summary>
        /// Reading the Package and Environment properties resolves both references while the tree
        /// is walked. With RootFirst a false base result stops the walk; otherwise the base runs
        /// last and its result is ignored.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            callTreeData__.TreeCallAssociated(Package, this, slotNum_package, callTreeData__);
            callTreeData__.TreeCallAssociated(Environment, this, slotNum_environment, callTreeData__);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Slots 1 and 2 return resolved objects through the properties, while GetFieldValue
        /// returns the stored references.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_package : return Package;
                case slotNum_environment : return Environment;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// The values are cast to Package and Environment, so another type throws
        /// InvalidCastException, and null passes. The setters then call Associate.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_package : Package = (Package)value__; break;
                case slotNum_environment : Environment = (Environment)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_package : return package;
                case slotNum_environment : return environment;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// The values are stored as IReference directly, without going through Associate.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_package : package = (IReference)value__; break;
                case slotNum_environment : environment = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        public static IndexedList<ServicedPackage> Collection()
        {
            // Zero keys and a default key number of -1 are passed here, and this class has no key
            // constants or GetKey override.
            return new IndexedList<ServicedPackage>(ItsObjectClass, null, new FlagSet(1), 0, false, 0, -1);
        }
        public static IndexedList<ServicedPackage> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<ServicedPackage>(ItsObjectClass,
                 parent, flags, slot, getData, 0, -1);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// This is null when there is no parent or the parent is not a Server.
        /// </summary>
        public Server ParentServer
        {
            get
            {
                return Parent as Server;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// The field holds either an unresolved reference or, once the Package getter has run, the
        /// resolved Package object.
        /// </summary>
        private IReference package;

        public Package Package
        {
            // A null field returns null. A non-null field that is not yet a Package is resolved
            // through DeReference(null) under the lock, and the result replaces the field, so
            // later reads skip the lookup.
            get
            {

                // Resolve the member if required
                if (!(package is Package) && package != null)
                    lock (locker) { package = package.DeReference(null); }

                return (Package)package;
            }
            set
            {
                // Associate receives the field by ref, so it can replace the stored reference
                // itself.
                Associate(value, ref package, slotNum_package);
            }
        }

        /// <summary>
        /// Like package, this holds an unresolved reference until the Environment getter replaces
        /// it with the resolved object.
        /// </summary>
        private IReference environment;

        public Environment Environment
        {
            // A null field returns null, and an unresolved one is replaced under the lock by the
            // result of DeReference(null).
            get
            {

                // Resolve the member if required
                if (!(environment is Environment) && environment != null)
                    lock (locker) { environment = environment.DeReference(null); }

                return (Environment)environment;
            }
            set
            {
                // The field is passed by ref with slot 2, so Associate can change the stored
                // reference.
                Associate(value, ref environment, slotNum_environment);
            }
        }

        #endregion

        #region Key Access Methods

        #endregion
    }
}
