// Generated members of Pane: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in Pane.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Pane :
        Persistent
    {
        #region Key Access Methods

        public const int NameKey = 0;

        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Numbers 1 to 12 are also written as literals in SetMemberFromMessage and SaveToMessage,
        /// so changing a number here means changing those literals too. Slot 13 (panes) appears in
        /// neither the message nor the database columns; child panes travel through their own
        /// collection.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_paneType = 2;
        private const int slotNum_paneSize = 3;
        private const int slotNum_sizeIsPercent = 4;
        private const int slotNum_fixedSize = 5;
        private const int slotNum_horizontal = 6;
        private const int slotNum_splittable = 7;
        private const int slotNum_closable = 8;
        private const int slotNum_declared = 9;
        private const int slotNum_showsType = 10;
        private const int slotNum_layoutType = 11;
        private const int slotNum_layout = 12;
        private const int slotNum_panes = 13;

        /// <summary>
        /// These column names are read only by FillFromDatabase. SaveToDatabase passes parameters
        /// under other names ("Name", "PaneType", and so on), so renaming a column here does not
        /// change what is saved.
        /// </summary>
        private const string dbColName_name = "Pane_name";
        private const string dbColName_paneType = "Pane_paneType";
        private const string dbColName_paneSize = "Pane_paneSize";
        private const string dbColName_sizeIsPercent = "Pane_sizeIsPercent";
        private const string dbColName_fixedSize = "Pane_fixedSize";
        private const string dbColName_horizontal = "Pane_horizontal";
        private const string dbColName_splittable = "Pane_splittable";
        private const string dbColName_closable = "Pane_closable";
        private const string dbColName_declared = "Pane_declared";
        private const string dbColName_showsType = "Pane_showsType";
        private const string dbColName_layoutType = "Pane_layoutType";
        private const string dbColName_layout = "Pane_layout";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Shared by every Pane; Class, ItsObjectClass and both Collection overloads return or pass
        /// this value, which stays null until SetObjectClass is called.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// One flag set shared by the collection made in InitialiseMembers and the one made lazily
        /// in the Panes getter, so both kinds of child collection carry the same flags.
        /// </summary>
        private static readonly FlagSet PanesFlagSet = new FlagSet(1024);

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
        /// Fills scalars (name becomes empty) and creates the child collection; DeepClone instead
        /// uses (false, false), leaving name null and panes unset until it copies or first reads
        /// them.
        /// </summary>
        public Pane() : this(true, true) { }

        // Nested Collections

        private IndexedList<Pane> panes = null;

        /// <summary>
        /// The base is built without initialising its members, because InitialiseMembers below
        /// calls the base InitialiseMembers itself with the flags given here.
        /// </summary>
        public Pane(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage; InitialiseMembers is not called, so
        /// fields keep language defaults until filled and panes stays null until Panes is first
        /// read.
        /// </summary>
        protected Pane(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// A new FlagSet is built on every read, so callers may change the returned set without
        /// affecting later reads.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1075052544);
            }
        }

        public static Pane CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            Pane instance = new Pane(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base columns are read first. Fields are assigned directly, so loading neither marks
        /// the object modified nor runs OnModified. The enum columns are stored as integers and
        /// cast back. showsType and layout are left as unresolved references until their property
        /// getters resolve them.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            paneType = (PaneType)db__.ReadInt32(dr__, dbColName_paneType);
            paneSize = db__.ReadInt32(dr__, dbColName_paneSize);
            sizeIsPercent = db__.ReadBoolean(dr__, dbColName_sizeIsPercent);
            fixedSize = db__.ReadBoolean(dr__, dbColName_fixedSize);
            horizontal = db__.ReadBoolean(dr__, dbColName_horizontal);
            splittable = db__.ReadBoolean(dr__, dbColName_splittable);
            closable = db__.ReadBoolean(dr__, dbColName_closable);
            declared = db__.ReadBoolean(dr__, dbColName_declared);
            showsType = db__.ReadIReference(dr__, dbColName_showsType);
            layoutType = (LayoutType)db__.ReadInt32(dr__, dbColName_layoutType);
            layout = db__.ReadIReference(dr__, dbColName_layout);
        }

        /// <summary>
        /// Writes only the scalar and reference columns; child panes are not saved here. If
        /// SaveObject fails the method returns false at once. Otherwise it repeats with the same
        /// parameters while SaveObject reports recorded through its out argument.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // With no PreviousVersion, the old version is taken as one below the current one:
                // VersionNumber 4 gives oldVersion 3 and newVersion 4.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("PaneType", (int)paneType);
                db__.SetParameter("PaneSize", paneSize);
                db__.SetParameter("SizeIsPercent", sizeIsPercent);
                db__.SetParameter("FixedSize", fixedSize);
                db__.SetParameter("Horizontal", horizontal);
                db__.SetParameter("Splittable", splittable);
                db__.SetParameter("Closable", closable);
                db__.SetParameter("Declared", declared);
                db__.SetParameter("ShowsType", showsType);
                db__.SetParameter("LayoutType", (int)layoutType);
                db__.SetParameter("Layout", layout);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static Pane CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            Pane instance = new Pane(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The case labels are literal slot numbers that must match the Append numbers in
        /// SaveToMessage. Any other slot, including 13 and those of the base, goes to the base
        /// class along with its length.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : paneType = (PaneType)message__.ReadInt32(); break;
                case 3 : paneSize = message__.ReadInt32(); break;
                case 4 : sizeIsPercent = message__.ReadBoolean(); break;
                case 5 : fixedSize = message__.ReadBoolean(); break;
                case 6 : horizontal = message__.ReadBoolean(); break;
                case 7 : splittable = message__.ReadBoolean(); break;
                case 8 : closable = message__.ReadBoolean(); break;
                case 9 : declared = message__.ReadBoolean(); break;
                // References arrive unresolved and are resolved on first use through ShowsType and
                // Layout.
                case 10 :
                    showsType = (IReference)message__.ReadIReference();
                    break;
                case 11 : layoutType = (LayoutType)message__.ReadInt32(); break;
                case 12 :
                    layout = (IReference)message__.ReadIReference();
                    break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is told it is not top level, so it appends no terminator. Only this call adds
        /// the -1 end marker, and only when it is the outermost call. Child panes are not written.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, (int)paneType);
            message__.Append(3, paneSize);
            message__.Append(4, sizeIsPercent);
            message__.Append(5, fixedSize);
            message__.Append(6, horizontal);
            message__.Append(7, splittable);
            message__.Append(8, closable);
            message__.Append(9, declared);
            message__.Append(10, showsType);
            message__.Append(11, (int)layoutType);
            message__.Append(12, layout);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Of the scalars, only name is set, to an empty string; the other scalars keep their
        /// defaults: size 0, false flags, and PaneType and LayoutType equal to 0.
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
                // Made with getData false, so a new pane starts with an empty collection that is
                // not loaded from the database. The Panes getter passes true when it creates the
                // collection itself.
                panes = Pane.Collection(this, PanesFlagSet, slotNum_panes, false);
            }
        }

        /// <summary>
        /// Both references are detached from their slots, then each child pane is de-persisted from
        /// this pane's collection, and the base runs last, after its members are handled.
        /// </summary>
        public override void DePersist(object context__)
        {

            Persistent.DeAssociate(this, showsType, slotNum_showsType);

            Persistent.DeAssociate(this, layout, slotNum_layout);

            foreach (Pane x in Panes)
                x.DePersistFrom(Panes, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst, the base runs before the members, and a false result from it stops the
        /// walk with false. Otherwise the base runs after the members and its result is ignored, so
        /// the method then always returns true.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            // Reading ShowsType and Layout here resolves their references, and reading Panes may
            // create and load the child collection.
            callTreeData__.TreeCallAssociated(ShowsType, this, slotNum_showsType, callTreeData__);
            callTreeData__.TreeCallAssociated(Layout, this, slotNum_layout, callTreeData__);
            Panes.CallTree(callTreeData__, slotNum_panes);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Goes through the properties, so reference slots come back resolved and slot 13 returns
        /// the collection, creating it if needed. GetFieldValue returns the raw fields instead.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_paneType : return PaneType;
                case slotNum_paneSize : return PaneSize;
                case slotNum_sizeIsPercent : return SizeIsPercent;
                case slotNum_fixedSize : return FixedSize;
                case slotNum_horizontal : return Horizontal;
                case slotNum_splittable : return Splittable;
                case slotNum_closable : return Closable;
                case slotNum_declared : return Declared;
                case slotNum_showsType : return ShowsType;
                case slotNum_layoutType : return LayoutType;
                case slotNum_layout : return Layout;
                case slotNum_panes : return Panes;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Goes through the setters, so each change is marked modified and notified, and reference
        /// slots go through Associate. A value of the wrong type for a reference slot throws
        /// InvalidCastException. Slot 13 has no case and falls to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_paneType : PaneType = ValueOf<PaneType>(value__); break;
                case slotNum_paneSize : PaneSize = ValueOf<int>(value__); break;
                case slotNum_sizeIsPercent : SizeIsPercent = ValueOf<bool>(value__); break;
                case slotNum_fixedSize : FixedSize = ValueOf<bool>(value__); break;
                case slotNum_horizontal : Horizontal = ValueOf<bool>(value__); break;
                case slotNum_splittable : Splittable = ValueOf<bool>(value__); break;
                case slotNum_closable : Closable = ValueOf<bool>(value__); break;
                case slotNum_declared : Declared = ValueOf<bool>(value__); break;
                case slotNum_showsType : ShowsType = (ObjectClass)value__; break;
                case slotNum_layoutType : LayoutType = ValueOf<LayoutType>(value__); break;
                case slotNum_layout : Layout = (Layout)value__; break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Raw fields: reference slots may hold an unresolved IReference, and panes may be null.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_paneType : return paneType;
                case slotNum_paneSize : return paneSize;
                case slotNum_sizeIsPercent : return sizeIsPercent;
                case slotNum_fixedSize : return fixedSize;
                case slotNum_horizontal : return horizontal;
                case slotNum_splittable : return splittable;
                case slotNum_closable : return closable;
                case slotNum_declared : return declared;
                case slotNum_showsType : return showsType;
                case slotNum_layoutType : return layoutType;
                case slotNum_layout : return layout;
                case slotNum_panes : return panes;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Bypasses the setters: no modification marking, no notification, no association.
        /// Reference slots accept any IReference without resolving it.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_paneType : paneType = ValueOf<PaneType>(value__); break;
                case slotNum_paneSize : paneSize = ValueOf<int>(value__); break;
                case slotNum_sizeIsPercent : sizeIsPercent = ValueOf<bool>(value__); break;
                case slotNum_fixedSize : fixedSize = ValueOf<bool>(value__); break;
                case slotNum_horizontal : horizontal = ValueOf<bool>(value__); break;
                case slotNum_splittable : splittable = ValueOf<bool>(value__); break;
                case slotNum_closable : closable = ValueOf<bool>(value__); break;
                case slotNum_declared : declared = ValueOf<bool>(value__); break;
                case slotNum_showsType : showsType = (IReference)value__; break;
                case slotNum_layoutType : layoutType = ValueOf<LayoutType>(value__); break;
                case slotNum_layout : layout = (IReference)value__; break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A free-standing collection with no parent, flag value 1 and slot 0, which does not load
        /// data.
        /// </summary>
        public static IndexedList<Pane> Collection()
        {
            return new IndexedList<Pane>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// A collection owned by a slot of its parent; getData decides whether its contents are
        /// loaded from the database.
        /// </summary>
        public static IndexedList<Pane> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Pane>(ItsObjectClass,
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
                // The setter marks the object modified even when the value does not change.
                // UpdatePanesFrom compares each value before setting it, so an unchanged
                // definition leaves the pane unmodified.
                SetModified(); name = value; OnModified();
            }
        }

        private PaneType paneType;

        public PaneType PaneType
        {
            get { return paneType; }
            set
            {
                SetModified(); paneType = value; OnModified();
            }
        }

        private int paneSize;

        public int PaneSize
        {
            get { return paneSize; }
            set
            {
                SetModified(); paneSize = value; OnModified();
            }
        }

        private bool sizeIsPercent;

        public bool SizeIsPercent
        {
            get { return sizeIsPercent; }
            set
            {
                SetModified(); sizeIsPercent = value; OnModified();
            }
        }

        private bool fixedSize;

        public bool FixedSize
        {
            get { return fixedSize; }
            set
            {
                SetModified(); fixedSize = value; OnModified();
            }
        }

        private bool horizontal;

        public bool Horizontal
        {
            get { return horizontal; }
            set
            {
                SetModified(); horizontal = value; OnModified();
            }
        }

        private bool splittable;

        public bool Splittable
        {
            get { return splittable; }
            set
            {
                SetModified(); splittable = value; OnModified();
            }
        }

        private bool closable;

        public bool Closable
        {
            get { return closable; }
            set
            {
                SetModified(); closable = value; OnModified();
            }
        }

        private bool declared;

        public bool Declared
        {
            get { return declared; }
            set
            {
                SetModified(); declared = value; OnModified();
            }
        }

        /// <summary>
        /// Holds either an unresolved reference, as loaded from the database or a message, or the
        /// resolved ObjectClass after the getter has run.
        /// </summary>
        private IReference showsType;

        public ObjectClass ShowsType
        {
            get
            {

                // Resolve the member if required
                if (!(showsType is ObjectClass) && showsType != null)
                    lock (locker) { showsType = showsType.DeReference(null); }

                return (ObjectClass)showsType;
            }
            set
            {
                // Setting goes through Associate on the reference field and slot, rather than
                // through the SetModified and OnModified pair used by the scalar setters.
                Associate(value, ref showsType, slotNum_showsType);
            }
        }

        private LayoutType layoutType;

        public LayoutType LayoutType
        {
            get { return layoutType; }
            set
            {
                SetModified(); layoutType = value; OnModified();
            }
        }

        /// <summary>
        /// Same scheme as showsType: an unresolved reference until Layout resolves and replaces it.
        /// </summary>
        private IReference layout;

        public Layout Layout
        {
            get
            {

                // Resolve the member if required
                if (!(layout is Layout) && layout != null)
                    lock (locker) { layout = layout.DeReference(null); }

                return (Layout)layout;
            }
            set
            {
                Associate(value, ref layout, slotNum_layout);
            }
        }

        /// <summary>
        /// Creates the collection on first read under the lock, passing getData true so the
        /// children are loaded. A pane built with initCollections false, or loaded from the
        /// database or a message, gets its children this way.
        /// </summary>
        public IndexedList<Pane> Panes
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (panes == null)
                        panes = Pane.Collection(this, PanesFlagSet,
                                        slotNum_panes, true);
                }

                return panes;
            }
        }

        /// <summary>
        /// Reading the count goes through Panes, so it can create and load the child collection.
        /// PaneIsEmpty and Compatibility depend on this.
        /// </summary>
        public int PanesCount
        {
            get { return Panes.Count; }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Key 0 is the name, which is what looks up a child pane by name in its collection, as
        /// UpdatePanesFrom does. Other key numbers go to the base.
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
                // The base text and the name are joined with AnnotationSeparator.
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

        public override string DiscriminativeText
        {
            get
            {
                // Built the same way as NominativeText, from the base text and the name.
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText, Name);
            }
        }

        #endregion
    }
}
