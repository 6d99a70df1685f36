// Generated members of ControlProperty: slots, database rows, messages, slot switches and collections
// in the pattern of the other model classes; its own logic is in ControlProperty.cs.
using System;
using System.Data;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ControlProperty :
        Persistent
    {
        #region Key Access Methods

        /// <summary>
        /// Key number used by IndexedList lookups such as properties[NameKey, name], which find a
        /// property by its Name; GetKey answers this key itself and passes any other number to the
        /// base.
        /// </summary>
        public const int NameKey = 0;

        /// <summary>
        /// Both values go into every IndexedList that Collection builds, so lists of this class
        /// have one key, the name, which is also the default.
        /// </summary>
        private const int NumberOfKeys = 1;
        private const int DefaultKeyNumber = 0;

        #endregion

        #region Slot Numbers and Column Names

        /// <summary>
        /// Slot numbers name the members in the get/set switches and in CallTree;
        /// SetMemberFromMessage and SaveToMessage use the literals 1 to 5 in their place, so a
        /// change here must be made there too. Slot 6, the style collection, is never written to a
        /// message or database row by this class.
        /// </summary>
        private const int slotNum_name = 1;
        private const int slotNum_propertyExpression = 2;
        private const int slotNum_languageDependent = 3;
        private const int slotNum_eventHandler = 4;
        private const int slotNum_isCellStyle = 5;
        private const int slotNum_styleControlProperties = 6;

        /// <summary>
        /// FillFromDatabase reads these columns, while SaveToDatabase passes differently named
        /// parameters ("Name", "PropertyExpression" and so on), so renaming a column leaves the
        /// save side unchanged.
        /// </summary>
        private const string dbColName_name = "ControlProperty_name";
        private const string dbColName_propertyExpression = "ControlProperty_propertyExpression";
        private const string dbColName_languageDependent = "ControlProperty_languageDependent";
        private const string dbColName_eventHandler = "ControlProperty_eventHandler";
        private const string dbColName_isCellStyle = "ControlProperty_isCellStyle";

        #endregion

        #region Class MetaData

        /// <summary>
        /// One class object shared by all instances, null until SetObjectClass runs; Class,
        /// ItsObjectClass, SaveToDatabase and both Collection overloads read it, so it must be set
        /// before any collection is built or object saved.
        /// </summary>
        private static ObjectClass objClass = null;

        /// <summary>
        /// Flags given to the nested style collection, both when InitialiseMembers creates it and
        /// when the StyleControlProperties getter creates it lazily.
        /// </summary>
        private static readonly FlagSet StyleControlPropertiesFlagSet = new FlagSet(1024);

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
        /// Initialises both the scalars and the nested collection.
        /// </summary>
        public ControlProperty() : this(true, true) { }

        // Nested Collections

        private IndexedList<ControlProperty> styleControlProperties = null;

        /// <summary>
        /// Passes false, false to the base and then runs InitialiseMembers, which calls the base
        /// initialisation itself with the flags given here.
        /// </summary>
        public ControlProperty(bool initScalars, bool initCollections)
            : base(false, false)
        {

            InitialiseMembers(initScalars, initCollections);
        }

        /// <summary>
        /// Used by CreateFromDatabase and CreateFromMessage. It skips InitialiseMembers, so the
        /// style collection stays null until the StyleControlProperties getter builds it with
        /// getData true.
        /// </summary>
        protected ControlProperty(Reference thisObj, IReference parentObj)
            : base(thisObj, parentObj) { }

        #endregion

        #region DbObject Implementations

        public override FlagSet ClassFlags
        {
            get
            {
                // Builds a new FlagSet on each read.
                return new FlagSet(1075052544);
            }
        }

        public static ControlProperty CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            // Create an instance of the class
            ControlProperty instance = new ControlProperty(thisObj, parentObj);

            // Fill its fields from the database
            instance.FillFromDatabase(db, dr);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// The base fields are read first, then the five scalar columns; style properties are not
        /// read here and load only through the StyleControlProperties getter.
        /// </summary>
        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {

            base.FillFromDatabase(db__, dr__);

            name = db__.ReadString(dr__, dbColName_name);
            propertyExpression = db__.ReadCoercedString(dr__, dbColName_propertyExpression);
            languageDependent = db__.ReadBoolean(dr__, dbColName_languageDependent);
            eventHandler = db__.ReadBoolean(dr__, dbColName_eventHandler);
            isCellStyle = db__.ReadBoolean(dr__, dbColName_isCellStyle);
        }

        /// <summary>
        /// Sets every parameter and calls SaveObject, repeating the whole setup while SaveObject
        /// reports recorded; it returns false at the first failed SaveObject and true once a call
        /// succeeds without recording.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {

            // Set up the call to SaveObject
            bool recorded;
            do {

                // Set all the parameters for the objects
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // The previous version's number when there is one, else one less than the current,
                // e.g. version 5 without a previous version sends 4 as oldVersion.
                db__.SetParameter("oldVersion",
                    PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Name", name);
                db__.SetParameter("PropertyExpression", propertyExpression);
                db__.SetParameter("LanguageDependent", languageDependent);
                db__.SetParameter("EventHandler", eventHandler);
                db__.SetParameter("IsCellStyle", isCellStyle);

                // Save the object
                if (!db__.SaveObject(context__, objClass, out recorded))
                    return false;

            } while (recorded);

            return true;
        }

        #endregion

        #region Serialisation Implementations

        public static ControlProperty CreateFromMessage(Message message,
            Reference thisObj, IReference parentObj)
        {
            // Create an instance of the class
            ControlProperty instance = new ControlProperty(thisObj, parentObj);

            // Fill its fields from the message
            instance.FillFromMessage(message);

            // Return the instance
            return instance;
        }

        /// <summary>
        /// Each slot reads its own value type; any slot not matched here, together with the length,
        /// goes to the base.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {

            switch (slot__)
            {
                // Set all the fields

                case 1 : name = message__.ReadString(); break;
                case 2 : propertyExpression = message__.ReadCoercedString(); break;
                case 3 : languageDependent = message__.ReadBoolean(); break;
                case 4 : eventHandler = message__.ReadBoolean(); break;
                case 5 : isCellStyle = message__.ReadBoolean(); break;

                // Let parent class handle the rest
                default : base.SetMemberFromMessage(slot__, length__, message__); break;
            }
        }

        /// <summary>
        /// The base is always called with topLevel false; this class then appends slots 1 to 5 in
        /// order, and only a top-level save appends the -1 entry after them.
        /// </summary>
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {

            // Save any class/parent information
            base.SaveToMessage(message__, false);

            // Save each member or container
            message__.Append(1, name);
            message__.Append(2, propertyExpression);
            message__.Append(3, languageDependent);
            message__.Append(4, eventHandler);
            message__.Append(5, isCellStyle);

            if (topLevel__)
                message__.Append(-1);
        }

        #endregion

        #region Full Field Access

        /// <summary>
        /// Scalars reset only the two strings to empty; the three flags keep their values.
        /// Collections create the style list with getData false, unlike the lazy getter.
        /// </summary>
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);

            if (initScalars__)
            {
                name = String.Empty;
                propertyExpression = String.Empty;
            }

            if (initCollections__)
            {
                styleControlProperties = ControlProperty.Collection(this, StyleControlPropertiesFlagSet, slotNum_styleControlProperties, false);
            }
        }

        /// <summary>
        /// Each style property is de-persisted from its collection before the base de-persists this
        /// object.
        /// </summary>
        public override void DePersist(object context__)
        {

            foreach (ControlProperty x in StyleControlProperties)
                x.DePersistFrom(StyleControlProperties, context__);

            base.DePersist(context__);
        }

        /// <summary>
        /// With RootFirst, the base runs first and a false result stops the walk; otherwise the
        /// style collection is visited first and the base result is ignored. Past that early stop,
        /// the result is true.
        /// </summary>
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {

            // check the parent branch is OK
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;

            StyleControlProperties.CallTree(callTreeData__, slotNum_styleControlProperties);

            // Finish processing slot number itself
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);

            return true;
        }

        /// <summary>
        /// Reads go through the public properties, so slot 6 builds the style collection if it is
        /// still null.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return Name;
                case slotNum_propertyExpression : return PropertyExpression;
                case slotNum_languageDependent : return LanguageDependent;
                case slotNum_eventHandler : return EventHandler;
                case slotNum_isCellStyle : return IsCellStyle;
                case slotNum_styleControlProperties : return StyleControlProperties;
                default : return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Writes go through the setters, so SetModified and OnModified run; slot 6 has no case and
        /// goes to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : Name = ValueOf<string>(value__); break;
                case slotNum_propertyExpression : PropertyExpression = ValueOf<string>(value__); break;
                case slotNum_languageDependent : LanguageDependent = ValueOf<bool>(value__); break;
                case slotNum_eventHandler : EventHandler = ValueOf<bool>(value__); break;
                case slotNum_isCellStyle : IsCellStyle = ValueOf<bool>(value__); break;
                default : base.SetMemberValue(slot__, value__); break;
            }
        }

        /// <summary>
        /// Returns the raw fields without the getters, so slot 6 can yield null when the collection
        /// has not been built.
        /// </summary>
        public override object GetFieldValue(int slot__)
        {

            switch (slot__)
            {
                case slotNum_name : return name;
                case slotNum_propertyExpression : return propertyExpression;
                case slotNum_languageDependent : return languageDependent;
                case slotNum_eventHandler : return eventHandler;
                case slotNum_isCellStyle : return isCellStyle;
                case slotNum_styleControlProperties : return styleControlProperties;
                default : return base.GetFieldValue(slot__);
            }
        }

        /// <summary>
        /// Assigns fields directly, bypassing SetModified and OnModified.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {

            switch (slot__)
            {
                case slotNum_name : name = ValueOf<string>(value__); break;
                case slotNum_propertyExpression : propertyExpression = ValueOf<string>(value__); break;
                case slotNum_languageDependent : languageDependent = ValueOf<bool>(value__); break;
                case slotNum_eventHandler : eventHandler = ValueOf<bool>(value__); break;
                case slotNum_isCellStyle : isCellStyle = ValueOf<bool>(value__); break;
                default : base.SetFieldValue(slot__, value__); break;
            }
        }
        #endregion

        #region Collection Methods

        /// <summary>
        /// A list with no parent, slot 0, flags FlagSet(1) and getData false.
        /// </summary>
        public static IndexedList<ControlProperty> Collection()
        {
            return new IndexedList<ControlProperty>(ItsObjectClass, null, new FlagSet(1), 0, false, NumberOfKeys, DefaultKeyNumber);
        }
        public static IndexedList<ControlProperty> Collection(Persistent parent,
            FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<ControlProperty>(ItsObjectClass,
                 parent, flags, slot, getData, NumberOfKeys, DefaultKeyNumber);
        }
        #endregion

        #region Membership Associations

        #endregion

        #region Membership/Auxiliary Properties

        /// <summary>
        /// Every setter below calls SetModified before assigning and OnModified after, even when
        /// the new value equals the old.
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                SetModified(); name = value; OnModified();
            }
        }

        private string propertyExpression;

        public string PropertyExpression
        {
            get { return propertyExpression; }
            set
            {
                SetModified(); propertyExpression = value; OnModified();
            }
        }

        private bool languageDependent;

        public bool LanguageDependent
        {
            get { return languageDependent; }
            set
            {
                SetModified(); languageDependent = value; OnModified();
            }
        }

        private bool eventHandler;

        public bool EventHandler
        {
            get { return eventHandler; }
            set
            {
                SetModified(); eventHandler = value; OnModified();
            }
        }

        private bool isCellStyle;

        public bool IsCellStyle
        {
            get { return isCellStyle; }
            set
            {
                SetModified(); isCellStyle = value; OnModified();
            }
        }

        /// <summary>
        /// The null check and creation happen under the lock, so concurrent first reads build a
        /// single collection; it is created with getData true.
        /// </summary>
        public IndexedList<ControlProperty> StyleControlProperties
        {
            get
            {
                //  (Always get database for containers to be safe)
                lock (locker)
                {
                    if (styleControlProperties == null)
                        styleControlProperties = ControlProperty.Collection(this, StyleControlPropertiesFlagSet,
                                        slotNum_styleControlProperties, true);
                }

                return styleControlProperties;
            }
        }

        /// <summary>
        /// Reading the count builds the collection through the getter if needed.
        /// </summary>
        public int StyleControlPropertiesCount
        {
            get { return StyleControlProperties.Count; }
        }

        #endregion

        #region Key Access Methods

        public override object GetKey(int keyNum__)
        {
            switch (keyNum__)
            {
                case NameKey : return Name;
                default : return base.GetKey(keyNum__);
            }
        }

        /// <summary>
        /// The base text joined to Name with AnnotationSeparator.
        /// </summary>
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText, Name);
            }
        }

        /// <summary>
        /// Built the same way as NominativeText, from the base text and Name.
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
