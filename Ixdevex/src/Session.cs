using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Data;
using System.Diagnostics;
using System.Threading;
using MySql.Data.MySqlClient;
using Ixdevex.Util;

namespace Ixdevex {

	///<summary>Instances of Session represent user sessions with which the user 
	///interacts. Instances of Session are invariably subclass instances.
	///Session is not intended to be instantiated in problem domains</summary>
	[DebuggerDisplay("Session {NominativeText}")]
	public class Session : Persistent {

		private static ResourceSlotSet<Session> runningSessions = new ResourceSlotSet<Session>(10);
		private static object sessionLock = new object();

		private UserInterface ui;
		private Environment currentEnvironment;
		private DateTime startedAt;
		private DateTime endedAt;
		private bool performingUndo;
		private SessionSpecific<IndexedList<Execution>> executions;
		private IReference package;

		private static readonly FlagSet ExecutionsFlagSet = new FlagSet(3072);
		private static ObjectClass objClass = null;
		private volatile bool running = false;
		private Package runningPackage = null;
		private Connection connection = null;
		private int sessionNumber = 0;
		private bool exitRequested;
		private DateTime lastActivity;
		private object opSync = new object();

		///<summary>Indicates that the session has ended and is currently
		///being discarded.</summary>
		private volatile bool sessionIsEnding = false;
		public event EventHandler SessionEnding;
		internal void OnSessionEnding() { if (!sessionIsEnding) { sessionIsEnding = true;
		if (SessionEnding != null) { SessionEnding(this, new EventArgs()); } } }

		public bool SessionIsEnding { get { return sessionIsEnding; } 
			internal set { sessionIsEnding = value; } }

		public event ResolveReferenceEventHandler ResolveReference;
		internal Persistent OnResolveReference(IReference reference) { ResolveReferenceEventArgs e =
		new ResolveReferenceEventArgs(reference); if (ResolveReference != null) 
		ResolveReference(this, e); if (e.Target != null) return e.Target; else if (e.Replacement != null)
		 return e.Replacement.DeReference(null); else return null; }
		
		public event CommittedEventHandler Committed;
		internal void OnCommitted(CommittedEventArgs args) { if (Committed != null) Committed(this, args);
		 }

		public bool ExitRequested { get { return exitRequested; } internal set { exitRequested = value; } }

		///<summary>The user interface associated with the Session instance</summary>
		public UserInterface UI { get { return ui; } }

		///<summary>The current user Environment</summary>
		public Environment CurrentEnvironment { get { return currentEnvironment; }
			internal set { currentEnvironment = value; } }

		///<summary>Indicates that a user has been authenticated (i.e. verified as the
		///person responsible for the Session</summary>
		private bool authenticated = false;
		public bool Authenticated { get { return authenticated; } internal set { authenticated = value; } 
		}
		///<summary>Indicates that a user has been authorised to run an operation in 
		///the current Environment (i.e. is allowed to run for the current environment
		/// and operation)</summary>
		private bool authorised = false;
		public bool Authorised { get { return authorised; } internal set { authorised = value; } }

		///<summary>The Session thread context for the current thread</summary>
		[ThreadStatic()]
		private static SessionThreadContext sessionThreadContext;
		internal static SessionThreadContext SessionThreadContext { get { return 
		 sessionThreadContext; } set { sessionThreadContext = value; } }

		///<summary>The session which started up the session</summary>
		private SessionThreadContext startContext = null;
		internal SessionThreadContext StartContext { get { return startContext; } }

		///<summary>The session active in the current thread</summary>
		public static Session ActiveSession { get { return sessionThreadContext == null ? null :
		 sessionThreadContext.ActiveSession; } }
		internal static DbaSession ActiveDbaSession { get { return ActiveSession as DbaSession; } }
		internal bool IsDbaSession { get { return this is DbaSession; } }

		internal int SessionNumber { get { return sessionNumber; } }
		internal static int SessionCapacity { get { return runningSessions.Capacity; } }
		internal string ShortName { get { return "S" +
		 ObjectNumber.ToString("000") + "_" + (runningPackage == null ? "Pers_" : runningPackage.Name.Substring(
		0, Math.Min(4, runningPackage.Name.Length)) + "_"); } }
		///<summary>The package currently being run by the session</summary>
		public Package RunningPackage { get { return runningPackage;
		 } protected internal set { runningPackage = value; Package = value; } }

		///<summary>The last time the session did something</summary>
		public DateTime LastActivity { get { return lastActivity; } 
			internal set { lastActivity = value; } }

		///<summary>The current running sessions</summary>
		internal static List<Session> RunningSessions { get { return
		 runningSessions.Resources; } }

		internal bool Running { get { return running; } }
		internal Connection Connection { get { return connection; } }

		///<summary>An object used during end of session processing for syncronise closing down</summary>
		private Ixdevex.Util.Sync endSessionSync = null;
		internal Ixdevex.Util.Sync EndSessionSync { get { return endSessionSync; } set { 
		 endSessionSync = value; } }
		internal static bool ActiveSessionUndoing { get { var session = Session.ActiveSession; return
		 session != null && session.performingUndo; } set { Session.ActiveSession.performingUndo = value; }
		 }
		
		internal bool Undoing { get { return performingUndo; } set { performingUndo = value; } }
		
		internal void InitialiseSession(Connection connection, UserInterface ui) {
		startContext = new SessionThreadContext(this); sessionThreadContext = 
		startContext; this.connection = connection;
		this.ui = ui; startedAt = DateTime.Now; running = true; 
		sessionNumber = runningSessions.Add(this); ui.SetSession(this);
		 lastActivity = DateTime.Now; }

		///<summary>Mark the session has ended and shutdown the user interface</summary>
		internal void EndSession() { EndedAt = DateTime.Now; running = false; 
		 OnSessionEnding(); }

		///<summary>Find the running session with a given reference</summary>
		internal static Session FindRunningSession(Reference sessionReference) { if
		 (sessionReference == Reference.Empty) { return null;
		} foreach(Session session in RunningSessions) { if (session.ToReference() == sessionReference)
		 return session; } return null; }

		internal void DiscardSession() { lock(sessionLock) { if (running) EndSession();
		 if (sessionNumber > 0) { runningSessions.Remove(sessionNumber); sessionNumber = 0; Logger.LogInfo(
		"Session Ended: " + ObjectNumber); } } }

		///<summary>Check that the user is authorised to run in the current environment 
		///('secure') packages that are run from an application's user interface</summary>
		internal bool Authorise() { if (!RunningPackage.SecurePackage) return true; // allow all access to unsecure packages
		// is there a Grant in the user's Principal.PackageGrants which authorises the access
		ParentPrincipal.PackageGrants.Refresh(); foreach(PackageGrant grant in ParentPrincipal.PackageGrants)
		 if (grant.Environment == CurrentEnvironment && grant.Package == RunningPackage) return true;
		 return false; }

		public Persistent FindSingleton(ObjectClass singletonClass) { if (singletonClass == null)
		 throw new ArgumentNullException("singletonClass"); if (singletonClass.ClassFlagSet.AnyClear(
		new FlagSet(8388608))) throw new ArgumentException("Supplied " + 
		 " class is not a singleton"); Package package = singletonClass.ParentPackage; if ((package != 
		runningPackage) && !runningPackage.UsedPackages.Contains(package)) throw new ArgumentException(
		"Singleton class not available from running package"); EntryPoint entryPoint = currentEnvironment.GetEntryPoint(
		singletonClass, true); return entryPoint.GetEntryObject(); }
		public void ReplaceSingleton(Persistent singleton) { if (singleton == null)
		 throw new ArgumentNullException("singleton"); EntryPoint entryPoint = currentEnvironment.GetEntryPoint(
		singleton.Class, true); entryPoint.EntryObject = singleton; }

		///<summary>Start up a C# thread to invoke an operation or other C# method 
		///to perform some longer running work</summary>
		public void CallConcurrent(Work work) { var parentContext = sessionThreadContext;
		ThreadPool.QueueUserWorkItem((o) => { sessionThreadContext = parentContext; try { work(); } catch (
		ThreadAbortException) { } catch (System.Exception e) { Logger.LogError("Exception in worker thread:\n\n{0}",
		 Utl.ExceptionText(e, true)); }}); }
		///<summary>A version of CallConcurrent taking an operation taking a parameter;
		///see CallConcurrent()</summary>
		public void CallConcurrent<T>(Work<T> work, T parameter) { var parentContext = sessionThreadContext;
		ThreadPool.QueueUserWorkItem((o) => { sessionThreadContext = parentContext; try { work(parameter); } catch
		 (ThreadAbortException) { } catch (System.Exception e) { Logger.LogError("Exception in worker thread:\n\n{0}",
		 Utl.ExceptionText(e, true)); }}); }
		///<summary>A version of CallConcurrent taking an operation taking two parameter; 
		///see CallConcurrent()</summary>
		public void CallConcurrent<T, U>(Work<T, U> work, T parameter1, U parameter2) { var parentContext = 
		sessionThreadContext; ThreadPool.QueueUserWorkItem((o) => { sessionThreadContext = parentContext; try { work(parameter1, parameter2);
		 } catch (ThreadAbortException) { } catch (System.Exception e) { Logger.LogError("Exception in worker thread:\n\n{0}",
		 Utl.ExceptionText(e, true)); }}); }

		///<summary>Start up a periodic C# thread to invoke an operation or other C# method 
		///at periods of 'subsequentDelay' milliseconds</summary><param name="initialDelay">The 
		///initial delay (in milliseconds) before the first work call</param>
		public Timer CallPeriodic(Work work, int initialDelay, int subsequentDelay) { System.Threading.Timer
		 timer; var parentContext = sessionThreadContext;
		timer = new System.Threading.Timer((o) => { sessionThreadContext = parentContext; try { 
		work(); } catch (ThreadAbortException) { } catch (System.Exception e) { Logger.LogError("Exception in worker thread:\n\n{0}", 
		Utl.ExceptionText(e, true)); }}, null, initialDelay, subsequentDelay); return timer; }
		///<summary>A version of CallPeriodic taking an operation taking a parameter;
		///see CallPeriodic()</summary>
		public Timer CallPeriodic<T>(Work<T> work, T parameter, int initialDelay, int subsequentDelay) {
		 System.Threading.Timer timer; var parentContext = sessionThreadContext;
		timer = new System.Threading.Timer((o) => { sessionThreadContext = parentContext; try { 
		work(parameter); } catch (ThreadAbortException) { } catch (System.Exception e) { Logger.LogError(
		"Exception in worker thread:\n\n{0}", Utl.ExceptionText(e, true)); }}, null, initialDelay, subsequentDelay); return timer; }
		///<summary>A version of CallPeriodic taking an operation taking two parameters;
		///see CallPeriodic()</summary>
		public Timer CallPeriodic<T, U>(Work<T, U> work, T parameter1, U parameter2, int initialDelay,
		 int subsequentDelay) { System.Threading.Timer timer; var parentContext = sessionThreadContext;
		timer = new System.Threading.Timer((o) => { sessionThreadContext = parentContext; try { 
		work(parameter1, parameter2); } catch (ThreadAbortException) { } catch (System.Exception e) { Logger.LogError(
		"Exception in worker thread:\n\n{0}", Utl.ExceptionText(e, true)); }}, null, initialDelay, subsequentDelay); return timer; }
		
		///<summary>Start execution of a user operation.  A number of parameters are used to
		///keep track of the important aspects of the execution</summary>
		internal Execution StartExecution() { ExecutionResult result; return StartExecution(null, null, null,
		 out result); }
		///<summary>Start execution of a user operation.  A number of parameters are used to
		///keep track of the important aspects of the execution</summary>
		internal virtual Execution StartExecution(Operation operation, Persistent target, IIxdevexList
		 targetCollection, out ExecutionResult result) { if (!running || sessionIsEnding)
		throw new InvalidOperationException( "Cannot start operation execution as session is not running");
		 Execution execution = sessionThreadContext.StartExecution(operation, target, targetCollection);
		 result = ExecutionResult.CommitResult; return execution; }

		internal ExecutionResult EndExecution(Execution execution) { ExecutionResult result = ExecutionResult.CommitResult;
		 EndExecution(execution, ref result); return result; }

		internal virtual Execution EndExecution(Execution execution, ref ExecutionResult executionResult) {
		 return sessionThreadContext.EndExecution(execution, executionResult); }

		public static Execution ActiveExecution { get { return sessionThreadContext.ActiveExecution; } 
			}

		public int[] TransactionListCounts() { return ActiveExecution.CommitData.TransactionListCounts();
		 }
		public int TransactionListCountTotal() { return ActiveExecution.CommitData.TransactionListCountTotal();
		 }
		public event EventHandler TransactionListsUpdated;
		internal void OnTransactionListsUpdated() { EventHandler handler; if ((handler = TransactionListsUpdated)
		 != null) handler(this, new EventArgs()); }
		
		public virtual ExecutionResult Commit() { return ExecutionResult.CommitResult; }
		
		public void UndoModifications(bool noRefresh) { ActiveExecution.UndoModifications(noRefresh);
		 }

		public virtual bool PingServer() { return false; }

		///<summary>Set the object class of the session instance (set by an application running system)</summary>
		public static void SetObjectClass(ObjectClass oc) { objClass = oc; }

		///<summary>The class of the session</summary>
		public override ObjectClass Class { get { return objClass; } }

		///<summary>The class of the session (static)</summary>
		public static ObjectClass ItsObjectClass { get { return objClass; } }

		public Session() : this(true, true) {}
		public Session(bool initScalars, bool initCollections) : base(false, false) { 
		InitialiseMembers(initScalars, initCollections); }
		protected Session(Reference thisObj, IReference parentObj) : base(thisObj,
		 parentObj) { }

		#region System_Code

		#region Attribute_and_Method_Accessing
		///<summary>Slot numbers of the session's attributes</summary>
		internal const int __StartedAtSlot = 1;
		internal const int __EndedAtSlot = 2;
		internal const int __ExecutionsSlot = 3;
		internal const int __PackageSlot = 4;

		///<summary>Bitset of persistent class's flags</summary>
		public override FlagSet ClassFlags { get { return new FlagSet(1310720); } }
		#endregion

		#region Creation
		///<summary>Create an instance of Session or one of its subclasses from a resultset 
		///of a SELECT query on the database.  This method is invoked from Database.
		///ConsumeQueryResult() by means of a delegate specific to the subclass of Session</summary>
		///<param name="db">The database accessor object used to execute and process the 
		///result of SQL SELECT queries to retrieve instances from the database</param>
		///<param name="dr">The current ADO.NET datareader (wrapped in a Database object) 
		///from which is obtained the instances' attribute values for the instance</param>
		///<param name="thisObj">The optional OID of the object (defaults to null)</param>
		///<param name="parentObj">The optional OID of the parent of the object (defaults 
		///to null)</param>
		public static Session CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj) { 
		 Session instance = new Session(thisObj, parentObj); instance.FillFromDatabase(db, dr); 
		 return instance; }

		public override void FillFromDatabase(Database db__, IDataReader dr__) {
		base.FillFromDatabase(db__, dr__); startedAt = db__.ReadDateTime(dr__,
		 "Session_startedAt"); endedAt = db__.ReadDateTime(dr__, "Session_endedAt"); package = (IReference)
		db__.ReadIReference(dr__, "Session_package"); }
 
		public override bool SaveToDatabase(Database db__, Reference id__, object context__) {
		 bool retry;  do { db__.SetParameter("id", id__); db__.SetParameter("parent",
		 ParentReference); db__.SetParameter("oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);
		 db__.SetParameter("newVersion", VersionNumber); db__.SetParameter("StartedAt",
		 startedAt); db__.SetParameter("EndedAt", endedAt); db__.SetParameter("Package", package); 
		 if (!db__.SaveObject(context__, objClass, out retry)) return false; } while (retry);
		 return true; }

		public static Session CreateFromMessage(Message message, Reference thisObj, IReference parentObj) {
		 Session instance = new Session(thisObj, parentObj); instance.FillFromMessage(
		message); return instance; }

		protected override void SetMemberFromMessage(int slot__, int length__, Message message__) { switch(
		 slot__) { case __StartedAtSlot: startedAt = message__.ReadDateTime(); break; case 
		 __EndedAtSlot: endedAt = message__.ReadDateTime(); break; case __PackageSlot: package = (IReference)
		message__.ReadIReference(); break; default: base.SetMemberFromMessage(slot__, length__, 
		 message__); break; } }

		protected override void SaveToMessage(Message message__, bool topLevel__) { base.SaveToMessage(
		message__, false); message__.Append(__StartedAtSlot, startedAt); message__.Append(__EndedAtSlot,
		 endedAt); message__.Append(__PackageSlot, package); if (topLevel__) message__.Append(-1);
		 }

		///<summary>Initialise class variables (e.g. scalars to null, collections to empty)</summary>
		///<param name="InitScalars">True to initialise all non-object valued attributes 
		///(so that a ValueOf does not return null)</param>
		///<param name="InitCollections">True to initialise all collections to empty (so that Count should not
		/// return 0)</param>
		public override void InitialiseMembers(bool initScalars__, bool initCollections__) { base.
		InitialiseMembers(initScalars__, initCollections__); if (initScalars__) { } if (initCollections__)
		 { } }
		
		#endregion

		#region Persistence

		public override void DePersist(object context__) { Persistent.DeAssociate(this, package,
		 __PackageSlot); base.DePersist(context__); }

		public override bool CallTree(CallTreeData callTreeData__, int slot__) { if (callTreeData__.RootFirst
		 && !base.CallTree(callTreeData__, slot__)) return false;
		Executions.CallTree(callTreeData__, __ExecutionsSlot); callTreeData__.TreeCallAssociated(this.
		Package, this, __PackageSlot, callTreeData__); if (!callTreeData__.RootFirst) base.CallTree(callTreeData__,
		 slot__); return true; }

		#endregion

		#region Attribute_Access

		public override object GetMemberValue(int slot__) { switch(slot__) { case __StartedAtSlot: return
		 StartedAt; case __EndedAtSlot: return EndedAt; case __ExecutionsSlot: return Executions;
		 case __PackageSlot: return Package; default: return base.GetMemberValue(slot__); } }
 
		public override void SetMemberValue(int slot__, object value__) { switch(slot__) { case 
		 __StartedAtSlot: StartedAt = ValueOf<DateTime>(value__); break; case __EndedAtSlot: 
		 EndedAt = ValueOf<DateTime>(value__); break; case __PackageSlot: Package = (Package)
		value__; break; default: base.SetMemberValue(slot__, value__); break; } }
		
		public override object GetFieldValue(int slot__) { switch(slot__) { case __StartedAtSlot: return
		 startedAt; case __EndedAtSlot: return endedAt; case __PackageSlot: return package; default:
		 return base.GetFieldValue(slot__); } }

		public override void SetFieldValue(int slot__, object value__) { switch(slot__) { case 
		 __StartedAtSlot: startedAt = ValueOf<DateTime>(value__); break; case __EndedAtSlot: 
		 endedAt = ValueOf<DateTime>(value__); break; case __PackageSlot: package = (IReference
		)value__; break; default: base.SetFieldValue(slot__, value__); break; } }
		 
		#region Attribute_Collection_Access

		///<summary>Build a collection of Session that will be found by a future database 
		///query; see Ixdevex.Database.GetCollection()</summary>
		public static IndexedList<Session> Collection() { return new IndexedList<Session>(ItsObjectClass,
		 null, new FlagSet(1), 0, false, 0, -1); }
		
		///<summary>Build a collection that will either have only persistent Session valued attributes
		///or will return all transient members that are Session with data for the transient Sessions. 
		///The value returned by the Transients property of the collection provides summary information 
		///about the transient objects in the collection.  Note that the requests to get persistent and 
		///transient objects specify a single slot to which to address the collection.  The slot belongs 
		///to the target of the collection</summary>
		public static IndexedList<Session> Collection(Persistent parent, FlagSet flags, int slot, bool getData) {
		 return new IndexedList<Session>(ItsObjectClass, parent, flags, slot, getData, 0, -1); }
		#endregion
		
		#endregion
		#endregion

		#region Display

		#region Application_Display

		public override string NominativeText { get { return Utl.Join(AnnotationSeparator,
		 new string[] { base.NominativeText }); } }

		public override string DiscriminativeText { get { return Utl.Join(AnnotationSeparator,
		 new string[] { base.DiscriminativeText }); } }

		#region User_Interface

		#endregion
		#endregion
		#endregion

		#region User_Code

		#region Attribute_and_Method_Accessing

		public Principal ParentPrincipal { get { return Parent as Principal; } }

		///<summary>When the session was started</summary>
		public DateTime StartedAt { get { return startedAt; } set { SetModified(); startedAt
		 = value; OnModified(); } }
		///<summary>When the session closed</summary>
		public DateTime EndedAt { get { return endedAt; } set { SetModified(); endedAt
		 = value; OnModified(); } }
		///<summary>User operations executed during the session</summary>
		public IndexedList<Execution> Executions { get {
		 var executions_ = executions.Value; if (executions_ == null) { lock(locker) { if
		((executions_ = executions.Value) == null) { executions_ = Execution.Collection(this,
		ExecutionsFlagSet, Session.__ExecutionsSlot, false); executions.Value =
		 executions_; } } } return executions_; } }
		
		///<summary>The package run in the session</summary>
		public Package Package { get { if (package is Package == false && package != null)
		 lock(locker) package = package.DeReference(null); return (Package) package; }
		 set { Associate(value, ref package, __PackageSlot); } }


		#endregion

		#region Field accessing
		public override object GetKey(int keyNum__) { return base.GetKey(keyNum__); }
		#endregion
		#endregion
	} // end of Session
}
