/*
  Do not edit regions marked "generated" as they will be replaced by generated code
*/

using System;
using System.Data;

namespace Ixdevex {
  /// <summary>CreatePackageParameterSet Description.</summary>
  [System.Diagnostics.DebuggerDisplay( "CreatePackageParameterSet {NominativeText}" )]
  public class CreatePackageParameterSet : Persistent {
    Environment environment;

    private string framework;

    internal string Framework { get => framework; set => framework = value; }

    internal CreatePackageParameterSet( Environment environment, string framework ) : this() {
      this.environment = environment;
      this.framework = framework;

      targetLanguage = The.Domain.TargetLanguages[ "C Sharp" ];
    }

    internal bool Validate( out string error, out string propertyName ) {
      packageName = Utl.PascalCase( packageDisplayName );
      if( packageDisplayName == string.Empty || !Utl.IsValidIdentifier( packageName, true ) ) {
        error = "You must enter a package display name which produces a package name which is a valid identifier";
        propertyName = "PackageDisplayName";
        return false;
      }

      // Prevents two packages from having the same name in the same directory
      foreach( Package availablePackage in environment.AvailablePackages )
        if( availablePackage.Name == packageName ) {
          error = "There is already an available package called '" + packageName + "' in this environment.  Choose another.";
          propertyName = "PackageDisplayName";
          return false;
        }

      if( holdingDatabase == null ) {
        error = "You must select a holding database.";
        propertyName = "HoldingDatabase";
        return false;
      }

      if( TargetLanguage.Name == "Visual Basic" ) {
        error = "The Visual Basic language is not yet supported.";
        propertyName = "TargetLanguage";
        return false;
      }

      if( defaultLayoutStyle == null ) {
        error = "You must select a default layout style.";
        propertyName = "DefaultLayoutStyle";
        return false;
      }

      if( importDefinitionFile && ( definitionFile == string.Empty || !System.IO.File.Exists( definitionFile ) ) ) {
        error = "The definition file specified does not exist";
        propertyName = "DefinitionFile";
        return false;
      }

      if( solutionFolder == string.Empty || !Utl.IsValidFolderPath( solutionFolder ) ) {
        error = "You must specify a valid folder path for the solution";
        propertyName = "SolutionFolder";
        return false;
      }

      if( !createDesktopUi && !createWebUi ) {
        error = "You must create at least one user interface module.";
        propertyName = "CreateDesktopUi";
        return false;
      }

      error = string.Empty;
      propertyName = string.Empty;

      return true;
    }

    #region generated Create CreatePackageParameterSet instance

    private static ObjectClass objClass = null;

    ///<summary> SetObjectClass. </summary>
    public static void SetObjectClass( ObjectClass oc ) { objClass = oc; }

    /// <summary> Class. </summary>
    public override ObjectClass Class { get { return objClass; } }

    /// <summary> ItsObjectClass. </summary>
    public static ObjectClass ItsObjectClass { get { return objClass; } }

    /// <summary> Default constructor. </summary>
    public CreatePackageParameterSet() : this( true, true ) { }

    /// <summary> Optional member initialising constructor. </summary>
    public CreatePackageParameterSet( bool initScalars, bool initCollections ) : base( false, false ) { InitialiseMembers( initScalars, initCollections ); }

    /// <summary> Constructor for Promise object (parent not persisted yet). </summary>
    internal CreatePackageParameterSet( Reference thisObj, IReference parentObj ) : base( thisObj, parentObj ) { }

    /// <summary> Class Flags. </summary>
    public override FlagSet ClassFlags { get { return new FlagSet( 128 ); } }

    #endregion

    #region generated Create CreatePackageParameterSet instance from Database

    #endregion

    #region generated From Message

    /// <summary> CreateFromMessage. </summary>
    public static CreatePackageParameterSet CreateFromMessage( Message message, Reference thisObj, IReference parentObj ) {

      CreatePackageParameterSet createPackageParameterSet = new CreatePackageParameterSet( thisObj, parentObj );

      createPackageParameterSet.FillFromMessage( message );

      return createPackageParameterSet;
    }

    /// <summary> SetMemberFromMessage. </summary>
    protected override void SetMemberFromMessage( int slot__, int length__, Message message__ ) {

      switch( slot__ ) {

        case  1 : { packageDisplayName = message__.ReadString(); break; }

        case  2 : { packageName = message__.ReadString(); break; }

        case  3 : { targetLanguage = (IReference)message__.ReadIReference(); break; }

        case  4 : { holdingDatabase = (IReference)message__.ReadIReference(); break; }

        case  5 : { defaultLayoutStyle = (IReference)message__.ReadIReference(); break; }

        case  6 : { createDesktopUi = message__.ReadBoolean(); break; }

        case  7 : { createWebUi = message__.ReadBoolean(); break; }

        case  8 : { importDefinitionFile = message__.ReadBoolean(); break; }

        case  9 : { definitionFile = message__.ReadString(); break; }

        case 10 : { solutionFolder = message__.ReadString(); break; }

        default : base.SetMemberFromMessage( slot__, length__, message__ ); break;

      }

    }

    /// <summary> SaveToMessage. </summary>
    protected override void SaveToMessage( Message message__, bool topLevel__ ) {

      base.SaveToMessage( message__, false );

      message__.Append( 1, packageDisplayName );

      message__.Append( 2, packageName );

      message__.Append( 3, targetLanguage );

      message__.Append( 4, holdingDatabase );

      message__.Append( 5, defaultLayoutStyle );

      message__.Append( 6, createDesktopUi );

      message__.Append( 7, createWebUi );

      message__.Append( 8, importDefinitionFile );

      message__.Append( 9, definitionFile );

      message__.Append( 10, solutionFolder );

      if( topLevel__ ) message__.Append( -1 );

    }

    #endregion

    #region generated Initialise Members

    /// <summary> InitialiseMembers. </summary>
    public override void InitialiseMembers( bool initScalars__, bool initCollections__ ) {

      base.InitialiseMembers( initScalars__, initCollections__ );

      if( initScalars__ ) {

        packageDisplayName = string.Empty;

        packageName = string.Empty;

        definitionFile = string.Empty;

        solutionFolder = string.Empty;

      }

      if( initCollections__ ) {

      }
    }

    #endregion

    #region generated De-persist
    #endregion

    #region generated CallTree

    /// <summary> CallTree. </summary>
    public override bool CallTree( CallTreeData callTreeData__, int slot__ ) {

      if( callTreeData__.RootFirst && !base.CallTree( callTreeData__, slot__ ) ) return false;

      if( !callTreeData__.RootFirst ) base.CallTree( callTreeData__, slot__ );

      return true;
    }

    #endregion

    #region generated Get and Set Member Values

    public override object GetMemberValue( int slot__ ) {

      switch( slot__ ) {

        case  1 : return PackageDisplayName;

        case  2 : return PackageName;

        case  3 : return TargetLanguage;

        case  4 : return HoldingDatabase;

        case  5 : return DefaultLayoutStyle;

        case  6 : return CreateDesktopUi;

        case  7 : return CreateWebUi;

        case  8 : return ImportDefinitionFile;

        case  9 : return DefinitionFile;

        case 10 : return SolutionFolder;

        default : return base.GetMemberValue( slot__ );

      }

    }

    public override void SetMemberValue( int slot__, object value__ ) {

      switch( slot__ ) {

        case  1 : { PackageDisplayName = ValueOf<string>( value__ ); break; }

        case  2 : { PackageName = ValueOf<string>( value__ ); break; }

        case  3 : { TargetLanguage = (TargetLanguage)value__; break; }

        case  4 : { HoldingDatabase = (Database)value__; break; }

        case  5 : { DefaultLayoutStyle = (LayoutStyle)value__; break; }

        case  6 : { CreateDesktopUi = ValueOf<bool>( value__ ); break; }

        case  7 : { CreateWebUi = ValueOf<bool>( value__ ); break; }

        case  8 : { ImportDefinitionFile = ValueOf<bool>( value__ ); break; }

        case  9 : { DefinitionFile = ValueOf<string>( value__ ); break; }

        case 10 : { SolutionFolder = ValueOf<string>( value__ ); break; }

        default : base.SetMemberValue( slot__, value__ ); break;

      }

    }

    #endregion

    #region generated Get and Set Member Fields

    public override object GetFieldValue( int slot__ ) {

      switch( slot__ ) {

        case  1 : return packageDisplayName;

        case  2 : return packageName;

        case  3 : return targetLanguage;

        case  4 : return holdingDatabase;

        case  5 : return defaultLayoutStyle;

        case  6 : return createDesktopUi;

        case  7 : return createWebUi;

        case  8 : return importDefinitionFile;

        case  9 : return definitionFile;

        case 10 : return solutionFolder;

        default : return base.GetFieldValue( slot__ );

      }

    }

    public override void SetFieldValue( int slot__, object value__ ) {

      switch( slot__ ) {

        case  1 : { packageDisplayName = ValueOf<string>( value__ ); break; }

        case  2 : { packageName = ValueOf<string>( value__ ); break; }

        case  3 : { targetLanguage = (IReference)value__; break; }

        case  4 : { holdingDatabase = (IReference)value__; break; }

        case  5 : { defaultLayoutStyle = (IReference)value__; break; }

        case  6 : { createDesktopUi = ValueOf<bool>( value__ ); break; }

        case  7 : { createWebUi = ValueOf<bool>( value__ ); break; }

        case  8 : { importDefinitionFile = ValueOf<bool>( value__ ); break; }

        case  9 : { definitionFile = ValueOf<string>( value__ ); break; }

        case 10 : { solutionFolder = ValueOf<string>( value__ ); break; }

        default : base.SetFieldValue( slot__, value__ ); break;

      }

    }

    #endregion

    #region generated Collection

    public static IndexedList<CreatePackageParameterSet> Collection() { return new IndexedList<CreatePackageParameterSet>( ItsObjectClass, null, (FlagSet)1, 0, false, 0, -1 ); }

    public static IndexedList<CreatePackageParameterSet> Collection( Persistent parent, FlagSet flags, int slot, bool getData ) { return new IndexedList<CreatePackageParameterSet>( ItsObjectClass, parent, flags, slot, getData, 0, -1 ); }

    #endregion

    #region generated Member properties

    /// <summary>PackageDisplayName.</summary>
    public string PackageDisplayName { get => packageDisplayName; set { packageDisplayName = value; OnModified(); } }

    /// <summary>PackageName.</summary>
    public string PackageName { get => packageName; set { packageName = value; OnModified(); } }

    /// <summary>TargetLanguage.</summary>
    public TargetLanguage TargetLanguage {
      get {
        if( !( targetLanguage is TargetLanguage ) && targetLanguage != null ) {
          lock( locker ) { targetLanguage = targetLanguage.DeReference( null ); }
        }
        return (TargetLanguage)targetLanguage;
      }
      set { targetLanguage = value; OnModified(); }
    }

    /// <summary>HoldingDatabase.</summary>
    public Database HoldingDatabase {
      get {
        if( !( holdingDatabase is Database ) && holdingDatabase != null ) {
          lock( locker ) { holdingDatabase = holdingDatabase.DeReference( null ); }
        }
        return (Database)holdingDatabase;
      }
      set { holdingDatabase = value; OnModified(); }
    }

    /// <summary>DefaultLayoutStyle.</summary>
    public LayoutStyle DefaultLayoutStyle {
      get {
        if( !( defaultLayoutStyle is LayoutStyle ) && defaultLayoutStyle != null ) {
          lock( locker ) { defaultLayoutStyle = defaultLayoutStyle.DeReference( null ); }
        }
        return (LayoutStyle)defaultLayoutStyle;
      }
      set { defaultLayoutStyle = value; OnModified(); }
    }

    /// <summary>CreateDesktopUi.</summary>
    public bool CreateDesktopUi { get => createDesktopUi; set { createDesktopUi = value; OnModified(); } }

    /// <summary>CreateWebUi.</summary>
    public bool CreateWebUi { get => createWebUi; set { createWebUi = value; OnModified(); } }

    /// <summary>ImportDefinitionFile.</summary>
    public bool ImportDefinitionFile { get => importDefinitionFile; set { importDefinitionFile = value; OnModified(); } }

    /// <summary>DefinitionFile.</summary>
    public string DefinitionFile { get => definitionFile; set { definitionFile = value; OnModified(); } }

    /// <summary>SolutionFolder.</summary>
    public string SolutionFolder { get => solutionFolder; set { solutionFolder = value; OnModified(); } }

    #endregion

    #region generated Member fields

    private string packageDisplayName;

    private string packageName;

    private IReference targetLanguage;

    private IReference holdingDatabase;

    private IReference defaultLayoutStyle;

    private bool createDesktopUi;

    private bool createWebUi;

    private bool importDefinitionFile;

    private string definitionFile;

    private string solutionFolder;

    #endregion

    #region Keys

    /// <summary> Get key values. </summary>
    public override object GetKey( int keyNum__ ) {

      return base.GetKey( keyNum__ );

    }

    #endregion

    #region Descriptive text properties

    /// <summary> NominativeText. </summary>
    public override string NominativeText {
      get {
        return Utl.Join( AnnotationSeparator, new String[] { base.NominativeText });
      }
    }

    /// <summary> DiscriminativeText. </summary>
    public override string DiscriminativeText {
      get {
        return Utl.Join( AnnotationSeparator, new String[] { base.DiscriminativeText });
      }
    }

    #endregion

  }
}
