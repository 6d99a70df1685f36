/*
 * Describes how one member of an object class appears within a layout: its caption, display order,
 * read-only flag, chosen format, a nested layout for formats that embed another layout, and a
 * generated format. Reference members are held as IReference fields. After a database or message
 * load these hold unresolved references, and each is swapped for the resolved object the first
 * time its property is read. Database rows, messages and the slot-based accessors all use the same
 * slot numbers, 1 to 8, except slot 5, the computed list of allowed formats, which is never
 * stored. For a nested format, CheckSubLayout needs to run before GetControlSize, because the size
 * is then taken from SubLayout.
 */
using Ixdevex.Language;
using Ixdevex.UI;
using Ixdevex.Util;
 
namespace Ixdevex
{
  /// <summary>
  /// Encapsulates the member, caption, format to use, and other
  /// characteristics concerning
  /// an object property in the context of a layout, namely
  ///      (the layout of) the parent object class from which the
  ///      property can be accessed.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("Placement {NominativeText}")]
  public class Placement : Ixdevex.Persistent, IOrderable
  {
    /// <summary>
    /// Width in characters that GetControlSize uses when neither the format nor the member's data
    /// class supplies a length.
    /// </summary>
    private const int defaultControlLength = 25;
    /// <summary>
    /// Upper bound on a typical length taken from the member's data class; for example, a typical
    /// length of 120 is cut to 75 before it becomes a control width.
    /// </summary>
    private const int maximumControlLength = 75;

    /// <summary>
    /// Display position exposed through Order and stored as slot 1.
    /// </summary>
    private int order;
    /// <summary>
    /// Slots 2, 6, 7 and 8 are held as IReference so that a row or message can set them without
    /// loading the referenced object; each matching property resolves and caches the object on
    /// first read.
    /// </summary>
    private IReference member;
    private string caption;
    private bool readOnly;
    private IReference format;
    private IReference subLayout;
    private IReference generatedFormat;

    /// <summary>
    /// Builds a placement for a member when a layout is generated. this() runs first, so full
    /// member initialisation is done before the member, caption and format are assigned through
    /// their properties, which associate them and mark the object modified.
    /// </summary>
    internal Placement(Member member, Format format, string captionPrefix)
      : this()
    {
      this.Member = member;
      // A null member gives an empty title, which leaves the prefix alone as the caption.
      string title = member == null ? string.Empty : Utl.TitleCase(member.FriendlyName);
      // Trim removes the joining space when either side is empty. Prefix "Invoice" with title
      // "Total" gives "Invoice Total". A null prefix concatenates as empty, so " Total" trims to
      // "Total". A null member gives "Invoice " trimmed to "Invoice".
      this.Caption = (captionPrefix + " " + title).Trim();
      this.Format = format;
    }

    internal Ixdevex.IndexedList<Format> GetAllowedFormats()
    {
      // Needs the placement to sit inside a layout already: ParentLayout is the parent cast to
      // Layout, and its LayoutType decides which formats apply to this member.
      return Format.GetValidFormats(this.Member, this.ParentLayout.LayoutType);
    }

    /// <summary>
    /// Fills in SubLayout when the format calls for one and none is set yet. It returns false only
    /// when a lookup was made and no layout of the member's object class has the required type. It
    /// returns true when nothing needed doing, including a missing format, member or member object
    /// class, or a sublayout type of none.
    /// </summary>
    internal bool CheckSubLayout()
    {
      bool result = true;
      if (this.Format != null && this.Member != null && this.SubLayout == null)
      {
        LayoutType lt = this.Format.SubLayoutType;
        if (lt != LayoutType.Empty)
        {
          ObjectClass oc = this.Member.MemberObjectClass;
          if (oc != null)
          {
            // First pass prefers a layout of the required type that is flagged as the default for
            // that type.
            foreach (Layout l in oc.Layouts)
            {
              if (l.LayoutType == lt && l.DefaultForType)
              {
                this.SubLayout = l;
                break;
              }
            }
            // Second pass falls back to the first layout of the right type in collection order.
            // Layouts A (right type, not default) and B (right type, default) give B; if neither
            // has the default flag, they give A.
            if (this.SubLayout == null)
            {
              foreach (Layout l in oc.Layouts)
              {
                if (l.LayoutType == lt)
                {
                  this.SubLayout = l;
                  break;
                }
              }
            }
            // Reached only when the member's object class has no layout of the required type,
            // including when it has no layouts at all.
            if (this.SubLayout == null)
              result = false;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Nested formats copy the default size of SubLayout, which must already be set, for instance
    /// by CheckSubLayout. Other formats take their height from the style, and their width from the
    /// format or from a character length converted by the style.
    /// </summary>
    internal PSize GetControlSize(LayoutStyle style)
    {
      PSize result = new PSize();
      if (this.Format.NestedLayout)
      {
        result.Width = this.SubLayout.DefaultWidth;
        result.Height = this.SubLayout.DefaultHeight;
      }
      else
      {
        result.Height = style.GetControlHeight(this.Format.DefaultHeight);
        // A positive format width wins; zero or a negative width falls through to a length derived
        // from the member.
        if (this.Format.DefaultWidth > 0)
          result.Width = style.ControlWidthFor(this.Format.DefaultWidth);
        else
        {
          // Fallback chain: a DataClass member with TypicalLength 40 gives 40, and one with 120
          // gives 75 after the cap. A member whose class is not a DataClass, or whose
          // TypicalLength is 0, gives 25. Member must be set on this path.
          int length = defaultControlLength;
          DataClass dc = this.Member.MemberClass as DataClass;
          if (dc != null && dc.TypicalLength > 0)
            length = System.Math.Min(dc.TypicalLength, maximumControlLength);
          result.Width = style.ControlWidthFor(length);
        }
      }
      return result;
    }

    #region Overrides

    /// <summary>
    /// Shows the caption followed by the format's own text in brackets. When
    /// Persistent.IsEmptyOrNull judges the format empty, the caption is followed by "(not shown)"
    /// instead, for example "Total (not shown)".
    /// </summary>
    public override string ToString()
    {
      return Persistent.IsEmptyOrNull(this.Format)
        ? caption + " (not shown)"
        : caption + " (" + this.Format.ToString() + ")";
    }

    #endregion

    #region Common

    /// <summary>
    /// Sets the ObjectClass basis for the object; 
    /// called by ObjectStore initialisation code, not application programs.
    /// </summary>
    /// <param name="oc">The ObjectClass</param>
    public static void SetObjectClass(ObjectClass oc)
    {
      // Stored in a static field shared by every Placement. Class, ItsObjectClass, Collection and
      // SaveToDatabase all read it, so it must be set before any of them are used.
      objClass = oc;
    }

    /// <summary>
    /// Returns the ObjectClass for this Persistent
    /// </summary>
    public override ObjectClass Class { get { return objClass; } }

    /// <summary>
    /// Returns the ObjectClass basis for this class used by Persistent
    /// </summary>
    public static ObjectClass ItsObjectClass { get { return objClass; } }

    /// <summary>
    /// Creates an object
    /// </summary>
    public Placement() : this(true, true) { }

    /// <summary>
    /// Creates an object
    /// </summary>
    /// <param name="initScalars">True if scalar members are to be initialised
    ///     to their default values and the object marked modified</param>
    /// <param name="initCollections">True if collections are to be initialised
    ///     to empty</param>
    public Placement(bool initScalars, bool initCollections)
      : base(false, false)
    {
      // The base constructor is told not to initialise; this override then runs the whole
      // InitialiseMembers chain once, with the caller's flags.
      InitialiseMembers(initScalars, initCollections);
    }

    /// <summary>
    /// Initialises an object with its Reference and its parent object,
    /// but no other members.
    /// Intended for use by Create After Query code.
    /// </summary>
    protected Placement(Reference thisObj, IReference parentObj)
      : base(thisObj, parentObj)
    {
    }

    #endregion

    /// <summary>
    /// The class persistence flags
    /// </summary>
    public override FlagSet ClassFlags
    {
      get { return new FlagSet(1077149696); }
    }

    /// <summary>
    /// Materialises an object instance from a database read
    /// </summary>
    /// <param name="db">The database being queried</param>
    /// <param name="dr">The query result reader</param>
    /// <param name="thisObj">The reference of the new instance to create</param>
    /// <param name="parentObj">The parent of the new instance to create</param>
    /// <returns>The read object</returns>
    public static Placement CreateFromDatabase(
      Database db, System.Data.IDataReader dr, Reference thisObj, Persistent parentObj)
    {
      // Uses the bare protected constructor, so no defaults are applied and no modification is
      // recorded; every field comes from the row instead.
      Placement result = new Placement(thisObj, parentObj);
      result.FillFromDatabase(db, dr);
      return result;
    }

    /// <summary>
    /// Initialises the members of this instance from a database result row.
    /// </summary>
    /// <param name="db__">Database from query</param>
    /// <param name="dr__">The datareader positioned on the result row</param>
    public override void FillFromDatabase(Database db__, System.Data.IDataReader dr__)
    {
      base.FillFromDatabase(db__, dr__);
      // Column names follow the pattern Placement_field. Reference columns are read as IReference
      // and stay unresolved until their property is read.
      this.order = db__.ReadInt32(dr__, "Placement_order");
      this.member = db__.ReadIReference(dr__, "Placement_member");
      this.caption = db__.ReadString(dr__, "Placement_caption");
      this.readOnly = db__.ReadBoolean(dr__, "Placement_readOnly");
      this.format = db__.ReadIReference(dr__, "Placement_format");
      this.subLayout = db__.ReadIReference(dr__, "Placement_subLayout");
      this.generatedFormat = db__.ReadIReference(dr__, "Placement_generatedFormat");
    }

    /// <summary>
    /// Saves the state of this instance in the database
    /// </summary>
    /// <param name="db__">The database to save to</param>
    /// <param name="id__">The reference of this instance</param>
    /// <param name="context__">The context as passed to the application InsertPreCheck</param>
    /// <returns>True iff successful</returns>
    public override bool SaveToDatabase(Database db__, Reference id__, object context__)
    {
      // SaveObject can request another attempt through retry. The parameters are set again on
      // every pass so that each attempt sends the full set.
      bool retry;
      do
      {
        db__.SetParameter("id", id__);
        db__.SetParameter("parent", this.ParentReference);
        // Expected stored version: the previous version's number when one is held, otherwise one
        // less than the current number. For example, VersionNumber 5 with no PreviousVersion gives
        // oldVersion 4.
        db__.SetParameter("oldVersion", this.PreviousVersion == null ? this.VersionNumber - 1 : this.PreviousVersion.VersionNumber);
        db__.SetParameter("newVersion", this.VersionNumber);
        db__.SetParameter("Order", this.order);
        db__.SetParameter("Member", this.member);
        db__.SetParameter("Caption", this.caption);
        db__.SetParameter("ReadOnly", this.readOnly);
        db__.SetParameter("Format", this.format);
        db__.SetParameter("SubLayout", this.subLayout);
        db__.SetParameter("GeneratedFormat", this.generatedFormat);
        // A failed save returns false at once, without retrying.
        if (!db__.SaveObject(context__, objClass, out retry)) return false;
      }
      while (retry);
      return true;
    }

    /// <summary>
    /// Creates and object from a message.
    /// </summary>
    /// <param name="message">The message without leading framing</param>
    /// <param name="thisObj">The reference of the new instance</param>
    /// <param name="parentObj">The parent of the new instance</param>
    /// <returns>The created object</returns>
    public static Placement CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
    {
      // Same pattern as CreateFromDatabase, except that the fields are filled slot by slot from
      // the message.
      Placement result = new Placement(thisObj, parentObj);
      result.FillFromMessage(message);
      return result;
    }

    /// <summary>
    /// Called by FillFromMessage for each member in the message.
    /// </summary>
    /// <param name="slot__">The member slot number</param>
    /// <param name="length__">The length of the data following</param>
    /// <param name="message__">The message being read from</param>
    protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
    {
      // Slot numbers must match those written by SaveToMessage. Slot 5 has no case because
      // AllowedFormats is computed, and any other unknown slot goes to the base class.
      switch (slot__)
      {
        case 1:
          this.order = message__.ReadInt32();
          break;
        case 2:
          this.member = message__.ReadIReference();
          break;
        case 3:
          this.caption = message__.ReadString();
          break;
        case 4:
          this.readOnly = message__.ReadBoolean();
          break;
        case 6:
          this.format = message__.ReadIReference();
          break;
        case 7:
          this.subLayout = message__.ReadIReference();
          break;
        case 8:
          this.generatedFormat = message__.ReadIReference();
          break;
        default:
          base.SetMemberFromMessage(slot__, length__, message__);
          break;
      }
    }

    /// <summary>
    /// Serializes an object to a message
    /// </summary>
    /// <param name="message__">The message to append to</param>
    /// <param name="topLevel__">True if this is the top level object being saved</param>
    protected override void SaveToMessage(Message message__, bool topLevel__)
    {
      // The base writes its own slots with topLevel false, so the -1 terminator is appended only
      // here and only for the outermost object.
      base.SaveToMessage(message__, false);
      message__.Append(1, this.order);
      message__.Append(2, this.member);
      message__.Append(3, this.caption);
      message__.Append(4, this.readOnly);
      message__.Append(6, this.format);
      message__.Append(7, this.subLayout);
      message__.Append(8, this.generatedFormat);
      if (topLevel__)
        message__.Append(-1);
    }

    /// <summary>
    /// Initialise members of this instance
    /// </summary>
    /// <param name="initScalars__">Initialise scalar instance members?</param>
    /// <param name="initCollections__">Initialise collection instance members?</param>
    public override void InitialiseMembers(bool initScalars__, bool initCollections__)
    {
      // Only caption gets a scalar default. Order, readOnly and the references keep the language
      // defaults of 0, false and null.
      base.InitialiseMembers(initScalars__, initCollections__);
      if (initScalars__)
      {
        this.caption = string.Empty;
      }
      if (initCollections__)
      {
      }
    }

    /// <summary>
    /// Dereferences objects referenced directly by this instance.
    /// Invoked prior to deletion only.
    /// </summary>
    /// <param name="context__">Context as passed in to DeleteChecks()</param>
    public override void DePersist(object context__)
    {
      // Each DeAssociate gets the same slot number that the setter passes to Associate, undoing
      // those links before the base handles its own state.
      DeAssociate(this, this.member, 2);
      DeAssociate(this, this.format, 6);
      DeAssociate(this, this.subLayout, 7);
      DeAssociate(this, this.generatedFormat, 8);
      base.DePersist(context__);
    }

    /// <summary>
    /// Calls theCallTreeData__.TreeCall() as per Persistent
    /// and also calls it on each associated object
    /// </summary>
    /// <param name="callTreeData__">The CallTreeData as passed to the Call Tree method</param>
    /// <param name="slot__">The slot number of the member used to reach this object</param>
    public override bool CallTree(CallTreeData callTreeData__, int slot__)
    {
      // With RootFirst, this object is visited before its associated objects, and a false result
      // from that visit stops the walk. Otherwise the associated objects go first and the base
      // visit comes after, and its result is not used.
      if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
        return false;
      // Passing the properties rather than the fields resolves each reference before it is handed
      // on with its slot number.
      callTreeData__.TreeCallAssociated.Invoke(this.Member, this, 2, callTreeData__);
      callTreeData__.TreeCallAssociated.Invoke(this.Format, this, 6, callTreeData__);
      callTreeData__.TreeCallAssociated.Invoke(this.SubLayout, this, 7, callTreeData__);
      callTreeData__.TreeCallAssociated.Invoke(this.GeneratedFormat, this, 8, callTreeData__);
      if (!callTreeData__.RootFirst)
        base.CallTree(callTreeData__, slot__);
      return true;
    }

    /// <summary>
    /// Returns the member value of the member in this persistent with the given slot number
    /// </summary>
    /// <param name="slot__">The member slot number</param>
    /// <returns>The member value</returns>
    public override object GetMemberValue(int slot__)
    {
      // Slot 5 returns a freshly computed list of allowed formats; it has no case in the setters
      // below.
      switch (slot__)
      {
        case 1:
          return this.Order;
        case 2:
          return this.Member;
        case 3:
          return this.Caption;
        case 4:
          return this.ReadOnly;
        case 5:
          return this.AllowedFormats;
        case 6:
          return this.Format;
        case 7:
          return this.SubLayout;
        case 8:
          return this.GeneratedFormat;
        default:
          return base.GetMemberValue(slot__);
      }
    }

    /// <summary>
    /// Sets the member value of the member in this persistent with the given slot number.
    /// Records the object as modified if applicable.
    /// </summary>
    /// <param name="slot__">The member slot number</param>
    /// <param name="value__">The member value</param>
    public override void SetMemberValue(int slot__, object value__)
    {
      // Goes through the properties so that modification tracking and association apply. Reference
      // slots use direct casts, so a value of the wrong type throws InvalidCastException.
      switch (slot__)
      {
        case 1:
          this.Order = Persistent.ValueOf<int>(value__);
          break;
        case 2:
          this.Member = (Member)value__;
          break;
        case 3:
          this.Caption = Persistent.ValueOf<string>(value__);
          break;
        case 4:
          this.ReadOnly = Persistent.ValueOf<bool>(value__);
          break;
        case 6:
          this.Format = (Format)value__;
          break;
        case 7:
          this.SubLayout = (Layout)value__;
          break;
        case 8:
          this.GeneratedFormat = (Format)value__;
          break;
        default:
          base.SetMemberValue(slot__, value__);
          break;
      }
    }

    /// <summary>
    /// Gets the field value of the member in this persistent with the given slot number.
    /// This is intended for debugging purposes only.
    /// </summary>
    /// <param name="slot__">The member slot number</param>
    /// <returns>The member value</returns>
    public override object GetFieldValue(int slot__)
    {
      // Returns raw fields, so a reference slot may yield an unresolved IReference rather than the
      // object.
      switch (slot__)
      {
        case 1:
          return this.order;
        case 2:
          return this.member;
        case 3:
          return this.caption;
        case 4:
          return this.readOnly;
        case 6:
          return this.format;
        case 7:
          return this.subLayout;
        case 8:
          return this.generatedFormat;
        default:
          return base.GetFieldValue(slot__);
      }
    }

    /// <summary>
    /// Sets the field value of the member in this persistent with the given slot number.
    /// This is intended for debugging purposes only.
    /// </summary>
    /// <param name="slot__">The member slot number</param>
    /// <param name="value__">The member value</param>
    public override void SetFieldValue(int slot__, object value__)
    {
      // Writes fields directly, bypassing SetModified, OnModified and Associate.
      switch (slot__)
      {
        case 1:
          this.order = Persistent.ValueOf<int>(value__);
          break;
        case 2:
          this.member = (IReference)value__;
          break;
        case 3:
          this.caption = Persistent.ValueOf<string>(value__);
          break;
        case 4:
          this.readOnly = Persistent.ValueOf<bool>(value__);
          break;
        case 6:
          this.format = (IReference)value__;
          break;
        case 7:
          this.subLayout = (IReference)value__;
          break;
        case 8:
          this.generatedFormat = (IReference)value__;
          break;
        default:
          base.SetFieldValue(slot__, value__);
          break;
      }
    }

    /// <summary>
    /// Returns a new (empty) PersistentList object of this type
    /// for First..Next access
    /// </summary>
    public static IndexedList<Placement> Collection()
    {
      // Builds a list with no parent object, using the static class reference.
      return new IndexedList<Placement>(Placement.ItsObjectClass, (Persistent)null, (FlagSet)1, 0, false, 0, -1);
    }

    /// <summary>
    /// Returns a new PersistentList with the content of a member as determined by parent, slot number and getData
    /// </summary>
    public static IndexedList<Placement> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
    {
      // Both overloads read ItsObjectClass, so SetObjectClass must already have run.
      return new IndexedList<Placement>(Placement.ItsObjectClass, parent, flags, slot, getData, 0, -1);
    }

    /// <summary>
    /// The layout holding this placement
    /// </summary>
    public Layout ParentLayout
    {
      // Null when the parent is not a Layout.
      get { return this.Parent as Layout; }
    }

    public int Order
    {
      get { return this.order; }
      set
      {
        // SetModified runs before the change and OnModified after it, the same bracket used by
        // every scalar setter here.
        SetModified();
        this.order = value;
        OnModified();
      }
    }

    public Member Member
    {
      get
      {
        // An unresolved reference is replaced, under the shared lock, with the object DeReference
        // returns. Once the field holds a Member, later reads skip the lock. Format, SubLayout and
        // GeneratedFormat repeat this pattern.
        if (!(this.member is Member) && this.member != null)
        {
          lock (locker)
          {
            this.member = this.member.DeReference(null);
          }
        }
        return (Member)this.member;
      }
      // Associate receives slot 2, the slot DePersist and CallTree also use for this member.
      set { Associate(value, ref this.member, 2); }
    }

    public string Caption
    {
      get { return this.caption; }
      set
      {
        SetModified();
        this.caption = value;
        OnModified();
      }
    }

    public bool ReadOnly
    {
      get { return this.readOnly; }
      set
      {
        SetModified();
        this.readOnly = value;
        OnModified();
      }
    }

    public IndexedList<Format> AllowedFormats
    {
      // Recomputed on every read; nothing is cached or stored.
      get { return GetAllowedFormats(); }
    }

    public Format Format
    {
      get
      {
        if (!(this.format is Format) && this.format != null)
        {
          lock (locker)
          {
            this.format = this.format.DeReference(null);
          }
        }
        return (Format)this.format;
      }
      // Slot 6, matching DePersist, CallTree and the message slot for the format.
      set { Associate(value, ref this.format, 6); }
    }

    public Layout SubLayout
    {
      get
      {
        if (!(this.subLayout is Layout) && this.subLayout != null)
        {
          lock (locker)
          {
            this.subLayout = this.subLayout.DeReference(null);
          }
        }
        return (Layout)this.subLayout;
      }
      // Slot 7; GetControlSize reads this for nested formats.
      set { Associate(value, ref this.subLayout, 7); }
    }

    public Format GeneratedFormat
    {
      get
      {
        if (!(this.generatedFormat is Format) && this.generatedFormat != null)
        {
          lock (locker)
          {
            this.generatedFormat = this.generatedFormat.DeReference(null);
          }
        }
        return (Format)this.generatedFormat;
      }
      set { Associate(value, ref this.generatedFormat, 8); }
    }

    public override object GetKey(int keyNum__)
    {
      return base.GetKey(keyNum__);
    }

    public override string NominativeText
    {
      // Adds no text of its own, so the result is the base text passed through Utl.Join.
      get { return Utl.Join(AnnotationSeparator, new string[] { base.NominativeText }); }
    }

    public override string DiscriminativeText
    {
      get { return Utl.Join(AnnotationSeparator, new string[] { base.DiscriminativeText }); }
    }

    /// <summary>
    /// Null until SetObjectClass assigns it.
    /// </summary>
    private static ObjectClass objClass = null;
  }
}
