/*
 * A persistent object holding a selected flag and nine text values, with read-only value
 * properties and an internal 1-to-9 indexer for writing them. The nine values are read from and
 * written to the database columns Choice_value1 to Choice_value9, and the selected flag takes no
 * part in the database. In messages the flag travels in slot 1 and the values in slots 2 to 10,
 * and the generic get and set member methods use the same numbering. Target resolves the object
 * this choice refers to by dereferencing its own reference, and Concatenation joins the nine
 * values for display.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace Ixdevex
{
    [DebuggerDisplay("Choice {NominativeText}")]

    public class Choice : Persistent
    {
        /// <summary>
        /// Exchanged in messages and through member access, but neither FillFromDatabase nor
        /// SaveToDatabase reads or writes it.
        /// </summary>
        private bool selected;
        private string value1;
        private string value2;
        private string value3;
        private string value4;
        private string value5;
        private string value6;
        private string value7;
        private string value8;
        private string value9;

        /// <summary>
        /// objClass stays null until this is called, so Class, ItsObjectClass and both Collection
        /// methods depend on it having run first.
        /// </summary>
        public static void SetObjectClass(ObjectClass oc) { objClass = oc; }
        public override ObjectClass Class { get { return objClass; } }
        public static ObjectClass ItsObjectClass { get { return objClass; } }

        public Choice() : this(true, true) { }

        /// <summary>
        /// The base class is told not to initialise anything, and this class's InitialiseMembers
        /// then passes the real flags down to the base.
        /// </summary>
        public Choice(bool initScalars, bool initCollections) : base(false, false) { InitialiseMembers(initScalars, initCollections); }

        /// <summary>
        /// Used by the factory methods. The fields stay unset until FillFromDatabase or
        /// FillFromMessage runs.
        /// </summary>
        protected Choice(Reference thisObj, IReference parentObj) : base(thisObj, parentObj) { }

        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(0);
            }
        }

        public static Choice CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            Choice obj = new Choice(thisObj, parentObj);
            obj.FillFromDatabase(db, dr);
            return obj;
        }

        public override void FillFromDatabase(Database db__, IDataReader dr__)
        {
            base.FillFromDatabase(db__, dr__);
            value1 = db__.ReadCoercedString(dr__, "Choice_value1");
            value2 = db__.ReadCoercedString(dr__, "Choice_value2");
            value3 = db__.ReadCoercedString(dr__, "Choice_value3");
            value4 = db__.ReadCoercedString(dr__, "Choice_value4");
            value5 = db__.ReadCoercedString(dr__, "Choice_value5");
            value6 = db__.ReadCoercedString(dr__, "Choice_value6");
            value7 = db__.ReadCoercedString(dr__, "Choice_value7");
            value8 = db__.ReadCoercedString(dr__, "Choice_value8");
            value9 = db__.ReadCoercedString(dr__, "Choice_value9");
        }

        /// <summary>
        /// Parameters are set again on every pass because SaveObject sets retry when an update
        /// conflict was resolved by keeping this object, which is then saved again. A false result
        /// from SaveObject stops the loop and is returned.
        /// </summary>
        public override bool SaveToDatabase(Database db__, Reference id__, object context__)
        {
            bool retry;
            do
            {
                db__.SetParameter("id", id__);
                db__.SetParameter("parent", ParentReference);
                // Without a previous version the old version is taken to be the one before this
                // one. For example, VersionNumber 5 gives oldVersion 4.
                db__.SetParameter("oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
                db__.SetParameter("newVersion", VersionNumber);
                db__.SetParameter("Value1", value1);
                db__.SetParameter("Value2", value2);
                db__.SetParameter("Value3", value3);
                db__.SetParameter("Value4", value4);
                db__.SetParameter("Value5", value5);
                db__.SetParameter("Value6", value6);
                db__.SetParameter("Value7", value7);
                db__.SetParameter("Value8", value8);
                db__.SetParameter("Value9", value9);
                if (!db__.SaveObject(context__, objClass, out retry)) return false;
            }
            while (retry);
            return true;
        }

        public static Choice CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
        {
            Choice obj = new Choice(thisObj, parentObj);
            obj.FillFromMessage(message);
            return obj;
        }

        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {
            // Message slots are one higher than value numbers: slot 2 holds value1 and slot 10
            // holds value9. Slots it does not know go to the base class.
            switch (slot__)
            {
                case 1:
                    selected = message__.ReadBoolean();
                    break;
                case 2:
                    value1 = message__.ReadCoercedString();
                    break;
                case 3:
                    value2 = message__.ReadCoercedString();
                    break;
                case 4:
                    value3 = message__.ReadCoercedString();
                    break;
                case 5:
                    value4 = message__.ReadCoercedString();
                    break;
                case 6:
                    value5 = message__.ReadCoercedString();
                    break;
                case 7:
                    value6 = message__.ReadCoercedString();
                    break;
                case 8:
                    value7 = message__.ReadCoercedString();
                    break;
                case 9:
                    value8 = message__.ReadCoercedString();
                    break;
                case 10:
                    value9 = message__.ReadCoercedString();
                    break;
                default:
                    base.SetMemberFromMessage(slot__, length__, message__);
                    break;
            }
        }

        protected override void SaveToMessage(Message message__, bool topLevel__)
        {
            // The base is passed false so that only the outermost call appends the -1 terminator,
            // after all of this class's slots.
            base.SaveToMessage(message__, false);
            message__.Append(1, selected);
            message__.Append(2, value1);
            message__.Append(3, value2);
            message__.Append(4, value3);
            message__.Append(5, value4);
            message__.Append(6, value5);
            message__.Append(7, value6);
            message__.Append(8, value7);
            message__.Append(9, value8);
            message__.Append(10, value9);
            if (topLevel__) message__.Append(-1);
        }

        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {

            base.InitialiseMembers(initScalars__, initCollections__);
            // New objects start with empty strings rather than null, so Concatenation and the
            // indexer see text.
            if (initScalars__)
            {
                value1 = string.Empty;
                value2 = string.Empty;
                value3 = string.Empty;
                value4 = string.Empty;
                value5 = string.Empty;
                value6 = string.Empty;
                value7 = string.Empty;
                value8 = string.Empty;
                value9 = string.Empty;
            }
            if (initCollections__)
            {
            }
        }

        public override void DePersist(object context__)
        {

            base.DePersist(context__);
        }

        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {
            // Choice has no child members, so only the base is called. Its false result ends the
            // walk only in root-first order, and otherwise the method returns true.
            if (callTreeData__.RootFirst)
            {
                if (!base.CallTree(callTreeData__, slot__)) return false;
            }
            if (!callTreeData__.RootFirst)
            {
                base.CallTree(callTreeData__, slot__);
            }
            return true;
        }

        public override object GetMemberValue(int slot__)
        {
            // Reads through the public properties, while GetFieldValue reads the fields directly.
            // Both use the same slot numbers.
            switch (slot__)
            {
                case 1:
                    return Selected;
                case 2:
                    return Value1;
                case 3:
                    return Value2;
                case 4:
                    return Value3;
                case 5:
                    return Value4;
                case 6:
                    return Value5;
                case 7:
                    return Value6;
                case 8:
                    return Value7;
                case 9:
                    return Value8;
                case 10:
                    return Value9;
                default:
                    return base.GetMemberValue(slot__);
            }
        }

        public override void SetMemberValue(int slot__, object value__)
        {
            // Only slot 1 is handled here, through the Selected property, which marks the object
            // modified. The value slots fall through to the base class.
            switch (slot__)
            {
                case 1:
                    Selected = ValueOf<bool>(value__);
                    break;
                default:
                    base.SetMemberValue(slot__, value__);
                    break;
            }
        }

        public override object GetFieldValue(int slot__)
        {
            switch (slot__)
            {
                case 1:
                    return selected;
                case 2:
                    return value1;
                case 3:
                    return value2;
                case 4:
                    return value3;
                case 5:
                    return value4;
                case 6:
                    return value5;
                case 7:
                    return value6;
                case 8:
                    return value7;
                case 9:
                    return value8;
                case 10:
                    return value9;
                default:
                    return base.GetFieldValue(slot__);
            }
        }

        public override void SetFieldValue(int slot__, object value__)
        {
            // Writes the field directly, so unlike SetMemberValue it does not call OnModified.
            switch (slot__)
            {
                case 1:
                    selected = ValueOf<bool>(value__);
                    break;
                default:
                    base.SetFieldValue(slot__, value__);
                    break;
            }
        }

        public static IndexedList<Choice> Collection()
        {
            // A top-level list with no parent, flag set 1 and slot 0.
            return new IndexedList<Choice>(ItsObjectClass, null, (FlagSet)1, 0, false, 0, -1);
        }

        public static IndexedList<Choice> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<Choice>(ItsObjectClass, parent, flags, slot, getData, 0, -1);
        }

        #region Scalar
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                OnModified();
            }
        }

        public string Value1 { get { return value1; } }

        public string Value2 { get { return value2; } }

        public string Value3 { get { return value3; } }

        public string Value4 { get { return value4; } }

        public string Value5 { get { return value5; } }

        public string Value6 { get { return value6; } }

        public string Value7 { get { return value7; } }

        public string Value8 { get { return value8; } }

        public string Value9 { get { return value9; } }
        #endregion
        #region Keys, if any

        #endregion
        #region Identifying members

        public override object GetKey(int keyNum__) { return base.GetKey(keyNum__); }

        public override string NominativeText { get { return Utl.Join(AnnotationSeparator, base.NominativeText); } }

        public override string DiscriminativeText { get { return Utl.Join(AnnotationSeparator, base.DiscriminativeText); } }

        private static ObjectClass objClass = null;
        #endregion

        #region Extra members
        /// <summary>
        /// Matches the indexer range of 1 to 9.
        /// </summary>
        public const int ValueCount = 9;
        private Persistent target;

        /// <summary>
        /// Dereferenced on first access and cached afterwards, so later changes to the reference
        /// are not picked up.
        /// </summary>
        public Persistent Target
        {
            get
            {
                if (target == null)
                {
                    Reference reference = ToReference();
                    target = reference.DeReference(null);
                }
                return target;
            }
        }

        /// <summary>
        /// Worked out again from ToReference on every call rather than cached.
        /// </summary>
        public ObjectClass TargetClass { get { return ToReference().Class; } }

        public string Concatenation
        {
            get
            {
                // Empty values still leave their separating spaces, and only the ends are trimmed.
                // For example, "a", "", "b" followed by six empty values gives "a  b".
                return string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9).Trim();
            }
        }

        internal static string ColumnName(int columnNumber)
        {
            // For example, 3 gives "choice_value3".
            return "choice_value" + columnNumber;
        }

        /// <summary>
        /// Only a value that parses as an integer is replaced, by that number's text from
        /// dataClass. Any other text, or an index outside 1 to 9 (where the indexer returns null),
        /// is left alone.
        /// </summary>
        internal void SetMultiValueText(DataClass dataClass, int valueNumber)
        {
            int value;
            if (int.TryParse(this[valueNumber], out value))
                this[valueNumber] = dataClass.TextValueOf(value);
        }

        internal static void SelectAll(IIxdevexList choiceList)
        {
            // Sets the field directly, so OnModified is not called for the changed choices.
            foreach (Choice choice in choiceList)
                choice.selected = true;
        }

        /// <summary>
        /// Value numbers start at 1. Outside 1 to 9 the getter returns null and the setter does
        /// nothing, and the setter never calls OnModified.
        /// </summary>
        internal string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 1:
                        return value1;

                    case 2:
                        return value2;

                    case 3:
                        return value3;

                    case 4:
                        return value4;

                    case 5:
                        return value5;

                    case 6:
                        return value6;

                    case 7:
                        return value7;

                    case 8:
                        return value8;

                    case 9:
                        return value9;

                    default:
                        return null;

                }
            }
            set
            {
                switch (index)
                {
                    case 1:
                        value1 = value;
                        break;

                    case 2:
                        value2 = value;
                        break;

                    case 3:
                        value3 = value;
                        break;

                    case 4:
                        value4 = value;
                        break;

                    case 5:
                        value5 = value;
                        break;

                    case 6:
                        value6 = value;
                        break;

                    case 7:
                        value7 = value;
                        break;

                    case 8:
                        value8 = value;
                        break;

                    case 9:
                        value9 = value;
                        break;

                }
            }
        }
        #endregion
    }
}
