// Generated members of Module: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Module.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Module :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Key number 0 gives the Name value in GetKey; NumberOfKeys and DefaultKeyNumber are
        /// passed to every IndexedList made by Collection, so a new key needs a case in GetKey and
        /// a higher NumberOfKeys.
        /// </summary>
        public const int NameKey = 0;

        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// SetMemberFromMessage and SaveToMessage use the literals 1, 2 and 3 rather than these
        /// constants, so a slot changed here must be changed in both of them too.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_moduleType = 2;
        private const int slotNum_assemblyCode = 3;

        /// <summary>
        /// These column names are used only for reading in FillFromDatabase; SaveToDatabase passes
        /// the parameter names "Name", "ModuleType" and "AssemblyCode" instead.
        /// </summary>
        private const string dbColName_name = "Module_name";
        private const string dbColName_moduleType = "Module_moduleType";
        private const string dbColName_assemblyCode = "Module_assemblyCode";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Null until SetObjectClass runs, so Class, ItsObjectClass, Collection and SaveToDatabase
        /// all see null before the class is bound.
        /// </summary>
        private static ObjectClass objClass = null;


        /// <summary>
        /// ObjectClass.SetMetaData finds this method by reflection as a public static method
        /// declared here, by name, so renaming it or changing its access stops the class from being
        /// bound.
        /// </summary>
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

        public Module() : this(true, true) { }

        /// <summary>
        /// The base gets false for both flags; InitialiseMembers then applies the caller's flags,
        /// and its override calls the base's version first.
        /// </summary>
        public Module(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage; it does not call InitialiseMembers, so
        /// name and assemblyCode stay null until filled.
        /// </summary>
        protected Module(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1075052544);
            }
        }

        /// <summary>
        /// SetMetaData looks this method up by name and wraps it in a CreateFromDatabase delegate,
        /// so its signature must keep matching that delegate.
        /// </summary>
        public static Module CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Module instance = new Module(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base columns are read first; moduleType is stored as an Int32 and cast back to the
        /// enum without a range check.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            moduleType = (ModuleType)db__.ReadInt32(dr__, dbColName_moduleType);
            assemblyCode = db__.ReadBytes(dr__, dbColName_assemblyCode);
        }

        /// <summary>
        /// SaveObject is repeated while it reports recorded as true, with every parameter set again
        /// on each pass; a false result from SaveObject ends the save at once with false.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no PreviousVersion the old version is taken as one below the current one:
                // VersionNumber 5 gives oldVersion 4 and newVersion 5.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("ModuleType", (int)moduleType);
                db__.SetParameter("AssemblyCode", assemblyCode);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Module CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Module instance = new Module(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Slots other than 1 to 3 go to the base, which is the only code here that receives
        /// length__.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : moduleType = (ModuleType)message__.ReadInt32(); break;
                case 3 : assemblyCode = message__.ReadBytes(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is always called with false, so the closing -1 is appended once, only by the
        /// call made for the top-level object, after all of its members.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, (int)moduleType);
            message__.Append(3, assemblyCode);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Scalars become an empty string and a zero-length array; moduleType keeps its default
        /// enum value, and there are no collections to create.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                assemblyCode = new byte[0];
            }

            if (initCollections__)
            {
            }
        }

        public override void DePersist(object context__)
        {

            base.DePersist(context__);
        }

        /// <summary>
        /// Module has no member objects to walk, so only the base is visited: before this class
        /// when RootFirst is set, where a false result stops the walk, or after it otherwise, where
        /// its result is ignored.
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
        /// Goes through the properties, whereas GetFieldValue reads the fields directly.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_moduleType : return ModuleType;
                case slotNum_assemblyCode : return AssemblyCode;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Assigns through the property setters, which call SetModified and OnModified;
        /// SetFieldValue writes the fields with neither call.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_moduleType : ModuleType = ValueOf<ModuleType>(value__); break;
                case slotNum_assemblyCode : AssemblyCode = ValueOf<byte[]>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_moduleType : return moduleType;
                case slotNum_assemblyCode : return assemblyCode;
                default : return base.GetFieldValue(slot__);
            }
        }

        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_moduleType : moduleType = ValueOf<ModuleType>(value__); break;
                case slotNum_assemblyCode : assemblyCode = ValueOf<byte[]>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A list with no parent, slot 0 and getData false, keyed as described by NumberOfKeys and
        /// DefaultKeyNumber.
        /// </summary>
        public static IndexedList<Module> Collection()
        {
            return new IndexedList<Module>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        public static IndexedList<Module> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Module>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when the parent is missing or is not a Package.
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

        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                // SetModified runs before the new value is stored and OnModified after it, so each
                // handler sees the value as it stands at that point.
                SetModified(); name = value; OnModified();
            }
        }

        private ModuleType moduleType;

        public ModuleType ModuleType
        {
            get { return moduleType; }
            set
            {
                SetModified(); moduleType = value; OnModified();
            }
        }

        private byte[] assemblyCode;

        /// <summary>
        /// The getter returns the array itself, so changing its bytes in place does not call
        /// SetModified or OnModified; only assigning a new array does.
        /// </summary>
        public byte[] AssemblyCode
        {
            get { return assemblyCode; }
            set
            {
                SetModified(); assemblyCode = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                // NameKey looks an object up by Name; any other key number is handled by the base.
                case NameKey : return Name;
                default : return base.GetKey(keyNum__);
            }
        }

        public override string NominativeText
        {
            get
            {
                // The base class's text comes first, then Name, joined with AnnotationSeparator.
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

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
