// Generated members of LayoutStyle: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in LayoutStyle.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class LayoutStyle :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Key number under which GetKey returns Name. DefaultKeyNumber is also 0, so collections
        /// built by Collection() index layout styles by Name unless told otherwise.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// Passed to every IndexedList built in Collection(); it must match the number of keys
        /// GetKey handles itself, which is one (NameKey).
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers identify each member in GetMemberValue, SetMemberValue, GetFieldValue,
        /// SetFieldValue and CallTree. SetMemberFromMessage and SaveToMessage use the same values
        /// as bare literals 1 to 19, so renumbering a slot here means changing both of those
        /// methods as well.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_formTextStyle = 2;
        private const int slotNum_dataTextStyle = 3;
        private const int slotNum_titleTextStyle = 4;
        private const int slotNum_menuTextStyle = 5;
        private const int slotNum_buttonFlatStyle = 6;
        private const int slotNum_comboBoxFlatStyle = 7;
        private const int slotNum_controlHorizontalSeparation = 8;
        private const int slotNum_controlVerticalSeparation = 9;
        private const int slotNum_defaultCaptionDistance = 10;
        private const int slotNum_defaultCaptionPosition = 11;
        private const int slotNum_splitterWidth = 12;
        private const int slotNum_splitterColour = 13;
        private const int slotNum_sizeFactor = 14;
        private const int slotNum_useGridVisualStyles = 15;
        private const int slotNum_boxWidthMultiplier = 16;
        private const int slotNum_boxWidthQuantum = 17;
        private const int slotNum_subformBorderType = 18;
        private const int slotNum_titleVisibility = 19;

        /// <summary>
        /// Column names that FillFromDatabase reads from the data reader. SaveToDatabase does not
        /// use these; it sets its own parameter names such as "Name" and "FormTextStyle".
        /// </summary>
        private const string dbColName_name = "LayoutStyle_name";
        private const string dbColName_formTextStyle = "LayoutStyle_formTextStyle";
        private const string dbColName_dataTextStyle = "LayoutStyle_dataTextStyle";
        private const string dbColName_titleTextStyle = "LayoutStyle_titleTextStyle";
        private const string dbColName_menuTextStyle = "LayoutStyle_menuTextStyle";
        private const string dbColName_buttonFlatStyle = "LayoutStyle_buttonFlatStyle";
        private const string dbColName_comboBoxFlatStyle = "LayoutStyle_comboBoxFlatStyle";
        private const string dbColName_controlHorizontalSeparation = "LayoutStyle_controlHorizontalSeparation";
        private const string dbColName_controlVerticalSeparation = "LayoutStyle_controlVerticalSeparation";
        private const string dbColName_defaultCaptionDistance = "LayoutStyle_defaultCaptionDistance";
        private const string dbColName_defaultCaptionPosition = "LayoutStyle_defaultCaptionPosition";
        private const string dbColName_splitterWidth = "LayoutStyle_splitterWidth";
        private const string dbColName_splitterColour = "LayoutStyle_splitterColour";
        private const string dbColName_sizeFactor = "LayoutStyle_sizeFactor";
        private const string dbColName_useGridVisualStyles = "LayoutStyle_useGridVisualStyles";
        private const string dbColName_boxWidthMultiplier = "LayoutStyle_boxWidthMultiplier";
        private const string dbColName_boxWidthQuantum = "LayoutStyle_boxWidthQuantum";
        private const string dbColName_subformBorderType = "LayoutStyle_subformBorderType";
        private const string dbColName_titleVisibility = "LayoutStyle_titleVisibility";

        #endregion

        #region Class MetaData

        /// <summary>
        /// Class metadata shared by every LayoutStyle instance. It stays null until SetObjectClass
        /// is called, and Class, ItsObjectClass, SaveToDatabase and both Collection methods all
        /// read it.
        /// </summary>
        private static ObjectClass objClass = null;


        /// <summary>
        /// Replaces the shared metadata for all instances at once, including those already created,
        /// because Class reads the static field on each access.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }

        /// <summary>
        /// Each instance reports the one static object class rather than holding its own copy.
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
        /// Static access to the same metadata that Collection() passes to IndexedList, so no
        /// instance is needed to read it.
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
        /// A new, unsaved layout style with both scalars and collections initialised, including
        /// four fresh TextStyle children.
        /// </summary>
        public LayoutStyle() : this(true, true) { }

        /// <summary>
        /// The base is built with both flags false, and InitialiseMembers then passes this
        /// constructor's own flags on to base.InitialiseMembers. This way the base and this class
        /// initialise their members exactly once, in the order the caller asked for.
        /// </summary>
        public LayoutStyle(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It does not call InitialiseMembers, so
        /// the text styles are not created here; every field is left for the fill step that
        /// follows.
        /// </summary>
        protected LayoutStyle(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        /// <summary>
        /// Builds a new FlagSet from a fixed value on each read, so callers cannot change the class
        /// flags by changing the returned set.
        /// </summary>
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(1079246848);
            }
        }

        /// <summary>
        /// Builds an instance through the protected constructor and fills it from the current row
        /// of the reader. The reader must already be on the row for this object.
        /// </summary>
        public static LayoutStyle CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            LayoutStyle instance = new LayoutStyle(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base fields are read first, then each column of this class. Enum members are stored
        /// as integers and cast back, so a value that no enum member has will still be accepted.
        /// The four text-style columns are kept as references and only turned into TextStyle
        /// objects when their properties are first read.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            formTextStyle = db__.ReadIReference(dr__, dbColName_formTextStyle);
            dataTextStyle = db__.ReadIReference(dr__, dbColName_dataTextStyle);
            titleTextStyle = db__.ReadIReference(dr__, dbColName_titleTextStyle);
            menuTextStyle = db__.ReadIReference(dr__, dbColName_menuTextStyle);
            buttonFlatStyle = (FlatStyle)db__.ReadInt32(dr__, dbColName_buttonFlatStyle);
            comboBoxFlatStyle = (FlatStyle)db__.ReadInt32(dr__, dbColName_comboBoxFlatStyle);
            controlHorizontalSeparation = db__.ReadInt32(dr__, dbColName_controlHorizontalSeparation);
            controlVerticalSeparation = db__.ReadInt32(dr__, dbColName_controlVerticalSeparation);
            defaultCaptionDistance = db__.ReadInt32(dr__, dbColName_defaultCaptionDistance);
            defaultCaptionPosition = (CaptionPosition)db__.ReadInt32(dr__, dbColName_defaultCaptionPosition);
            splitterWidth = db__.ReadInt32(dr__, dbColName_splitterWidth);
            splitterColour = db__.ReadPColor(dr__, dbColName_splitterColour);
            sizeFactor = db__.ReadDouble(dr__, dbColName_sizeFactor);
            useGridVisualStyles = db__.ReadBoolean(dr__, dbColName_useGridVisualStyles);
            boxWidthMultiplier = db__.ReadInt32(dr__, dbColName_boxWidthMultiplier);
            boxWidthQuantum = db__.ReadInt32(dr__, dbColName_boxWidthQuantum);
            subformBorderType = (BorderType)db__.ReadInt32(dr__, dbColName_subformBorderType);
            titleVisibility = (TitleVisibility)db__.ReadInt32(dr__, dbColName_titleVisibility);
        }

        /// <summary>
        /// Writes the object through SaveObject and repeats the write as long as SaveObject reports
        /// through recorded that it must run again. All parameters are set again on each pass.
        /// Returns false as soon as a SaveObject call fails, and true once a pass finishes with
        /// recorded false.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                // The parent reference and both version numbers go with every save, alongside this
                // class's own columns.
                db__.SetParameter("parent", ParentReference);
                // With no PreviousVersion, the old version is taken to be one below the current
                // one. For example, VersionNumber 5 gives oldVersion 4; with a previous version at
                // 3 it gives 3.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                // The remaining parameters carry each member. Enums are passed as int so that they
                // match what FillFromDatabase reads back with ReadInt32. The text styles are
                // passed as the stored IReference fields, not as resolved objects.
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("FormTextStyle", formTextStyle);
                db__.SetParameter("DataTextStyle", dataTextStyle);
                db__.SetParameter("TitleTextStyle", titleTextStyle);
                db__.SetParameter("MenuTextStyle", menuTextStyle);
                db__.SetParameter("ButtonFlatStyle", (int)buttonFlatStyle);
                db__.SetParameter("ComboBoxFlatStyle", (int)comboBoxFlatStyle);
                db__.SetParameter("ControlHorizontalSeparation", controlHorizontalSeparation);
                db__.SetParameter("ControlVerticalSeparation", controlVerticalSeparation);
                db__.SetParameter("DefaultCaptionDistance", defaultCaptionDistance);
                db__.SetParameter("DefaultCaptionPosition", (int)defaultCaptionPosition);
                db__.SetParameter("SplitterWidth", splitterWidth);
                db__.SetParameter("SplitterColour", splitterColour);
                db__.SetParameter("SizeFactor", sizeFactor);
                db__.SetParameter("UseGridVisualStyles", useGridVisualStyles);
                db__.SetParameter("BoxWidthMultiplier", boxWidthMultiplier);
                db__.SetParameter("BoxWidthQuantum", boxWidthQuantum);
                db__.SetParameter("SubformBorderType", (int)subformBorderType);
                db__.SetParameter("TitleVisibility", (int)titleVisibility);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            // Reached only after a pass in which SaveObject succeeded and did not ask for another
            // pass.
            return true;
        }

        #endregion

        #region Serialisation Implementations

        /// <summary>
        /// Counterpart of CreateFromDatabase for messages: protected constructor, then
        /// FillFromMessage, with no member initialisation in between.
        /// </summary>
        public static LayoutStyle CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            LayoutStyle instance = new LayoutStyle(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Called for each slot read from a message. The slot number picks the field, and any slot
        /// not listed, such as those of the base class, goes to base together with its length. The
        /// literals here must match the slotNum constants and the numbers SaveToMessage appends.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                // Text styles arrive as references and are stored without being resolved; the
                // property getter resolves them later.
                case 2 :
                    formTextStyle = (IReference)message__.ReadIReference();
                    break;
                case 3 :
                    dataTextStyle = (IReference)message__.ReadIReference();
                    break;
                case 4 :
                    titleTextStyle = (IReference)message__.ReadIReference();
                    break;
                case 5 :
                    menuTextStyle = (IReference)message__.ReadIReference();
                    break;
                // Enums travel as Int32 and are cast back, mirroring the int casts in
                // SaveToMessage.
                case 6 : buttonFlatStyle = (FlatStyle)message__.ReadInt32(); break;
                case 7 : comboBoxFlatStyle = (FlatStyle)message__.ReadInt32(); break;
                case 8 : controlHorizontalSeparation = message__.ReadInt32(); break;
                case 9 : controlVerticalSeparation = message__.ReadInt32(); break;
                case 10 : defaultCaptionDistance = message__.ReadInt32(); break;
                case 11 : defaultCaptionPosition = (CaptionPosition)message__.ReadInt32(); break;
                case 12 : splitterWidth = message__.ReadInt32(); break;
                case 13 : splitterColour = message__.ReadPColor(); break;
                case 14 : sizeFactor = message__.ReadDouble(); break;
                case 15 : useGridVisualStyles = message__.ReadBoolean(); break;
                case 16 : boxWidthMultiplier = message__.ReadInt32(); break;
                case 17 : boxWidthQuantum = message__.ReadInt32(); break;
                case 18 : subformBorderType = (BorderType)message__.ReadInt32(); break;
                case 19 : titleVisibility = (TitleVisibility)message__.ReadInt32(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// Calls base with topLevel false, then appends this class's members in slot order 1 to 19.
        /// Only when topLevel__ is true is the -1 marker appended, after all of them.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            // The raw reference fields are written, so a text style that was never read is still
            // sent as the reference it was loaded with.
            message__.Append(2, formTextStyle);
            message__.Append(3, dataTextStyle);
            message__.Append(4, titleTextStyle);
            message__.Append(5, menuTextStyle);
            message__.Append(6, (int)buttonFlatStyle);
            message__.Append(7, (int)comboBoxFlatStyle);
            message__.Append(8, controlHorizontalSeparation);
            message__.Append(9, controlVerticalSeparation);
            message__.Append(10, defaultCaptionDistance);
            message__.Append(11, (int)defaultCaptionPosition);
            message__.Append(12, splitterWidth);
            message__.Append(13, splitterColour);
            message__.Append(14, sizeFactor);
            message__.Append(15, useGridVisualStyles);
            message__.Append(16, boxWidthMultiplier);
            message__.Append(17, boxWidthQuantum);
            message__.Append(18, (int)subformBorderType);
            message__.Append(19, (int)titleVisibility);

            // The -1 marker is appended only at the top level, so it comes after the last member
            // of the outermost call.
            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Base members are set up first. With initScalars__, the name becomes empty and four new
        /// TextStyle children are set through the property setters, so each goes through Adopt with
        /// its own slot number. The other scalars keep their type defaults: 0, 0.0, false, and the
        /// zero value of each enum. This class has no collections to set up.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                FormTextStyle = new TextStyle();
                DataTextStyle = new TextStyle();
                TitleTextStyle = new TextStyle();
                MenuTextStyle = new TextStyle();
            }

            if (initCollections__)
            {
            }
        }

        /// <summary>
        /// The four text styles are de-persisted before the base. Reading each property first
        /// resolves any reference that has not yet been turned into a TextStyle.
        /// </summary>
        public override void DePersist(object context__)
        {

            // A missing text style is skipped, so a partly filled object can still be
            // de-persisted.
            if (FormTextStyle != null)
                FormTextStyle.DePersist(context__);

            if (DataTextStyle != null)
                DataTextStyle.DePersist(context__);

            if (TitleTextStyle != null)
                TitleTextStyle.DePersist(context__);

            if (MenuTextStyle != null)
                MenuTextStyle.DePersist(context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// Walks the tree with each text style visited under its own slot number. If RootFirst is
        /// set, the base runs first and a false result stops the walk before any child. Otherwise
        /// the children run first and the base last. The children's results do not change the true
        /// that is returned.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            // Reading the properties here resolves each child reference, so that the child object
            // itself is walked.
            if (FormTextStyle != null)
                FormTextStyle.CallTree(callTreeData__, slotNum_formTextStyle);
            if (DataTextStyle != null)
                DataTextStyle.CallTree(callTreeData__, slotNum_dataTextStyle);
            if (TitleTextStyle != null)
                TitleTextStyle.CallTree(callTreeData__, slotNum_titleTextStyle);
            if (MenuTextStyle != null)
                MenuTextStyle.CallTree(callTreeData__, slotNum_menuTextStyle);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            // True whenever the walk gets this far, in either order.
            return true;
        }

        /// <summary>
        /// Reads through the public properties, so text-style slots return resolved TextStyle
        /// objects. GetFieldValue, by contrast, may return raw references. Unknown slots go to
        /// base.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_formTextStyle : return FormTextStyle;
                case slotNum_dataTextStyle : return DataTextStyle;
                case slotNum_titleTextStyle : return TitleTextStyle;
                case slotNum_menuTextStyle : return MenuTextStyle;
                case slotNum_buttonFlatStyle : return ButtonFlatStyle;
                case slotNum_comboBoxFlatStyle : return ComboBoxFlatStyle;
                case slotNum_controlHorizontalSeparation : return ControlHorizontalSeparation;
                case slotNum_controlVerticalSeparation : return ControlVerticalSeparation;
                case slotNum_defaultCaptionDistance : return DefaultCaptionDistance;
                case slotNum_defaultCaptionPosition : return DefaultCaptionPosition;
                case slotNum_splitterWidth : return SplitterWidth;
                case slotNum_splitterColour : return SplitterColour;
                case slotNum_sizeFactor : return SizeFactor;
                case slotNum_useGridVisualStyles : return UseGridVisualStyles;
                case slotNum_boxWidthMultiplier : return BoxWidthMultiplier;
                case slotNum_boxWidthQuantum : return BoxWidthQuantum;
                case slotNum_subformBorderType : return SubformBorderType;
                case slotNum_titleVisibility : return TitleVisibility;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Writes through the public properties, so each change calls SetModified and OnModified,
        /// or Adopt for text styles. A text-style value that is not a TextStyle makes the cast
        /// throw.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_formTextStyle : FormTextStyle = (TextStyle)value__; break;
                case slotNum_dataTextStyle : DataTextStyle = (TextStyle)value__; break;
                case slotNum_titleTextStyle : TitleTextStyle = (TextStyle)value__; break;
                case slotNum_menuTextStyle : MenuTextStyle = (TextStyle)value__; break;
                case slotNum_buttonFlatStyle : ButtonFlatStyle = ValueOf<FlatStyle>(value__); break;
                case slotNum_comboBoxFlatStyle : ComboBoxFlatStyle = ValueOf<FlatStyle>(value__); break;
                case slotNum_controlHorizontalSeparation : ControlHorizontalSeparation = ValueOf<int>(value__); break;
                case slotNum_controlVerticalSeparation : ControlVerticalSeparation = ValueOf<int>(value__); break;
                case slotNum_defaultCaptionDistance : DefaultCaptionDistance = ValueOf<int>(value__); break;
                case slotNum_defaultCaptionPosition : DefaultCaptionPosition = ValueOf<CaptionPosition>(value__); break;
                case slotNum_splitterWidth : SplitterWidth = ValueOf<int>(value__); break;
                case slotNum_splitterColour : SplitterColour = ValueOf<Ixdevex.UI.PColor>(value__); break;
                case slotNum_sizeFactor : SizeFactor = ValueOf<double>(value__); break;
                case slotNum_useGridVisualStyles : UseGridVisualStyles = ValueOf<bool>(value__); break;
                case slotNum_boxWidthMultiplier : BoxWidthMultiplier = ValueOf<int>(value__); break;
                case slotNum_boxWidthQuantum : BoxWidthQuantum = ValueOf<int>(value__); break;
                case slotNum_subformBorderType : SubformBorderType = ValueOf<BorderType>(value__); break;
                case slotNum_titleVisibility : TitleVisibility = ValueOf<TitleVisibility>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns the stored fields without resolving anything, so a text-style slot may return a
        /// reference, not a TextStyle.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_formTextStyle : return formTextStyle;
                case slotNum_dataTextStyle : return dataTextStyle;
                case slotNum_titleTextStyle : return titleTextStyle;
                case slotNum_menuTextStyle : return menuTextStyle;
                case slotNum_buttonFlatStyle : return buttonFlatStyle;
                case slotNum_comboBoxFlatStyle : return comboBoxFlatStyle;
                case slotNum_controlHorizontalSeparation : return controlHorizontalSeparation;
                case slotNum_controlVerticalSeparation : return controlVerticalSeparation;
                case slotNum_defaultCaptionDistance : return defaultCaptionDistance;
                case slotNum_defaultCaptionPosition : return defaultCaptionPosition;
                case slotNum_splitterWidth : return splitterWidth;
                case slotNum_splitterColour : return splitterColour;
                case slotNum_sizeFactor : return sizeFactor;
                case slotNum_useGridVisualStyles : return useGridVisualStyles;
                case slotNum_boxWidthMultiplier : return boxWidthMultiplier;
                case slotNum_boxWidthQuantum : return boxWidthQuantum;
                case slotNum_subformBorderType : return subformBorderType;
                case slotNum_titleVisibility : return titleVisibility;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Writes the stored fields directly, bypassing SetModified, OnModified and Adopt.
        /// Text-style slots take any IReference, not just a TextStyle.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_formTextStyle : formTextStyle = (IReference)value__; break;
                case slotNum_dataTextStyle : dataTextStyle = (IReference)value__; break;
                case slotNum_titleTextStyle : titleTextStyle = (IReference)value__; break;
                case slotNum_menuTextStyle : menuTextStyle = (IReference)value__; break;
                case slotNum_buttonFlatStyle : buttonFlatStyle = ValueOf<FlatStyle>(value__); break;
                case slotNum_comboBoxFlatStyle : comboBoxFlatStyle = ValueOf<FlatStyle>(value__); break;
                case slotNum_controlHorizontalSeparation : controlHorizontalSeparation = ValueOf<int>(value__); break;
                case slotNum_controlVerticalSeparation : controlVerticalSeparation = ValueOf<int>(value__); break;
                case slotNum_defaultCaptionDistance : defaultCaptionDistance = ValueOf<int>(value__); break;
                case slotNum_defaultCaptionPosition : defaultCaptionPosition = ValueOf<CaptionPosition>(value__); break;
                case slotNum_splitterWidth : splitterWidth = ValueOf<int>(value__); break;
                case slotNum_splitterColour : splitterColour = ValueOf<Ixdevex.UI.PColor>(value__); break;
                case slotNum_sizeFactor : sizeFactor = ValueOf<double>(value__); break;
                case slotNum_useGridVisualStyles : useGridVisualStyles = ValueOf<bool>(value__); break;
                case slotNum_boxWidthMultiplier : boxWidthMultiplier = ValueOf<int>(value__); break;
                case slotNum_boxWidthQuantum : boxWidthQuantum = ValueOf<int>(value__); break;
                case slotNum_subformBorderType : subformBorderType = ValueOf<BorderType>(value__); break;
                case slotNum_titleVisibility : titleVisibility = ValueOf<TitleVisibility>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// Top-level collection with no parent, FlagSet(1), slot 0 and getData false, keyed as set
        /// by NumberOfKeys and DefaultKeyNumber.
        /// </summary>
        public static IndexedList<LayoutStyle> Collection()
        {
            return new IndexedList<LayoutStyle>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        /// <summary>
        /// Collection held by a parent object under the given slot. The flags and getData are
        /// passed straight to IndexedList, with the same key settings as the top-level form.
        /// </summary>
        public static IndexedList<LayoutStyle> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<LayoutStyle>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        /// <summary>
        /// Null when Parent is not a Domain, including when there is no parent.
        /// </summary>
        public Domain ParentDomain
        {
            get
            {
                return Parent as Domain;
            }
        }

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// Stored name. It is also key NameKey and part of both the nominative and the
        /// discriminative text.
        /// </summary>
        private string name;

        /// <summary>
        /// SetModified is called before the assignment and OnModified after, as in every plain
        /// setter of this class. The property setters are the only writes that notify;
        /// SetFieldValue and the fill methods do not.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                SetModified(); name = value; OnModified();
            }
        }

        /// <summary>
        /// Holds either a reference loaded from a database or message, or the resolved TextStyle.
        /// The getter swaps the first for the second.
        /// </summary>
        private IReference formTextStyle;

        /// <summary>
        /// On first read, an unresolved reference is resolved under locker and the result replaces
        /// the field. Later reads find a TextStyle and skip the lock. A null field stays null and
        /// returns null.
        /// </summary>
        public TextStyle FormTextStyle
        {
            get
            {

                // Resolve the member if required
                if (!(formTextStyle is TextStyle) && formTextStyle != null)
                    lock (locker) { formTextStyle = formTextStyle.DeReference(this); }

                return (TextStyle)formTextStyle;
            }
            set
            {
                // Adopt receives the field by reference together with its slot number, so the new
                // child is stored in this field and tied to slot 2.
                Adopt(value, ref formTextStyle, slotNum_formTextStyle);
            }
        }

        private IReference dataTextStyle;

        /// <summary>
        /// DataTextStyle is the style that GetControlHeight and ControlWidthFor in LayoutStyle.cs
        /// measure text with. A null value here would make those calls fail.
        /// </summary>
        public TextStyle DataTextStyle
        {
            get
            {

                // Resolve the member if required
                if (!(dataTextStyle is TextStyle) && dataTextStyle != null)
                    lock (locker) { dataTextStyle = dataTextStyle.DeReference(this); }

                return (TextStyle)dataTextStyle;
            }
            set
            {
                // Adopted under slot 3 in the same way as the other text styles.
                Adopt(value, ref dataTextStyle, slotNum_dataTextStyle);
            }
        }

        private IReference titleTextStyle;

        /// <summary>
        /// Resolved lazily under locker, like the form text style.
        /// </summary>
        public TextStyle TitleTextStyle
        {
            get
            {

                // Resolve the member if required
                if (!(titleTextStyle is TextStyle) && titleTextStyle != null)
                    lock (locker) { titleTextStyle = titleTextStyle.DeReference(this); }

                return (TextStyle)titleTextStyle;
            }
            set
            {
                Adopt(value, ref titleTextStyle, slotNum_titleTextStyle);
            }
        }

        private IReference menuTextStyle;

        /// <summary>
        /// Resolved lazily under locker, like the form text style.
        /// </summary>
        public TextStyle MenuTextStyle
        {
            get
            {

                // Resolve the member if required
                if (!(menuTextStyle is TextStyle) && menuTextStyle != null)
                    lock (locker) { menuTextStyle = menuTextStyle.DeReference(this); }

                return (TextStyle)menuTextStyle;
            }
            set
            {
                Adopt(value, ref menuTextStyle, slotNum_menuTextStyle);
            }
        }

        /// <summary>
        /// Stored as an enum but saved to the database and to messages as an int.
        /// </summary>
        private FlatStyle buttonFlatStyle;

        public FlatStyle ButtonFlatStyle
        {
            get { return buttonFlatStyle; }
            set
            {
                SetModified(); buttonFlatStyle = value; OnModified();
            }
        }

        private FlatStyle comboBoxFlatStyle;

        public FlatStyle ComboBoxFlatStyle
        {
            get { return comboBoxFlatStyle; }
            set
            {
                SetModified(); comboBoxFlatStyle = value; OnModified();
            }
        }

        private int controlHorizontalSeparation;

        public int ControlHorizontalSeparation
        {
            get { return controlHorizontalSeparation; }
            set
            {
                SetModified(); controlHorizontalSeparation = value; OnModified();
            }
        }

        private int controlVerticalSeparation;

        public int ControlVerticalSeparation
        {
            get { return controlVerticalSeparation; }
            set
            {
                SetModified(); controlVerticalSeparation = value; OnModified();
            }
        }

        /// <summary>
        /// Plain integer settings with no range check in their setters; any int is stored as given.
        /// </summary>
        private int defaultCaptionDistance;

        public int DefaultCaptionDistance
        {
            get { return defaultCaptionDistance; }
            set
            {
                SetModified(); defaultCaptionDistance = value; OnModified();
            }
        }

        private CaptionPosition defaultCaptionPosition;

        public CaptionPosition DefaultCaptionPosition
        {
            get { return defaultCaptionPosition; }
            set
            {
                SetModified(); defaultCaptionPosition = value; OnModified();
            }
        }

        private int splitterWidth;

        public int SplitterWidth
        {
            get { return splitterWidth; }
            set
            {
                SetModified(); splitterWidth = value; OnModified();
            }
        }

        private Ixdevex.UI.PColor splitterColour;

        public Ixdevex.UI.PColor SplitterColour
        {
            get { return splitterColour; }
            set
            {
                SetModified(); splitterColour = value; OnModified();
            }
        }

        /// <summary>
        /// Saved and sent as a double. No range check is made.
        /// </summary>
        private double sizeFactor;

        public double SizeFactor
        {
            get { return sizeFactor; }
            set
            {
                SetModified(); sizeFactor = value; OnModified();
            }
        }

        private bool useGridVisualStyles;

        public bool UseGridVisualStyles
        {
            get { return useGridVisualStyles; }
            set
            {
                SetModified(); useGridVisualStyles = value; OnModified();
            }
        }

        /// <summary>
        /// Percentage applied to text width in ControlWidthFor, where 0 or less counts as 100. For
        /// example, with a text width of 80 and a multiplier of 150, the width becomes 80 * 150 /
        /// 100 + 7 = 127.
        /// </summary>
        private int boxWidthMultiplier;

        public int BoxWidthMultiplier
        {
            get { return boxWidthMultiplier; }
            set
            {
                SetModified(); boxWidthMultiplier = value; OnModified();
            }
        }

        /// <summary>
        /// Step that ControlWidthFor rounds box widths up to when greater than 0. For example, a
        /// width of 127 with quantum 10 becomes (127 + 9) / 10 * 10 = 130. With 0 no rounding is
        /// done.
        /// </summary>
        private int boxWidthQuantum;

        public int BoxWidthQuantum
        {
            get { return boxWidthQuantum; }
            set
            {
                SetModified(); boxWidthQuantum = value; OnModified();
            }
        }

        private BorderType subformBorderType;

        public BorderType SubformBorderType
        {
            get { return subformBorderType; }
            set
            {
                SetModified(); subformBorderType = value; OnModified();
            }
        }

        /// <summary>
        /// Stored as an enum but saved to the database and to messages as an int.
        /// </summary>
        private TitleVisibility titleVisibility;

        public TitleVisibility TitleVisibility
        {
            get { return titleVisibility; }
            set
            {
                SetModified(); titleVisibility = value; OnModified();
            }
        }

        #endregion

        #region Key Access Methods

        /// <summary>
        /// Only NameKey is answered here; any other key number goes to base.GetKey.
        /// </summary>
        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case NameKey : return Name;
                default : return base.GetKey(keyNum__);
            }
        }

        /// <summary>
        /// The base text joined with Name through Utl.Join and AnnotationSeparator.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

        /// <summary>
        /// Built the same way as NominativeText, from the base discriminative text plus Name.
        /// </summary>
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
