// Generated members of Workspace: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Workspace.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Workspace :
        Persistent, IMetaReferable
    {
        #region Key Access Methods

        /// <summary>
        /// Key number for which GetKey returns Name. It equals DefaultKeyNumber, and both it and
        /// NumberOfKeys are passed to every IndexedList that Collection builds.
        /// </summary>
        public const int NameKey = 0;

        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// The message code below uses the bare numbers 1 to 7 for these slots, in
        /// SetMemberFromMessage and SaveToMessage. Renumbering a slot here means changing those
        /// literals too, or messages will fill the wrong field.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_defaultWidth = 2;
        private const int slotNum_defaultHeight = 3;
        private const int slotNum_rootPane = 4;
        private const int slotNum_layoutStyle = 5;
        private const int slotNum_startupWorkspace = 6;
        private const int slotNum_package = 7;

        /// <summary>
        /// FillFromDatabase reads these column names. SaveToDatabase uses its own parameter names
        /// ("Name", "DefaultWidth" and so on), so renaming a column does not rename a parameter.
        /// </summary>
        private const string dbColName_name = "Workspace_name";
        private const string dbColName_defaultWidth = "Workspace_defaultWidth";
        private const string dbColName_defaultHeight = "Workspace_defaultHeight";
        private const string dbColName_rootPane = "Workspace_rootPane";
        private const string dbColName_layoutStyle = "Workspace_layoutStyle";
        private const string dbColName_startupWorkspace = "Workspace_startupWorkspace";
        private const string dbColName_package = "Workspace_package";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Stays null until SetObjectClass runs. Class, ItsObjectClass, SaveToDatabase and both
        /// Collection overloads all read it, so it must be set before any of them is used.
        /// </summary>
        private static ObjectClass objClass = null;


        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Every instance returns the same class object, the one given to SetObjectClass.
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
        /// Initialises scalars, which gives an empty name and a new root Pane. The
        /// Workspace(string) constructor relies on that Pane when it sets RootPane.Name.
        /// </summary>
        public Workspace() : this(true, true) { }

        /// <summary>
        /// The base is always built with (false, false), and this class's flags go only to
        /// InitialiseMembers. With initScalars false, as DeepClone passes, RootPane stays null
        /// until it is assigned.
        /// </summary>
        public Workspace(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It leaves the members uninitialised,
        /// because the fill that follows sets them.
        /// </summary>
        protected Workspace(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1079246848);
            }
        }

        public static Workspace CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Workspace instance = new Workspace(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base fields are read first. The three reference columns are stored unresolved; the
        /// RootPane, LayoutStyle and Package getters resolve them on first access.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            defaultWidth = db__.ReadInt32(dr__, dbColName_defaultWidth);
            defaultHeight = db__.ReadInt32(dr__, dbColName_defaultHeight);
            rootPane = db__.ReadIReference(dr__, dbColName_rootPane);
            layoutStyle = db__.ReadIReference(dr__, dbColName_layoutStyle);
            startupWorkspace = db__.ReadBoolean(dr__, dbColName_startupWorkspace);
            package = db__.ReadIReference(dr__, dbColName_package);
        }

        /// <summary>
        /// SaveObject reports through recorded. While recorded is true, every parameter is set
        /// again and the save repeats. A false return from SaveObject ends the save with false at
        /// once; true is returned only after a pass with recorded false.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no previous version, the old version is taken as one less than the current.
                // For example, VersionNumber 5 gives oldVersion 4 and newVersion 5.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("DefaultWidth", defaultWidth);
                db__.SetParameter("DefaultHeight", defaultHeight);
                db__.SetParameter("RootPane", rootPane);
                db__.SetParameter("LayoutStyle", layoutStyle);
                db__.SetParameter("StartupWorkspace", startupWorkspace);
                db__.SetParameter("Package", package);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Workspace CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Workspace instance = new Workspace(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Slots 1 to 7 match the slotNum_ constants. Any other slot, and length__, go to the base
        /// class.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : defaultWidth = message__.ReadInt32(); break;
                case 3 : defaultHeight = message__.ReadInt32(); break;
                case 4 :
                    // The reference is stored as read; the RootPane getter resolves it later.
                    rootPane = (IReference)message__.ReadIReference();
                    break;
                case 5 :
                    layoutStyle = (IReference)message__.ReadIReference();
                    break;
                case 6 : startupWorkspace = message__.ReadBoolean(); break;
                case 7 :
                    package = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// Writes each member with its slot number. Reference members go out as the raw fields,
        /// without being resolved first.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, defaultWidth);
            message__.Append(3, defaultHeight);
            message__.Append(4, rootPane);
            message__.Append(5, layoutStyle);
            message__.Append(6, startupWorkspace);
            message__.Append(7, package);

            // The base was called with false, so it writes no end marker. Only this call appends
            // the -1, and only at top level.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Scalars get an empty name and a fresh root Pane. There are no collection members to
        /// initialise.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                // Assigns through the property, so the new Pane is adopted under slotNum_rootPane
                // instead of being stored bare.
                RootPane = new Pane();
            }

            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// The owned root pane is de-persisted with this object. The layout style and package are
        /// only de-associated from their slots, and the base runs last.
        /// </summary>
        public override void DePersist(object context__)
        {

            if (RootPane != null)
                RootPane.DePersist(context__);

            Persistent.DeAssociate(this, layoutStyle, slotNum_layoutStyle);

            Persistent.DeAssociate(this, package, slotNum_package);

            base.DePersist(context__);
        }

        /// <summary>
        /// When RootFirst is true, the base runs before the members and a false result stops the
        /// walk. Otherwise the base runs after them and its result is ignored. Either way the
        /// method returns true.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            if (RootPane != null)
                RootPane.CallTree(callTreeData__, slotNum_rootPane);
            // Reading the LayoutStyle and Package properties here resolves any unresolved
            // references before they are passed on.
            callTreeData__.TreeCallAssociated(LayoutStyle, this, slotNum_layoutStyle, callTreeData__);
            callTreeData__.TreeCallAssociated(Package, this, slotNum_package, callTreeData__);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Goes through the properties, so reference slots come back resolved.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_defaultWidth : return DefaultWidth;
                case slotNum_defaultHeight : return DefaultHeight;
                case slotNum_rootPane : return RootPane;
                case slotNum_layoutStyle : return LayoutStyle;
                case slotNum_startupWorkspace : return StartupWorkspace;
                case slotNum_package : return Package;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Goes through the setters, so the change is marked modified and references are adopted or
        /// associated. A value of the wrong type fails at the cast.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_defaultWidth : DefaultWidth = ValueOf<int>(value__); break;
                case slotNum_defaultHeight : DefaultHeight = ValueOf<int>(value__); break;
                case slotNum_rootPane : RootPane = (Pane)value__; break;
                case slotNum_layoutStyle : LayoutStyle = (LayoutStyle)value__; break;
                case slotNum_startupWorkspace : StartupWorkspace = ValueOf<bool>(value__); break;
                case slotNum_package : Package = (Package)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Unlike GetMemberValue, this returns the raw fields: a reference slot may hold an
        /// unresolved IReference.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_defaultWidth : return defaultWidth;
                case slotNum_defaultHeight : return defaultHeight;
                case slotNum_rootPane : return rootPane;
                case slotNum_layoutStyle : return layoutStyle;
                case slotNum_startupWorkspace : return startupWorkspace;
                case slotNum_package : return package;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes the fields directly, so SetModified, OnModified, Adopt and Associate do not run.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_defaultWidth : defaultWidth = ValueOf<int>(value__); break;
                case slotNum_defaultHeight : defaultHeight = ValueOf<int>(value__); break;
                case slotNum_rootPane : rootPane = (IReference)value__; break;
                case slotNum_layoutStyle : layoutStyle = (IReference)value__; break;
                case slotNum_startupWorkspace : startupWorkspace = ValueOf<bool>(value__); break;
                case slotNum_package : package = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A collection with no parent, flags of 1, slot 0 and getData false.
        /// </summary>
        public static IndexedList<Workspace> Collection()
        {
            return new IndexedList<Workspace>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        public static IndexedList<Workspace> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Workspace>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                // The order matters: SetModified runs before the field changes and OnModified
                // after it. This holds for every scalar setter in this class.
                SetModified(); name = value; OnModified();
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

        /// <summary>
        /// Holds either a resolved Pane or a reference still to be resolved.
        /// </summary>
        private IReference rootPane;

        public Pane RootPane
        {
            get
            {

                // Resolve the member if required
                if (!(rootPane is Pane) && rootPane != null)
                    lock (locker) { rootPane = rootPane.DeReference(this); }

                return (Pane)rootPane;
            }
            set
            {
                // Adopt takes the pane as owned by this workspace in slot slotNum_rootPane. The
                // layout style and package are only associated.
                Adopt(value, ref rootPane, slotNum_rootPane);
            }
        }

        private IReference layoutStyle;

        public LayoutStyle LayoutStyle
        {
            get
            {

                // Resolve the member if required
                if (!(layoutStyle is LayoutStyle) && layoutStyle != null)
                    lock (locker) { layoutStyle = layoutStyle.DeReference(null); }

                return (LayoutStyle)layoutStyle;
            }
            set
            {
                Associate(value, ref layoutStyle, slotNum_layoutStyle);
            }
        }

        private bool startupWorkspace;

        public bool StartupWorkspace
        {
            get { return startupWorkspace; }
            set
            {
                SetModified(); startupWorkspace = value; OnModified();
            }
        }

        /// <summary>
        /// May stay null for a workspace held by a package. DeepClone then uses the Parent as the
        /// package instead.
        /// </summary>
        private IReference package;

        public Package Package
        {
            get
            {

                // Resolve the member if required
                if (!(package is Package) && package != null)
                    lock (locker) { package = package.DeReference(null); }

                return (Package)package;
            }
            set
            {
                Associate(value, ref package, slotNum_package);
            }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// The name is the only key this class adds; other key numbers go to the base.
        /// </summary>
        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case NameKey : return Name;
                default : return base.GetKey(keyNum__);
            }
        }

        public override string NominativeText
        {
            get
            {
                // Joins the base text and Name with AnnotationSeparator. DiscriminativeText below
                // builds its text the same way.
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
