/*
 * Holds the settings of a form layout for a class: its name, type, style, default size and the
 * placements that put the class's members and operation groups on screen. Each scalar setter marks
 * the object modified before the change and reports it afterwards. The style is stored as an
 * unresolved reference and resolved on first read, and the placements list is created on first use
 * under the shared lock. Slots 1 to 9 tie together message reading and writing, member and field
 * access and tree calls, so a new member needs its slot in each of these. GeneratePlacements walks
 * the owning class's member graph to add, drop or repair placements, GenerateControlPlacements
 * rebuilds menu and toolbar placements from a package, and Validate reports a missing name or a
 * disallowed type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.Data;
using Ixdevex.UI;

namespace Ixdevex {
[System.Diagnostics.DebuggerDisplay("Layout {NominativeText}")]
public class Layout : Persistent {
  public const int FriendlyNameKey = 0;
  public const int NameKey = 1;
  internal const int MinMembersForForms = 4;

  /// <summary>
  /// The base is told to initialise nothing, so the base's own setup happens only once, inside this
  /// class's InitialiseMembers override, which calls the base first.
  /// </summary>
  public Layout( bool initScalars, bool initCollections ):base( false, false ) {
    InitialiseMembers( initScalars, initCollections );
  }

  // Public: accessor methods
  // ------------------------
  // ===================
  // == SCALAR FIELDS ==
  // ===================
  public string FriendlyName {
    get          { return friendlyName; }
    set          { SetModified(); friendlyName = value; OnModified(); }
  }

  public string Name {
    get          { return name; }
    set          { SetModified(); name = value; OnModified(); }
  }

  /// <summary>
  /// LayoutType
  /// </summary>
  [XmlElement(typeof(string), ElementName="LayoutType")]
  public Ixdevex.LayoutType LayoutType {
    get          { return layoutType; }
    set          { SetModified(); layoutType = value; OnModified(); }
  }

  public LayoutStyle LayoutStyle {
    get {
      // Only a non-null reference that is not yet a LayoutStyle is resolved. DeReference replaces
      // the field, so later reads skip the lock. A null field is returned as null.
      if( !( layoutStyle is LayoutStyle ) && layoutStyle != null ) lock( locker ) {
        layoutStyle = layoutStyle.DeReference( null );
      }
      return (LayoutStyle)layoutStyle;
    }
    // Slot 4 is the same number used for the style in DePersist, CallTree and the message methods,
    // so the association and those paths refer to the same member.
    set          { Associate( value, ref layoutStyle, 4 ); }
  }

  public bool DefaultForType {
    get          { return defaultForType; }
    set          { SetModified(); defaultForType = value; OnModified(); }
  }

  public bool UseForNew {
    get          { return useForNew; }
    set          { SetModified(); useForNew = value; OnModified(); }
  }

  public int DefaultWidth {
    get          { return defaultWidth; }
    set          { SetModified(); defaultWidth = value; OnModified(); }
  }

  public int DefaultHeight {
    get          { return defaultHeight; }
    set          { SetModified(); defaultHeight = value; OnModified(); }
  }

  // ======================
  // == COLLECTION FIELDS ==
  // ======================
  public IndexedList<Placement> Placements {
    get {
      // The null test is repeated inside the lock so only one collection is created. Unlike
      // InitialiseMembers, this path asks the collection to fetch its data.
      if( placements == null) lock( locker ) {
        if( placements==null ) placements = Placement.Collection( this, PlacementsFlagSet, 9, true );
      }
      return placements;
    }
  }
  public int PlacementsCount {
    get { return Placements.Count; }
  }

  // ============
  // == FIELDS ==
  // ============
  private string friendlyName;
  private string name;
  private Ixdevex.LayoutType layoutType;
  private IReference layoutStyle;
  private bool defaultForType;
  private bool useForNew;
  private int defaultWidth;
  private int defaultHeight;
  private IndexedList<Placement> placements = null;
  /// <summary>
  /// These are the flags given to every placements collection this class creates, both here and in
  /// InitialiseMembers.
  /// </summary>
  private static readonly FlagSet PlacementsFlagSet = (FlagSet)1280;

  // Public: metadata access
  // -----------------------
  public override ObjectClass Class { get { return objClass; } }

  public static ObjectClass ItsObjectClass { get { return objClass; } }

  /// <summary>
  /// objClass is static and shared by every Layout. Class, ItsObjectClass, Collection and
  /// SaveToDatabase all read it, so it must be set before any of them is used.
  /// </summary>
  public static void SetObjectClass( ObjectClass oc ) {
    objClass = oc;
  }

  // Public: construction/deconstruction
  // -----------------------------------
  public Layout() : this( true, true ) { }

  // Protected/Private: construction/eradication
  // ----------------------------------------------
  protected Layout( Reference thisObj, IReference parentObj ) : base( thisObj, parentObj ) { }

  // Public: persistence related properties
  // --------------------------------------
  public override FlagSet ClassFlags { get { return new FlagSet( 0x40540000 ); } }

  // Public: ORM methods
  // -------------------
  public static Layout CreateFromDatabase( Database db, IDataReader dr, Reference thisObj, Persistent parentObj ) {
    // The protected constructor skips InitialiseMembers, so every field comes from the row or
    // keeps its default.
    Layout x = new Layout( thisObj, (IReference)parentObj );
    x.FillFromDatabase( db, dr );
    return x;
  }

  public override void FillFromDatabase( Database db__, IDataReader dr__ ) {
    base.FillFromDatabase( db__, dr__ );

    friendlyName = db__.ReadString( dr__, "Layout_friendlyName");
    name = db__.ReadString( dr__, "Layout_name");
    // The type is stored as an integer column and cast back to the enum here.
    layoutType = (Ixdevex.LayoutType)db__.ReadInt32( dr__, "Layout_layoutType"); 
    // Only the reference is read here. The LayoutStyle getter resolves it on first access.
    layoutStyle = db__.ReadIReference( dr__, "Layout_layoutStyle");
    defaultForType = db__.ReadBoolean( dr__, "Layout_defaultForType"); 
    useForNew = db__.ReadBoolean( dr__, "Layout_useForNew"); 
    defaultWidth = db__.ReadInt32( dr__, "Layout_defaultWidth");
    defaultHeight = db__.ReadInt32( dr__, "Layout_defaultHeight");
  }

  public override bool SaveToDatabase( Database db__, Reference id__, object context__ ){
    bool retry;
    // SaveObject is repeated for as long as it reports retry. All parameters are bound again
    // on each pass, so a retry sends the current field values. A failed save returns false at
    // once.
    do {
      db__.SetParameter( "id", id__ );
      db__.SetParameter( "parent", ParentReference );
      // This uses the previous version's number when there is one. For example, version 7 with no
      // PreviousVersion sends 6 as the old version.
      db__.SetParameter( "oldVersion", PreviousVersion==null ? VersionNumber-1 : PreviousVersion.VersionNumber );
      db__.SetParameter( "newVersion", VersionNumber );
      db__.SetParameter( "FriendlyName", friendlyName );
      db__.SetParameter( "Name", name );
      db__.SetParameter( "LayoutType", (int)layoutType );
      db__.SetParameter( "LayoutStyle", layoutStyle );
      db__.SetParameter( "DefaultForType", defaultForType );
      db__.SetParameter( "UseForNew", useForNew );
      db__.SetParameter( "DefaultWidth", defaultWidth );
      db__.SetParameter( "DefaultHeight", defaultHeight );
      if( ! db__.SaveObject( context__, objClass, out retry ) ) return false;
    } while( retry );
    return true;
  }

  // Public: two stage creation and three state persistence
  // ------------------------------------------------------
  public static Layout CreateFromMessage( Message message, Reference thisObj, IReference parentObj ) {
    Layout x = new Layout( thisObj, parentObj );
    x.FillFromMessage( message );
    return x;
  }
   
  /// <summary>
  /// The slot numbers here must match those written in SaveToMessage. Any slot not listed,
  /// including the base's own slots, is handed to the base.
  /// </summary>
  protected override void SetMemberFromMessage( int slot__, int length__, Message message__ ) {
    switch( slot__ ){
    case 1:
      friendlyName = message__.ReadString();
      break;
    case 2:
      name = message__.ReadString();
      break;
    case 3:
      layoutType = (Ixdevex.LayoutType)message__.ReadInt32();
      break;
    case 4:
      layoutStyle = message__.ReadIReference();
      break;
    case 5:
      defaultForType = message__.ReadBoolean();
      break;
    case 6:
      useForNew = message__.ReadBoolean();
      break;
    case 7:
      defaultWidth = message__.ReadInt32();
      break;
    case 8:
      defaultHeight = message__.ReadInt32();
      break;
    default:
      base.SetMemberFromMessage( slot__, length__, message__ );
      break;
    }
  }

  protected override void SaveToMessage( Message message__, bool topLevel__ ){
    // The base writes without the terminator, so only this call appends the -1 end marker, and
    // only for a top-level save. Placements (slot 9) are not written by this method.
    base.SaveToMessage( message__, false );
    message__.Append( 1, friendlyName );
    message__.Append( 2, name );
    message__.Append( 3, (int)layoutType );
    message__.Append( 4, layoutStyle );
    message__.Append( 5, defaultForType );
    message__.Append( 6, useForNew );
    message__.Append( 7, defaultWidth );
    message__.Append( 8, defaultHeight );
    if( topLevel__ ) message__.Append( -1 );
  }

  /// <summary>
  /// Scalars reset only the two strings to empty; the enum, style, flags and sizes keep their
  /// defaults. The collection is created without fetching data because a new object has nothing
  /// stored.
  /// </summary>
  public override void InitialiseMembers( bool initScalars__, bool initCollections__ ){
    base.InitialiseMembers( initScalars__, initCollections__ );
    if( initScalars__ ) {
      friendlyName  = string.Empty;
      name  = string.Empty;
    }
    if( initCollections__ ) {
      placements = Placement.Collection( this, PlacementsFlagSet, 9, false );
    }
  }

  /// <summary>
  /// The style association is released first, then each placement is removed from this layout's
  /// list, and only after that does the base de-persist this object.
  /// </summary>
  public override void DePersist( object context__ ) {
    Persistent.DeAssociate( this, layoutStyle, 4 );
    foreach( Placement x in Placements ) x.DePersistFrom( Placements, context__ );
    base.DePersist( context__ );
  }
  
  /// <summary>
  /// RootFirst decides whether the base runs before or after the style and placements. In
  /// root-first mode a false result from the base stops the walk and returns false. In the other
  /// order the base's result is ignored and true is returned.
  /// </summary>
  public override bool CallTree(CallTreeData callTreeData__, int slot__) {
    if( callTreeData__.RootFirst && ! base.CallTree( callTreeData__, slot__ ) ) return false;
    callTreeData__.TreeCallAssociated( LayoutStyle, this, 4, callTreeData__ );
    Placements.CallTree( callTreeData__, 9 );
    if( ! callTreeData__.RootFirst ) base.CallTree( callTreeData__, slot__ );
    return true;
  }

  /// <summary>
  /// These go through the properties, so slot 4 resolves the style and slot 9 creates the
  /// placements list if it is missing.
  /// </summary>
  public override object GetMemberValue( int slot__ ){
    switch( slot__ ){
    case 1: return this.FriendlyName;
    case 2: return this.Name;
    case 3: return this.LayoutType;
    case 4: return this.LayoutStyle;
    case 5: return this.DefaultForType;
    case 6: return this.UseForNew;
    case 7: return this.DefaultWidth;
    case 8: return this.DefaultHeight;
    case 9: return this.Placements;
    default : return base.GetMemberValue( slot__ ); 
    }
  }
  /// <summary>
  /// Setting through properties marks the object modified. Placements (slot 9) has no case here, so
  /// a set for that slot goes to the base.
  /// </summary>
  public override void SetMemberValue( int slot__, object value__ ){
    switch( slot__ ){
    case 1: this.FriendlyName = Persistent.ValueOf< string >( value__ ); break;
    case 2: this.Name = Persistent.ValueOf< string >( value__ ); break;
    case 3: this.LayoutType = Persistent.ValueOf<Ixdevex.LayoutType>( value__ ); break;
    case 4: this.LayoutStyle = (LayoutStyle)value__; break;
    case 5: this.DefaultForType = Persistent.ValueOf< bool >( value__ ); break;
    case 6: this.UseForNew = Persistent.ValueOf< bool >( value__ ); break;
    case 7: this.DefaultWidth = Persistent.ValueOf< int >( value__ ); break;
    case 8: this.DefaultHeight = Persistent.ValueOf< int >( value__ ); break;
    default : base.SetMemberValue( slot__, value__ ); break;
    }
  }
  /// <summary>
  /// This returns the raw fields. Slot 4 may be an unresolved reference and slot 9 may be null when
  /// the list has never been created.
  /// </summary>
  public override object GetFieldValue( int slot__ ){
    switch( slot__ ){
    case 1: return friendlyName;
    case 2: return name;
    case 3: return layoutType;
    case 4: return layoutStyle;
    case 5: return defaultForType;
    case 6: return useForNew;
    case 7: return defaultWidth;
    case 8: return defaultHeight;
    case 9: return placements;
    default : return base.GetFieldValue( slot__ ); 
    }
  }
  /// <summary>
  /// This writes the raw fields without any modification calls; slot 4 takes any IReference, not
  /// only a resolved style.
  /// </summary>
  public override void SetFieldValue( int slot__, object value__ ){
    switch( slot__ ){
    case 1: friendlyName = Persistent.ValueOf< string >( value__ ); break;
    case 2: name = Persistent.ValueOf< string >( value__ ); break;
    case 3: layoutType = Persistent.ValueOf<Ixdevex.LayoutType>( value__ ); break;
    case 4: layoutStyle = (IReference)value__; break;
    case 5: defaultForType = Persistent.ValueOf< bool >( value__ ); break;
    case 6: useForNew = Persistent.ValueOf< bool >( value__ ); break;
    case 7: defaultWidth = Persistent.ValueOf< int >( value__ ); break;
    case 8: defaultHeight = Persistent.ValueOf< int >( value__ ); break;
    default : base.SetFieldValue( slot__, value__ ); break;
    }
  }

  // Public: metadata
  // ----------------
  static ObjectClass objClass=null;
  
  // Public: metadata and collection access
  // --------------------------------------
  // ----
  // All
  // ----
  public static IndexedList<Layout> Collection(){
    // This lists all layouts with no parent, flag set 1 and slot 0.
    return new IndexedList<Layout>( ItsObjectClass, null, (FlagSet)1, 0, false, 2, 0 );
  }

  public static IndexedList<Layout> Collection( Persistent parent, FlagSet flags, int slot, bool getData ){
    return new IndexedList<Layout>( ItsObjectClass,  parent,  flags,  slot,  getData, 2, 0 );
  }

  public ObjectClass ParentObjectClass {
    get {
      // The result is null when the parent is not an ObjectClass. DesignStyle, UiModule and
      // GeneratePlacements use it without a null check, so they need an ObjectClass parent.
      return Parent as ObjectClass;
    }
  }

  // Public: string conversions
  // --------------------------
  public override object GetKey( int keyNum__ ){
    // Key 0 gives the friendly name and key 1 gives the name. The built-in lookups below search by
    // NameKey.
    switch( keyNum__ ){
    case FriendlyNameKey: return FriendlyName;
    case NameKey: return Name;
    default : return base.GetKey( keyNum__ ); 
    }
  }

  /// <summary>
  /// The nominative text adds only the friendly name to the base text; the discriminative text adds
  /// the name as well.
  /// </summary>
  public override string NominativeText { get { return Utl.Join( AnnotationSeparator, base.NominativeText, FriendlyName ); } }
  public override string DiscriminativeText { get { return Utl.Join( AnnotationSeparator, base.DiscriminativeText, FriendlyName, Name ); } }

  /// <summary>
  /// The name strings are set directly without modification calls, but the type goes through its
  /// setter and so marks the object modified.
  /// </summary>
  private Layout( string friendlyName, string name, Ixdevex.LayoutType type):this() {
    this.friendlyName = friendlyName;
    this.name = name;
    LayoutType = type;
  }

  /// <summary>
  /// The name is derived from the friendly name with PascalCase. The style goes through its setter
  /// so that the slot 4 association is made.
  /// </summary>
  internal Layout( string friendlyName, Ixdevex.LayoutType type, LayoutStyle style, bool isDefault ):this() {
    this.friendlyName = friendlyName;
    this.name = Utl.PascalCase( friendlyName );
    layoutType = type;
    LayoutStyle = style;
    defaultForType = isDefault;
  }

  internal Layout( string friendlyName, Ixdevex.LayoutType type, bool isDefault ):this( friendlyName, type, (LayoutStyle)null, isDefault ) {
  }

  public static Layout StatusStrip {
    get {
      // The result is cached in a static field. It is first looked up by name in the layouts of
      // Persistent's object class, and is created and added there only if that lookup finds
      // nothing.
      if( statusStrip == null ) statusStrip = Persistent.ItsObjectClass.Layouts[ NameKey, "StatusStrip" ];
      if( statusStrip == null ) {
        statusStrip = new Layout( "Status Strip", "StatusStrip", LayoutType.BuiltIn );
        Persistent.ItsObjectClass.Layouts.Add( statusStrip );
      }
      return statusStrip;
    }
  }
  public static Layout DiverseLookup {
    get {
      // This follows the same find-or-create pattern as StatusStrip, with its own static cache.
      if( diverseLookup == null ) diverseLookup = Persistent.ItsObjectClass.Layouts[ NameKey, "DiverseLookup" ];
      if( diverseLookup == null ) {
        diverseLookup = new Layout( "Diverse Lookup", "DiverseLookup", LayoutType.BuiltIn );
        Persistent.ItsObjectClass.Layouts.Add( diverseLookup );
      }
      return diverseLookup;
    }
  }
 
  internal LayoutStyle DesignStyle {
    // This falls back to the owning package's default style when this layout's style is null or
    // empty.
    get { return LayoutStyle != null && ! Persistent.IsEmptyOrNull( LayoutStyle ) ? LayoutStyle : ParentObjectClass.ParentPackage.DefaultLayoutStyle; }
  }
  internal PSize DefaultSize {
    get { return new PSize( defaultWidth, defaultHeight ); }
    // Each dimension goes through its own property, so setting a size raises two modification
    // notices.
    set { DefaultWidth = value.Width; DefaultHeight = value.Height; }
  }

  // ====================================
  // == Support for UI module creation ==
  // ====================================
  private Module UiModule( ModuleType moduleType ) {
    return ParentObjectClass.ParentPackage.GetUiModule( moduleType );
  }
  internal string TypeName( ModuleType moduleType ){
    // The result is the module name, a dot and this layout's name; for a module "Ui" and name
    // "Orders" it gives "Ui.Orders".
    return UiModule( moduleType ).Name + "." + Name;
  }
  internal Type FormType( ModuleType moduleType ) {
    Module module = UiModule( moduleType );
    Type type = module.FindType( Name );
    // A missing class throws instead of returning null, so callers can rely on a non-null type.
    if( type == null ) throw new InvalidOperationException( "Couldn't find generated class for layout " + Name );
    return type;
  }
  internal void GeneratePlacements(){
    string desirableName = Utl.PascalCase( FriendlyName );
    // Name is brought in line with the PascalCase friendly name before placements are made. The
    // setter runs only when the two differ, so an unchanged name is not marked modified.
    if( desirableName != Name ) Name = desirableName;
    // Lookup layouts filter members through GenerateDiscriminativePlacement; every
    // other type passes all members to GeneratePlacement.
    if( LayoutType == LayoutType.Lookup )
      ParentObjectClass.CallMemberGraph( new MemberCall(GenerateDiscriminativePlacement), null );
    else
      ParentObjectClass.CallMemberGraph( new MemberCall(GeneratePlacement), null );
  }
  private bool GenerateDiscriminativePlacement( Stack<Member> memberStack, object parameter ) {
    Property lastProp = memberStack.Peek() as Property;
    // This returns false when the top of the stack is not a Property or when any flag in the mask
    // is clear on it.
    if( lastProp == null || lastProp.FlagSet.AnyClear( (FlagSet)(FlagSet.Discriminative | FlagSet.HasField) ) ) return false;

    ObjectClass lastObjectClass = lastProp.MemberObjectClass;
    Member backwardNavMember = lastProp.FromClauseSourceMember;
    // A property with no member object class is placed like any other. A lookup class reached back
    // through a member of quantity Several is also placed. Every other object-valued property
    // returns true and gets no placement.
    if( lastObjectClass== null) return GeneratePlacement( memberStack, parameter );
    if( lastObjectClass.IsLookupClass && backwardNavMember!=null && backwardNavMember.ActualQuantity==ItemQuantity.Several ) return GeneratePlacement( memberStack, parameter );
    return true;
  }
  private bool GeneratePlacement( Stack<Member> memberStack, object parameter ) {
    Member member = memberStack.Peek();

    OperationGroup opgroup = member as OperationGroup;
    if( opgroup != null ) {
      // Operation groups get a row-buttons placement only for Grid layouts. They then
      // return false at the next check, because they are neither a Property nor a ViewMember.
      if( opgroup.ContainsGridOperations && this.LayoutType == LayoutType.Grid ) AddIfAbsent( opgroup, "row buttons" );
    }

    if( ! (member is Property || member is ViewMember ) ) return false;

    string label = string.Empty;
    // The stack enumerates from the top, and each enclosing member is prepended. For the stack
    // Customer, Address, City with City on top, the label becomes "Customer Address " and is
    // trimmed to "Customer Address" when used.
    foreach( Member m in memberStack ) if( m != member ) label = Utl.TitleCase( m.FriendlyName ) + " " + label;

    Format defaultFormat =  Format.GetDefaultFormat( member, LayoutType );
    Placement existing = PlacementForMember(  member, null );
    // When there is no default format for this member and layout type, any existing placement of
    // the member, whatever its format, is removed.
    if( defaultFormat == null ) {
      if( existing != null ) Placements.Remove( existing );
    }
    else {
      if( existing == null ) {
        existing = new Placement( member, defaultFormat, label.TrimEnd() );
        Placements.Add( existing );        
      } else {
        Format previousFormat = existing.Format;
        // A format that is still valid is kept. Only an invalid format is replaced by the default,
        // and a null format stays null.
        if( previousFormat != null && ! previousFormat.IsValidFor(  member, LayoutType ) ) existing.Format = defaultFormat;
      }
      existing.CheckSubLayout();
      // A read-only format forces the placement to read-only. This code never clears the flag
      // again.
      if( existing.Format!=null && existing.Format.ReadOnly) existing.ReadOnly = true;
    }
    return false;
  }
  internal void GenerateControlPlacements( Package target ) {
    // All placements are cleared first, so this is a full rebuild: Persistent's object class is
    // added, then every class in the target whose class flags include the mask.
    Placements.RemoveAll();
    AddPlacementsFor( Persistent.ItsObjectClass );
    foreach( PersistentClass pc in target.PersistentClasses ){
      ObjectClass oc = pc as ObjectClass;
      if( oc!=null && oc.ClassFlagSet.AllSet( (FlagSet)FlagSet.Singleton ) ) AddPlacementsFor(oc);
    }
  }
  
  private void AddPlacementsFor( ObjectClass oc ) {
    // Base classes are handled first, recursing up the chain, so inherited operation groups are
    // added before those of the derived class.
    if( oc.HasBaseClass ) AddPlacementsFor( oc.BaseObjectClass );
    foreach( Member m in oc.Members ) {
      OperationGroup operationGroup = m as OperationGroup;
      if( operationGroup!=null) AddPlacementsFor(operationGroup);
    }
  }

  private void AddPlacementsFor( OperationGroup operationGroup ) {
    if( operationGroup.ContainsMenuOperations ) AddIfAbsent( operationGroup, "Menu" );
    if( operationGroup.ContainsToolbarOperations ) AddIfAbsent( operationGroup, "Toolbar buttons" );
    // Nested groups are visited recursively. AddIfAbsent keeps each group and format pair unique
    // even when a group is reached more than once.
    foreach (OperationGroup op in operationGroup.OperationGroups) AddPlacementsFor( op );
  }

  private Placement AddIfAbsent( OperationGroup operationGroup, string formatName ) {
    Format format = The.Domain.Formats[ 0, formatName ];
    // Duplicates are checked per group and format, so one group can hold both a Menu and a Toolbar
    // buttons placement.
    Placement found = PlacementForMember( operationGroup, format );
    if( found == null ) {
      found = new Placement( operationGroup, format, string.Empty );
      Placements.Add( found );
    }
    return found;
  }
  internal Placement PlacementForMember( Member memberToFind, Format format ){
    // This is a linear scan that returns the first match. A null format matches a placement of the
    // member with any format.
    foreach( Placement cand in Placements) if( memberToFind == cand.Member && ( format == null || format == cand.Format ) ) return cand;
    return null;
  }

  // -------------------------------
  // -- A bit of validation logic --
  // -------------------------------
  public override string Validate() {
    // Only the first problem found is returned, with the name checked before the type; null means
    // both checks passed.
    if( System.String.IsNullOrEmpty( name ) ) return "You must supply a name for the layout";
    switch( layoutType ){
    case LayoutType.Empty: return "You must select a layout type";
    case LayoutType.MainForm: return "The 'main form' layout type is no longer supported";
    case LayoutType.BuiltIn: if( ParentObjectClass != Persistent.ItsObjectClass ) return "You cannot create layouts with the 'built in' type"; break;
    }
    return null;
  }

  
  /// <summary>
  /// These caches are static, so every Layout shares one instance of each for the life of the
  /// process.
  /// </summary>
  private static Layout statusStrip;
  private static Layout diverseLookup;
}
}
