using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Transactions;

/*
Do not edit regions marked "generated" as they will be replaced by generated code
*/

namespace Ixdevex {
  /// <summary>Execution Description.</summary>
  [System.Diagnostics.DebuggerDisplay( "Execution {NominativeText}" )]
  public class Execution : Persistent, IEquatable<Execution> {

    #region generated Create Execution instance

    private static ObjectClass objClass = null;

    ///<summary> SetObjectClass. </summary>
    public static void SetObjectClass( ObjectClass oc ) { objClass = oc; }

    /// <summary> Class. </summary>
    public override ObjectClass Class { get { return objClass; } }

    /// <summary> ItsObjectClass. </summary>
    public static ObjectClass ItsObjectClass { get { return objClass; } }

    /// <summary> Default constructor. </summary>
    public Execution() : this( true, true ) { }

    /// <summary> Optional member initialising constructor. </summary>
    public Execution( bool initScalars, bool initCollections ) : base( false, false ) { InitialiseMembers( initScalars, initCollections ); }

    /// <summary> Constructor for Promise object (parent not persisted yet). </summary>
    protected Execution( Reference thisObj, IReference parentObj ) : base( thisObj, parentObj ) { }

    /// <summary> Class Flags. </summary>
    public override FlagSet ClassFlags { get { return new FlagSet( 0 ); } }

    #endregion

    #region generated Create Execution instance from Database

    /// <summary>Create from Database.</summary>
    public static Execution CreateFromDatabase( Database db, IDataReader dr, Reference thisObj, Persistent parentObj ) {

      Execution e = new Execution( thisObj, parentObj );

      e.FillFromDatabase( db, dr );

      return e;
    }

    /// <summary>Fill from Database.</summary>
    public override void FillFromDatabase( Database db__, IDataReader dr__ ) {

      base.FillFromDatabase( db__, dr__ );

      operation = (IReference)db__.ReadIReference( dr__, "Execution_operation" );

      commencedAt = db__.ReadDateTime( dr__, "Execution_commencedAt" );

      completedAt = db__.ReadDateTime( dr__, "Execution_completedAt" );

      target = (IReference)db__.ReadIReference( dr__, "Execution_target" );

      collectionParent = (IReference)db__.ReadIReference( dr__, "Execution_collectionParent" );

      collectionSlot = db__.ReadInt32( dr__, "Execution_collectionSlot" );

      updateList = db__.ReadBytes( dr__, "Execution_updateList" );

    }

    /// <summary>Save to Database.</summary>
    public override bool SaveToDatabase( Database db__, Reference id__, object context__ ) {

      do {

        db__.SetParameter( "id", id__ );

        db__.SetParameter( "parent", ParentReference );

        db__.SetParameter( "oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber );

        db__.SetParameter( "newVersion", VersionNumber );

        db__.SetParameter( "Operation", operation );

        db__.SetParameter( "CommencedAt", commencedAt );

        db__.SetParameter( "CompletedAt", completedAt );

        db__.SetParameter( "Target", target );

        db__.SetParameter( "CollectionParent", collectionParent );

        db__.SetParameter( "CollectionSlot", collectionSlot );

        db__.SetParameter( "UpdateList", updateList );

        if(!db__.SaveObject( context__, objClass, out bool retry__ )) return false;

        if( !retry__ ) break;

      } while (true);

      return true;

    }

    #endregion

    #region generated From Message

    /// <summary> CreateFromMessage. </summary>
    public static Execution CreateFromMessage( Message message, Reference thisObj, IReference parentObj ) {

      Execution e = new Execution( thisObj, parentObj );

      e.FillFromMessage( message );

      return e;
    }

    /// <summary> SetMemberFromMessage. </summary>
    protected override void SetMemberFromMessage( int slot__, int length__, Message message__ ) {

      switch( slot__ ) {

        case  1 : { operation = (IReference)message__.ReadIReference(); break; }

        case  2 : { commencedAt = message__.ReadDateTime(); break; }

        case  3 : { completedAt = message__.ReadDateTime(); break; }

        case  4 : { target = (IReference)message__.ReadIReference(); break; }

        case  5 : { collectionParent = (IReference)message__.ReadIReference(); break; }

        case  6 : { collectionSlot = message__.ReadInt32(); break; }

        case  7 : { updateList = message__.ReadBytes(); break; }

        default : base.SetMemberFromMessage( slot__, length__, message__ ); break;

      }

    }

    /// <summary> SaveToMessage. </summary>
    protected override void SaveToMessage( Message message__, bool topLevel__ ) {

      base.SaveToMessage( message__, false );

      message__.Append( 1, operation );

      message__.Append( 2, commencedAt );

      message__.Append( 3, completedAt );

      message__.Append( 4, target );

      message__.Append( 5, collectionParent );

      message__.Append( 6, collectionSlot );

      message__.Append( 7, updateList );

      if( topLevel__ ) message__.Append( -1 );

    }

    #endregion

    #region generated Initialise Members

    /// <summary> InitialiseMembers. </summary>
    public override void InitialiseMembers( bool initScalars__, bool initCollections__ ) {

      base.InitialiseMembers( initScalars__, initCollections__ );

      if( initScalars__ ) {

        updateList = new byte[ 0 ];

      }

      if( initCollections__ ) {

      }
    }

    #endregion

    #region generated De-persist

    /// <summary> DePersist from Database. </summary>
    public override void DePersist( Object context__ ) {
      Persistent.DeAssociate( this, operation, 1 );
      Persistent.DeAssociate( this, target, 4 );
      Persistent.DeAssociate( this, collectionParent, 5 );
      base.DePersist( context__ );
    }

    #endregion

    #region generated CallTree

    /// <summary> CallTree. </summary>
    public override bool CallTree( CallTreeData callTreeData__, int slot__ ) {

      if( callTreeData__.RootFirst && !base.CallTree( callTreeData__, slot__ ) ) return false;

      callTreeData__.TreeCallAssociated( Operation, this, 1, callTreeData__ );

      callTreeData__.TreeCallAssociated( Target, this, 4, callTreeData__ );

      callTreeData__.TreeCallAssociated( CollectionParent, this, 5, callTreeData__ );

      if( !callTreeData__.RootFirst ) base.CallTree( callTreeData__, slot__ );

      return true;
    }

    #endregion

    #region generated Get and Set Member Values

    public override object GetMemberValue( int slot__ ) {

      switch( slot__ ) {

        case  1 : return Operation;

        case  2 : return CommencedAt;

        case  3 : return CompletedAt;

        case  4 : return Target;

        case  5 : return CollectionParent;

        case  6 : return CollectionSlot;

        case  7 : return UpdateList;

        default : return base.GetMemberValue( slot__ );

      }

    }

    public override void SetMemberValue( int slot__, object value__ ) {

      switch( slot__ ) {

        case  1 : { Operation = (Operation)value__; break; }

        case  2 : { CommencedAt = ValueOf<DateTime>( value__ ); break; }

        case  3 : { CompletedAt = ValueOf<DateTime>( value__ ); break; }

        case  4 : { Target = (Persistent)value__; break; }

        case  5 : { CollectionParent = (Persistent)value__; break; }

        case  6 : { CollectionSlot = ValueOf<int>( value__ ); break; }

        case  7 : { UpdateList = ValueOf<byte[]>( value__ ); break; }

        default : base.SetMemberValue( slot__, value__ ); break;

      }

    }

    #endregion

    #region generated Get and Set Member Fields

    public override object GetFieldValue( int slot__ ) {

      switch( slot__ ) {

        case  1 : return operation;

        case  2 : return commencedAt;

        case  3 : return completedAt;

        case  4 : return target;

        case  5 : return collectionParent;

        case  6 : return collectionSlot;

        case  7 : return updateList;

        default : return base.GetFieldValue( slot__ );

      }

    }

    public override void SetFieldValue( int slot__, object value__ ) {

      switch( slot__ ) {

        case  1 : { operation = (IReference)value__; break; }

        case  2 : { commencedAt = ValueOf<DateTime>( value__ ); break; }

        case  3 : { completedAt = ValueOf<DateTime>( value__ ); break; }

        case  4 : { target = (IReference)value__; break; }

        case  5 : { collectionParent = (IReference)value__; break; }

        case  6 : { collectionSlot = ValueOf<int>( value__ ); break; }

        case  7 : { updateList = ValueOf<byte[]>( value__ ); break; }

        default : base.SetFieldValue( slot__, value__ ); break;

      }

    }

    #endregion

    #region generated Collection

    public static IndexedList<Execution> Collection() { return new IndexedList<Execution>( ItsObjectClass, null, (FlagSet)1, 0, false, 0, -1 ); }

    public static IndexedList<Execution> Collection( Persistent parent, FlagSet flags, int slot, bool getData ) { return new IndexedList<Execution>( ItsObjectClass, parent, flags, slot, getData, 0, -1 ); }

    #endregion

    #region generated Member properties

    public Session ParentSession { get { return Parent as Session; } }

    /// <summary>Operation.</summary>
    public Operation Operation { 
      get {
        if( !( operation is Operation ) && operation != null ) {
          lock( locker ) { operation = operation.DeReference( null ); }
        }
        return (Operation)operation;
      }
      set => Associate( value, ref operation, 1 );
    }

    /// <summary>CommencedAt.</summary>
    public DateTime CommencedAt { get => commencedAt; set { SetModified(); commencedAt = value; OnModified(); } }

    /// <summary>CompletedAt.</summary>
    public DateTime CompletedAt { get => completedAt; set { SetModified(); completedAt = value; OnModified(); } }

    /// <summary>Target.</summary>
    public Persistent Target { 
      get {
        if( !( target is Persistent ) && target != null ) {
          lock( locker ) { target = target.DeReference( null ); }
        }
        return (Persistent)target;
      }
      set => Associate( value, ref target, 4 );
    }

    /// <summary>CollectionParent.</summary>
    public Persistent CollectionParent { 
      get {
        if( !( collectionParent is Persistent ) && collectionParent != null ) {
          lock( locker ) { collectionParent = collectionParent.DeReference( null ); }
        }
        return (Persistent)collectionParent;
      }
      set => Associate( value, ref collectionParent, 5 );
    }

    /// <summary>CollectionSlot.</summary>
    public int CollectionSlot { get => collectionSlot; set { SetModified(); collectionSlot = value; OnModified(); } }

    /// <summary>UpdateList.</summary>
    public byte[] UpdateList { get => updateList; set { SetModified(); updateList = value; OnModified(); } }

    #endregion

    #region generated Member fields

    private IReference operation;

    private System.DateTime commencedAt;

    private System.DateTime completedAt;

    private IReference target;

    private IReference collectionParent;

    private int collectionSlot;

    private byte[] updateList;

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

    // Properties needed to deal with late bind properties

    private IIxdevexList targetCollection;

    public IIxdevexList TargetCollection { get => targetCollection; }

    // Some dynamic properties needed to make commit system work

    private Session session;

    public Session Session { get => session; }
    public UserInterface UI { get => session != null ? session.UI : ParentSession.UI; }

    private CommitData commitData;

    internal CommitData CommitData { get => commitData; }

    private Dictionary<Database, StringBuilder> linkCommands;

    Execution callingExecution;

    /// <summary>
    /// Some commands internal to Ixdevex need to spawn a nested command, which must happen at the very end. They may need to know 
    /// whether they are the base command, and, if not who called them.
    /// </summary>
    internal Execution CallingExecution { get => callingExecution; set => callingExecution = value; }

    /// <summary>
    /// True if and only if this is the base execution, i.e. it has no calling execution.
    /// </summary>
    internal bool IsBaseExecution => callingExecution == null;

    internal StringBuilder LinkCommands( Database database ) {

      if( !linkCommands.TryGetValue( database, out StringBuilder linkCommand ) ) {
        linkCommand = new StringBuilder();
        linkCommands[ database ] = linkCommand;
      }

      return linkCommand;
    }

    #region User-written Instantiation and Commit methods

    /// <summary>
    /// This is the only method of instantiating an Execution of the operation on the target.
    /// </summary>
    internal static Execution Create( Session session, Operation operation, Persistent target, IIxdevexList targetCollection ) {

      bool isValid = true;

      if( !isValid ) return null;

      return new Execution( session, operation, target, targetCollection );
    }

    /// <summary>
    /// Create private constructor here.
    /// </summary>
    private Execution( Session session, Operation operation, Persistent target, IIxdevexList targetCollection ) : this() {
      this.session = session;
      this.operation = operation;
      this.commencedAt = DateTime.Now;
      this.targetCollection = targetCollection;

      commitData = new CommitData( session, this );
      linkCommands = new Dictionary<Database, StringBuilder>();

      // Targets are sometimes choices where the Persistent of interest is the Target

      this.target = ( target is Choice ) ? ( (Choice)target ).Target : target;
      if( targetCollection != null ) {
        collectionParent = targetCollection.Parent;
        collectionSlot = targetCollection.Slot;

        // Target Collections are sometimes choices where the collectionParent is the Target and this one is a Choice.

        if( targetCollection.Class == Choice.ItsObjectClass ) {

          this.targetCollection = (IIxdevexList)( CollectionParent.GetMemberValue( collectionSlot ) );

        }
      }

    }

    internal void SetUpdates() {
      UpdateList = new byte[] { 42 };
    }


    /// <summary>Equals.</summary>
    public bool Equals( Execution other ) {
      return ReferenceEquals( this, other );
    }



    internal void AddNew(Persistent obj) {
      commitData.AddNew(obj);
    }

    internal void AddModified(Persistent obj) {
      commitData.AddModified(obj);
    }

    internal void AddDeleted(Persistent obj) {
      commitData.AddDeleted(obj);
    }

    internal void AddLink( LinkAction obj ) {
      commitData.AddLink(obj);
    }
    
    internal void RemoveNew(Persistent obj) {
      commitData.RemoveNew(obj);
    }

    internal void RemoveModified( Persistent obj) {
      commitData.RemoveModified(obj);
    }

    internal void RemoveDeleted(Persistent obj) {
      commitData.RemoveDeleted(obj);
    }

    internal void RemoveLink( LinkAction obj ) {
      commitData.RemoveLink(obj);
    }
    
    /// <summary>
    /// Commit. Only usable on an object created in the current session - which means that superCommands are not allowed
    /// </summary>

    public ExecutionResult Commit() {
      if(ExecutionContext.IsViewer) throw new InvalidOperationException( "Not allowed in Viewer" );
      if(callingExecution == null) throw new InvalidOperationException( "Not allowed for base Execution" );
      ExecutionResult executionResult = ExecutionResult.CommitResult;
      Commit(ref executionResult);
      return executionResult;
    }


    /// <summary>
    /// Undo modifications to all instances of Persistent in this command.
    /// </summary>
    /// <param name="noRefresh">Set true to cancel the command without refreshing the objects in conflict</param>

    public void UndoModifications(bool noRefresh) {
      CommitData.UndoModifications( noRefresh );
    }

    /// <summary>
    /// COMMIT during ExecutionResult
    /// </summary>
    internal void Commit(ref ExecutionResult executionResult) {

      completedAt = DateTime.Now;
      SetUpdates();
      Exception retryHandledException = null;
      bool retryOnDatabaseException;

      do {

        retryOnDatabaseException = false;

        retryHandledException = commitData.DoCommit( executionResult.DatabaseExceptionHandler );

        if( retryHandledException == null ) {
          CommittedEventArgs committedEventArgs = new CommittedEventArgs( this, executionResult );
          session.OnCommitted( committedEventArgs );
          break;
        }

        IxdevexDatabaseException ixdevexDatabaseException = retryHandledException as IxdevexDatabaseException;

        if( ixdevexDatabaseException == null ) {
          if( retryHandledException is System.Reflection.TargetInvocationException ) retryHandledException = retryHandledException.InnerException;
          executionResult = new ExecutionResult( retryHandledException );
          continue;
        }

        if( ixdevexDatabaseException.IsCancelled ) { // Cancelled due to an action during Update Conflict
          switch( ixdevexDatabaseException.DatabaseResultType ) {
            case DatabaseResultType.Cancelled: {
              commitData.UndoModifications( false );
              break;
            }
            case DatabaseResultType.CancelledNoRefresh: {
              commitData.UndoModifications( true ); // noRefresh
              break;
            }
            case DatabaseResultType.CancelledReExecute: {
              commitData.UndoModifications( false );
              executionResult = ExecutionResult.ReExecuteResult;
              break;
            }
          }

          // For all these we need to refresh the object which was in conflict with the DB. The one in the Session might have changed.
          Persistent inConflict = ixdevexDatabaseException.ObjectInConflict;
          if( inConflict != null ) inConflict.Refresh();

          continue;
        }

        DatabaseExceptionArgs databaseExceptionArgs = new DatabaseExceptionArgs( ixdevexDatabaseException );

        DatabaseExceptionOutcome outcome = executionResult.DatabaseExceptionHandler( this, databaseExceptionArgs );

        switch( outcome ) {
          case DatabaseExceptionOutcome.Retry: { retryOnDatabaseException = true; break; }
          case DatabaseExceptionOutcome.Fail: { executionResult = new ExecutionResult( retryHandledException ); break; }
          case DatabaseExceptionOutcome.Rollback: { commitData.UndoModifications( false ); break; }
          case DatabaseExceptionOutcome.RollbackNoRefresh: { commitData.UndoModifications( true ); break; }
          case DatabaseExceptionOutcome.ReExecute: { commitData.UndoModifications( false ); executionResult = ExecutionResult.ReExecuteResult; break; }
          default:
            throw new InvalidOperationException( "Cannot set UseLocal or UseRemote outcome except on UpdateConflict" );
        }
      } while( retryOnDatabaseException );
    }

    #endregion
  }
}
