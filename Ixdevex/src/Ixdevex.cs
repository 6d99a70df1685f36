using System;
using System.Data;
using System.Threading;

namespace Ixdevex
{
	/// <summary>
	/// Delegate used to decide the outcome of a database exception.
	/// </summary>
	/// <param name="execution"></param>
	/// <param name="args"></param>
	/// <returns></returns>
	public delegate DatabaseExceptionOutcome DatabaseExceptionHandler(Execution execution, DatabaseExceptionArgs args);
	public delegate void CommittedEventHandler(object sender, CommittedEventArgs e);

	/// <summary>
	/// Equivalent to the .Net 'Func' delegate.
	/// </summary>
	/// <typeparam name="R"></typeparam>
	/// <returns></returns>
	public delegate R Function<R>();

	/// <summary>
	/// Equivalent to the .Net 'Func' delegate.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <typeparam name="R"></typeparam>
	/// <param name="parameter1"></param>
	/// <returns></returns>
	public delegate R Function<T, R>(T parameter1);
		/// <summary>
		/// Equivalent to the .Net 'Func' delegate.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="R"></typeparam>
		/// <param name="parameter1"></param>
		/// <param name="parameter2"></param>
		/// <returns></returns>
		public delegate R Function<T, U, R>(T parameter1, U parameter2);
		public delegate R Function<T, U, V, R>(T parameter1, U parameter2, V parameter3);
		public delegate R Function<T, U, V, W, R>(T parameter1, U parameter2, V parameter3, W parameter4);
		public delegate R Function<T, U, V, W, X, R>(T parameter1, U parameter2, V parameter3, W parameter4, X parameter5);

	/// <summary>
	/// Gets or sets the base class reference of an object.
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	internal delegate Reference GetSetBaseClassReference(Persistent obj, Reference value);

		/// <summary>From BuildManager.</summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public delegate void BuildEventHandler(object sender, ProjectBuildEventArgs args);
		public enum BuildAction { None, Compile, Content, EmbeddedResource };

	internal enum EventKind {Modified, Deleted, Adopted, Associated, Disowned, Dissociated, TransactionListsUpdated, Added, Removed}

	//Where an error occurred.
	public enum ErrorLocation {NotSet, ServerListening, ServerSending, ServerWaiting, ServerReceiving, ServerApplication, ViewerSending, ViewerReceiving, ViewerWaiting, ViewerApplication};

	/// <summary>
	/// The result of a database operation.
	/// </summary>
	public enum DatabaseResultType {Success, Timeout, ObjectNotFound, DeadlockVictim, UpdateConflict, Cancelled, CancelledNoRefresh, CancelledReExecute, Other};

	public enum DatabaseExceptionOutcome
	{
		Retry,
		Fail,
		Rollback,
		RollbackNoRefresh,
		ReExecute,
		UseLocal,
		UseRemote
	};

	public delegate void ExecutionResultHandler(ExecutionResult result);

		/// <summary>
		/// The hard coded template class name for doing CreateObjectFromDatabase/CreateObjectFromMessage logic.
		/// </summary>
		/// <param name="db"></param>
		/// <param name="dr"></param>
		/// <returns></returns>
		public delegate Persistent CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj);
		public delegate Persistent CreateFromMessage(Message message, Reference thisObj, IReference parentObj);
		internal delegate object DataReaderReader(IDataReader dataReader);

		/// <summary>
		/// Used as a stand-in for Persistent as a holding place in the cross library/referenced class case!
		/// </summary>
		public interface IClassified
		{
			/// <summary>
			/// Represents the sub-object navigation property of Persistent's container.
			/// </summary>
			Persistent Parent {get; }
			
			/// <summary>
			/// Represents the description of it's class.
			/// </summary>
			ObjectClass Class {get;}

			/// <summary>
			/// Text of the UI directive used to title this object.
			/// </summary>
			string TitleText {get;}

			/// <summary>
			/// Text of the UI directve used to name this objects class.
			/// </summary>
			string NominativeText {get;}

			/// <summary>
			/// Returns the Row directive text used to display this object as a list item in reports.
			/// </summary>
			/// <returns></returns>
			Ixdevex.Layout GetDefaultLayout();

			void SaveToMessage(Message message);
			bool CallTree(CallTreeData callTreeData, int slot);
		}

		internal enum DefinitionType {MultiValueDefinition, PrecisionDefinition, BoundsDefinition, MaxLengthDefinition};

		internal enum DbWorkItemType {SelectProc, NonQueryProc, ScalarProc, Select, NonQuery, NonQueryIgnoreError, Scalar, Update, Create, Delete, StartTxn, SyncTxn, CommitTxn, CloseConnection};
}
