/*
 * Carries an execution's outcome to the session, where DbaSession.EndExecution switches on
 * ResultAction to commit, pass on or undo changes, and StartNewSession reads IsException and
 * DetailMessage. The fields are set only by constructors, which chain so that each longer form
 * adds fields to a shorter one. The database exception handler is resolved when it is read, not
 * when the result is built.
 */
using System;

namespace Ixdevex
{
	/// <summary>
	/// The outcome of an operation's execution: what the session does with its changes
	/// (ResultAction), what the user is told (SimpleMessage, DetailMessage, Status and
	/// PercentComplete), and any object it produced (Result).
	/// </summary>
	public class ExecutionResult
	{
		private ResultAction resultAction;
		private string simpleMessage;
		private string detailMessage;
		private Persistent result;
		private string status;
		/// <summary>
		/// This stays -1 unless a constructor that takes percentComplete is used.
		/// </summary>
		private float percentComplete = -1f;
		private Exception exception;
		private DatabaseExceptionHandler databaseExceptionHandler;

		/// <summary>
		/// Each read builds a new object, so callers that pass these by ref, as DbaSession does,
		/// never share an instance.
		/// </summary>
		public static ExecutionResult CommitResult { get { return new ExecutionResult(ResultAction.Commit, null); } }
		public static ExecutionResult RollbackResult { get { return new ExecutionResult(ResultAction.Rollback, null); } }
		public static ExecutionResult ReExecuteResult { get { return new ExecutionResult(ResultAction.ReExecute, null); } }
		public static ExecutionResult NoActionResult { get { return new ExecutionResult(ResultAction.NoAction, null); } }

		public ExecutionResult(ResultAction resultAction, string simpleMessage)
		{
			this.resultAction = resultAction;
			this.simpleMessage = simpleMessage;
		}

		public ExecutionResult(ResultAction resultAction, string simpleMessage, Persistent result)
			: this(resultAction, simpleMessage)
		{
			this.result = result;
		}

		public ExecutionResult(ResultAction resultAction, string simpleMessage, string status, float percentComplete)
			: this(resultAction, simpleMessage)
		{
			this.status = status;
			this.percentComplete = percentComplete;
		}

		public ExecutionResult(ResultAction resultAction, string simpleMessage, Persistent result, string status, float percentComplete)
			: this(resultAction, simpleMessage, status, percentComplete)
		{
			this.result = result;
		}

		public ExecutionResult(ResultAction resultAction, string simpleMessage, string detailMessage, Persistent result,
			string status, float percentComplete)
			: this(resultAction, simpleMessage, result, status, percentComplete)
		{
			this.detailMessage = detailMessage;
		}

		public ExecutionResult(ResultAction resultAction, string simpleMessage, string detailMessage, Persistent result,
			string status, float percentComplete, DatabaseExceptionHandler databaseExceptionHandler)
			: this(resultAction, simpleMessage, detailMessage, result, status, percentComplete)
		{
			this.databaseExceptionHandler = databaseExceptionHandler;
		}

		/// <summary>The result of an execution that ended in an exception: its changes are undone.</summary>
		public ExecutionResult(Exception exception)
			: this(ResultAction.Exception, exception.Message)
		{
			// The exception must not be null, because the chained call already reads
			// exception.Message. The detail text comes from Utl.ExceptionText, the same form
			// StartNewSession returns for startup errors.
			this.exception = exception;
			this.detailMessage = Utl.ExceptionText(exception, true);
		}

		public ResultAction ResultAction { get { return resultAction; } }
		public string SimpleMessage { get { return simpleMessage; } }
		public string DetailMessage { get { return detailMessage; } }
		public Persistent Result { get { return result; } }
		public string Status { get { return status; } }
		public float PercentComplete { get { return percentComplete; } }
		public Exception Exception { get { return exception; } }
		/// <summary>
		/// Only ResultAction.Exception counts, so a Rollback result is not treated as an exception
		/// even though its changes are also undone.
		/// </summary>
		public bool IsException { get { return resultAction == ResultAction.Exception; } }

		/// <summary>Decides the outcome of database exceptions met while the result is committed:
		/// the active session's handler unless the result names another.</summary>
		public DatabaseExceptionHandler DatabaseExceptionHandler
		{
			// Because this is resolved on each read, a result without its own handler uses the
			// handler of whichever session is active when it is read, or the standard handler when
			// none is.
			get { return databaseExceptionHandler ?? DbaSession.ActiveDatabaseExceptionHandler; }
		}

		public override string ToString()
		{
			// The enum name is followed by the message; a null message concatenates as empty, so
			// CommitResult gives "Commit: ".
			return resultAction + ": " + simpleMessage;
		}
	}
}
