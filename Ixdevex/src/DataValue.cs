/*
 * Defines two persistence-framework types: a five-value button style and a data class holding one
 * named value. FlatStyle wraps an ordinal from 0 to 4 and maps it to and from text through its
 * sourcePairs table. DataValue keeps three fields (textual value, friendly value, ordinal) and
 * moves them between database records, messages and slot-based accessors. Slots 1, 2 and 3 mean
 * the same field in every message and slot method. SetObjectClass must be called before Class,
 * ItsObjectClass, Collection or SaveToDatabase are used, because objClass starts as null.
 */
using System;
using Ixdevex;
#pragma warning disable 219

namespace Ixdevex {
[System.Diagnostics.DebuggerDisplay("{ToString()} ({ordinal})")]
[System.ComponentModel.TypeConverter(typeof(MultiValueConverter))]
public struct FlatStyle : IMultiValue
{
	public const int _undefined_ = 0;
	public const int Flat = 1;
	public const int Popup = 2;
	public const int Standard = 3;
	public const int System = 4;
	/// <summary>
	/// Equals the largest valid ordinal, which is the upper bound the constructor enforces.
	/// </summary>
	public const int TopValue = 4;
	public int ordinal;
	public int Ordinal
	{ get { return ordinal; } set { ordinal = value; } }
	public bool IsCombinable
	{ get { return false; } }
	public ISourcePair[] SourcePairs { get { return sourcePairs; } }
	/// <summary>
	/// Rejects any ordinal outside 0..4, so FlatStyle(5), or an int 5 converted implicitly, throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public FlatStyle(int ordinal) { if (ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct"); this.ordinal = ordinal; }
	public static implicit operator int(FlatStyle val) { return val.ordinal; }
	public static implicit operator FlatStyle(int ordinal) { return new FlatStyle(ordinal); }
	public static explicit operator string(FlatStyle val) { return val.ToString(); }
	/// <summary>
	/// Parsing goes through the sourcePairs table, so a string converts only through the same
	/// text-to-ordinal mapping that Parse uses.
	/// </summary>
	public static implicit operator FlatStyle(string input) { return Parse(input); }
	/// <summary>
	/// Equality and the hash both depend only on the ordinal, so two values built from 3 and from
	/// "standard" are equal whenever Parse maps that text to 3.
	/// </summary>
	public override bool Equals(object val) { return val is FlatStyle && ((FlatStyle)val).ordinal == ordinal; }
	public override int GetHashCode() { return ordinal; }
	public override string ToString() { return Utl.MultiValueText(this); }
	public static FlatStyle Parse(string input) { return (FlatStyle)Utl.ParseMultiValue(input, sourcePairs, false); }
	/// <summary>
	/// Each entry's ordinal equals its array index, from 0 to 4, and the text is what parsing and
	/// display use; ordinal 0 is _undefined_.
	/// </summary>
	public static readonly SourcePair[] sourcePairs = new SourcePair[]
	{
		new SourcePair(_undefined_, ""),
		new SourcePair(Flat, "flat"),
		new SourcePair(Popup, "popup"),
		new SourcePair(Standard, "standard"),
		new SourcePair(System, "system"),
	};
	public class SourcePair : ISourcePair
	{
	    private FlatStyle ordinal_;
	    private string text_;
	    public FlatStyle ordinal { get { return ordinal_; } }
	    public int intOrdinal { get { return (int) ordinal_; } }
	    public IMultiValue multiValueOrdinal { get { return ordinal; } }
		public string text { get { return text_; } }
		/// <summary>
		/// The int argument passes through the implicit FlatStyle conversion, so a table entry
		/// outside 0..4 throws when the type is initialised.
		/// </summary>
		internal SourcePair(int ordinal, string text) { text_ = text; ordinal_ = ordinal; }
	}
}

[System.Diagnostics.DebuggerDisplay("DataValue {NominativeText}")]
public class DataValue: Persistent
{ 
	public static void SetObjectClass(ObjectClass oc) { objClass = oc; }
	public override ObjectClass Class { get { return objClass; } }
	public static ObjectClass ItsObjectClass { get { return objClass; } }
	/// field name: textualValue
	private string textualValue;

	/// field name: friendlyValue
	private string friendlyValue;

	/// field name: ordinal
	private int ordinal;
	public DataValue() : this(true, true) { }
	/// <summary>
	/// The base is told to initialise nothing, and the InitialiseMembers override then calls the
	/// base version itself with the caller's flags.
	/// </summary>
	public DataValue(bool initScalars, bool initCollections): base(false, false)
	{
		InitialiseMembers(initScalars, initCollections);
	}
	/// @private
	protected DataValue(Reference thisObj, IReference parentObj): base(thisObj, parentObj) { }


	// Object class metadata flags.
	public override FlagSet ClassFlags { get { return new FlagSet(0x40140000); } }

	// static method to create an object from a database record.
	public static DataValue CreateFromDatabase(Database db, System.Data.IDataReader dr, Reference thisObj, Persistent parentObj)
	{
		// The protected constructor skips InitialiseMembers because every field is overwritten
		// from the record right after.
		DataValue newobj = new DataValue(thisObj, parentObj);
		newobj.FillFromDatabase(db, dr);
		return newobj;
	}

	/// Recreate the scalar attributes from the database record.
	/// @private
	/// 
	public override void FillFromDatabase(Database db__, System.Data.IDataReader dr__)
	{
		
		// The base reads its own columns first, and this class then reads the three columns
		// prefixed with DataValue_.
		base.FillFromDatabase(db__, dr__);
		textualValue = db__.ReadString(dr__, "DataValue_textualValue");
		friendlyValue = db__.ReadString(dr__, "DataValue_friendlyValue");
		ordinal = db__.ReadInt32(dr__, "DataValue_ordinal");
 	}

	// Standard save to database functionality.
	public override bool SaveToDatabase(Database db__, Reference id__, object context__)
	{
		bool again;
		// SaveObject can ask for another pass through again, so the parameters are set again
		// before each attempt.
		do
		{
			db__.SetParameter("id", id__);
			db__.SetParameter("parent", ParentReference);
			// If there is no previous version, the old version is taken as one less than the
			// current one, so VersionNumber 5 sends oldVersion 4.
			db__.SetParameter("oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
			db__.SetParameter("newVersion", VersionNumber);
			db__.SetParameter("TextualValue", textualValue);
			db__.SetParameter("FriendlyValue", friendlyValue);
			db__.SetParameter("Ordinal", ordinal);
			if (!db__.SaveObject(context__, objClass, out again))
				return false;
		}
		while (again);
		return true;
	}

// static method to create an object from a message.
	public static DataValue CreateFromMessage(Message message,
					Reference thisObj, IReference parentObj)
	{
		DataValue newobj =
			new DataValue(thisObj, parentObj);
		newobj.FillFromMessage(message);
		return newobj;
	}

	// Defined in the base class, to set each known member
	protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
	{
		switch (slot__)
		{
			case 1:
				textualValue = message__.ReadString() ;
				break;
			case 2:
				friendlyValue = message__.ReadString() ;
				break;
			case 3:
				ordinal = message__.ReadInt32() ;
				break;
			default:
				// Slots not listed here belong to the base class, which reads them from the
				// message.
				base.SetMemberFromMessage(slot__, length__, message__);
				break;
		}
		return;
	}

	// Defined in the base class, to append all member fields to a message.
	protected override void SaveToMessage(Message message__, bool topLevel__)
	{
		// The base gets false so that only this outermost call appends the -1 terminator, once,
		// after all fields.
		base.SaveToMessage(message__, false);
		message__.Append(1, textualValue);
		message__.Append(2, friendlyValue);
		message__.Append(3, ordinal);
		if (topLevel__)
			message__.Append(-1);
	}


	public override void InitialiseMembers(bool initScalars__, bool initCollections__)
	{
		base.InitialiseMembers(initScalars__, initCollections__);
		// Only the strings are reset here, and ordinal keeps its default of 0.
		if (initScalars__)
		{
			textualValue = string.Empty;
			friendlyValue = string.Empty;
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
		// With RootFirst, a false result from the base stops the walk and is passed on; otherwise
		// the base result is ignored and true is returned.
		if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
			return false;
		if (!callTreeData__.RootFirst)
			base.CallTree(callTreeData__, slot__);
		return true;
	}

	/// Get the value of the property or field in the indicated slot.
	/// @param slot__ Identifies the property or field.
	/// @returns   The value requested.
	/// 
	public override object GetMemberValue(int slot__)
	{
		// Reads go through the public properties, while GetFieldValue returns the raw fields.
		switch (slot__)
		{
			case 1:
				return TextualValue;
			case 2:
				return FriendlyValue;
			case 3:
				return Ordinal;
		}
		return base.GetMemberValue(slot__);
	}

	/// Set the value of the property or field in the indicated slot.
	/// @param slot__ Identifies the property or field.
	/// @param value__ Is the value to be set.
	/// 
	public override void SetMemberValue(int slot__, object value__)
	{
		switch (slot__)
		{
			case 1:
				// Assigning through the properties raises SetModified and OnModified, which
				// SetFieldValue skips by writing the fields directly.
				TextualValue = ValueOf<string>(value__);
				break;
			case 2:
				FriendlyValue = ValueOf<string>(value__);
				break;
			case 3:
				Ordinal = ValueOf<int>(value__);
				break;
			default:
				base.SetMemberValue(slot__, value__);
				break;
		}
	}

	/// Get the value of the field in the indicated slot.
	/// @param slot__ Identifies the field.
	/// @returns   The value requested.
	/// 
	public override object GetFieldValue(int slot__)
	{
		switch (slot__)
		{
			case 1:
				return textualValue;
			case 2:
				return friendlyValue;
			case 3:
				return ordinal;
		}
		return base.GetFieldValue(slot__);
	}

	/// Set the value of the field in the indicated slot.
	/// @param slot__ Identifies the field.
	/// @param value__ Is the value to be set.
	/// 
	public override void SetFieldValue(int slot__, object value__)
	{
		switch (slot__)
		{
			case 1:
				textualValue = ValueOf<string>(value__);
				break;
			case 2:
				friendlyValue = ValueOf<string>(value__);
				break;
			case 3:
				ordinal = ValueOf<int>(value__);
				break;
			default:
				base.SetFieldValue(slot__, value__);
				break;
		}
	}

	/// Call this to create an empty indexed list that you can access
	/// explicitly by property or numerically by index.
	/// 
	public static IndexedList<DataValue> Collection()
	{
		// Creates a list with no parent and no data loaded: flag 0x1, slot 0, getData false.
		return new IndexedList<DataValue>(ItsObjectClass, null, new FlagSet(0x00000001), 0, false, 0, -1);
	}

	/// Call this to create an indexed list that you can access
	/// explicitly by property or numerically by index.
	/// 
	public static IndexedList<DataValue> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
	{
		return new IndexedList<DataValue>(ItsObjectClass, parent, flags, slot, getData, 0, -1);
	}

	// Reference to parent object if it's the correct type
	public DataClass ParentDataClass { get { return Parent as DataClass; } }
	/// Getter and (when not read-only) setter for text value.
	/// Is non-abstract property textualValue
	public string TextualValue
	{
		get { return textualValue; }
		set
		{
			// SetModified runs before the field changes and OnModified after it, so handlers see
			// the new value.
			SetModified();
			textualValue = value;
			OnModified();
		}
	}

	/// Getter and (when not read-only) setter for text value.
	/// Is non-abstract property friendlyValue
	public string FriendlyValue
	{
		get { return friendlyValue; }
		set
		{
			SetModified();
			friendlyValue = value;
			OnModified();
		}
	}

	/// Getter and (when not read-only) setter for ordinal value.
	/// Is non-abstract property ordinal
	public int Ordinal
	{
		get { return ordinal; }
		set
		{
			SetModified();
			ordinal = value;
			OnModified();
		}
	}
	// Get the value of a key property. Used for sorting and indexing, not encouraged for other uses.
	public override Object GetKey(int keyNum__)
	{
		// No keys are defined here, so every key request goes to the base class.
		return base.GetKey(keyNum__);
	}

	 // @private Return the short name
	 public override string NominativeText { get { return Utl.Join(AnnotationSeparator, base.NominativeText); } }
	 // @private Return the long name
	 public override string DiscriminativeText { get { return Utl.Join(AnnotationSeparator, base.DiscriminativeText); } }
	internal DataValue(string suppliedText, int ordinal)
        : this()
    {
		// The object is fully initialised through this() before SetData overwrites the fields.
		SetData(suppliedText, ordinal);
    }

	internal void SetData(string suppliedText, int ordinal)
	{
		// The supplied text becomes the friendly value unchanged, and the textual value is derived
		// from it with Utl.PascalCase.
		friendlyValue = suppliedText;
		textualValue = Utl.PascalCase(suppliedText);
		this.ordinal = ordinal;
        // The fields are written directly, so SetModified is called by hand here, and OnModified
        // is never raised.
        SetModified();
	}
// ATTENTION: Do not change the following comment!
//DOM-IGNORE-BEGIN

	/// @private
	private static ObjectClass objClass = null;
//DOM-IGNORE-END
}
}
#pragma warning restore 219
