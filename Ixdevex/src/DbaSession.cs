/*
 * Starts and runs a database-backed session. StartNewSession finds or installs the package for a
 * model assembly inside an initial execution, and that execution's commit becomes the session's
 * first commit. StartExecution and EndExecution extend the base session. Before a new operation
 * they end any outstanding base modifications, and they send each finished execution's changes to
 * a commit, to the calling execution, or to an undo, depending on the result's ResultAction. The
 * session's database exception handler is the fallback that every ExecutionResult without its own
 * handler uses when it is committed. Startup failures are returned as text and abandoned through a
 * rollback, and the discard also disposes the mutation propagator that only server processes
 * create.
 */
namespace Ixdevex
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using System.Transactions;

    using InvalidOperationException = System.InvalidOperationException;
    using TransactionException = System.Transactions.TransactionException;

    using Ixdevex.Util;

    public class DbaSession : Session
    {

        #region Fields

        /// <summary>
        /// Returns the standard DatabaseExceptionHandler. 
        /// </summary>
        public static readonly DatabaseExceptionHandler StandardDatabaseExceptionHandler =
            new DatabaseExceptionHandler(
                delegate(Execution execution, DatabaseExceptionArgs args)
                {
                    UserInterface ui = execution.UI;
                    IxdevexDatabaseException exception = args.Exception;
                    // A deadlock victim waits 100 ms and then returns Retry, so the transaction is
                    // re-run after a short pause rather than at once.
                    if (exception.DatabaseResultType == DatabaseResultType.DeadlockVictim)
                    {
                        Thread.Sleep(100);
                        return DatabaseExceptionOutcome.Retry;
                    }
                    else if (exception.DatabaseResultType == DatabaseResultType.UpdateConflict)
                    {
                        return DatabaseExceptionOutcome.UseLocal;
                    }
                    else
                    {
                        string message = exception.Message;
                        string detailMessage = Utl.ExceptionText(exception, true);
                        Operation op = execution.Operation;
                        // With no operation on the execution, the message names an empty operation
                        // name.
                        string opName = op == null ? string.Empty : op.FriendlyName;
                        ui.ReportError("The following problem occurred attempting to save changes made by the " + opName + " operation.\n\n" +
                            "  " + message, detailMessage);
                        return DatabaseExceptionOutcome.Rollback;
                    }
                }
        );

        IsolationLevel isolationLevel;
        /// <summary>
        /// ActiveDatabaseExceptionHandler returns this value for the active session, so replacing
        /// it changes how every result without its own handler resolves database errors.
        /// </summary>
        private DatabaseExceptionHandler defaultDatabaseExceptionHandler = StandardDatabaseExceptionHandler;
        /// <summary>
        /// This is created only when ExecutionContext.IsServer and stays null otherwise, which is
        /// why DiscardWithPropagator checks it before disposing.
        /// </summary>
        private MutationPropagator mutationPropagator;
        /// <summary>
        /// PreemptEndSession sets this, and EndExecution passes it to UI.Exit once Running is
        /// false; it stays null if the session is never preempted.
        /// </summary>
        private string terminationReason;

        #endregion

        #region Constructors

        internal DbaSession() { }

        #endregion

        #region Properties

        public IsolationLevel IsolationLevel
        {
            get { return isolationLevel; }
            set { isolationLevel = value; }
        }

        public DatabaseExceptionHandler DefaultDatabaseExceptionHandler
        {
            get { return defaultDatabaseExceptionHandler; }
            set { defaultDatabaseExceptionHandler = value; }
        }

        public static DatabaseExceptionHandler ActiveDatabaseExceptionHandler
        {
            // When no DbaSession is active, this falls back to the standard handler instead of
            // returning null.
            get { return ActiveDbaSession == null ? StandardDatabaseExceptionHandler : ActiveDbaSession.defaultDatabaseExceptionHandler; }
        }

        internal MutationPropagator MutationPropagator
        {
            get { return mutationPropagator; }
        }

        internal bool InstigatorIsCurrent
        {
            get { return ActiveExecution.CommitData.InstigatorIsCurrent; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The internal overload returns the session, an error text or null. Only the text case
        /// throws here, and a null from a cancelled start is cast and returned as a null session.
        /// </summary>
        public static DbaSession StartNewSession(UserInterface ui, Assembly modelAssembly, string settingsName)
        {
            object result = StartNewSession(null, ui, modelAssembly, null, settingsName);
            if (result is string)
                throw new Exception((string)result);
            return (DbaSession)result;
        }

        /// <summary>
        /// Returns a DbaSession on success, Utl.ExceptionText of the failure or the commit's
        /// DetailMessage on error, a fixed message when no environment is found, and null on
        /// OperationCanceledException. A null environmentName means every environment is searched.
        /// </summary>
        internal static object StartNewSession(Connection connection, UserInterface ui, Assembly modelAssembly, string environmentName, string settingsName)
        {
            DbaSession session = null;
            Execution execution = null;
            try
            {
                string modelAssemblyName = modelAssembly.GetName().Name;
                // The display name is the assembly name up to its first dot, so "Sales.Model"
                // gives "Sales" and a name without a dot is used whole. It appears only in prompts
                // and messages.
                int namePartsDelim = modelAssemblyName.IndexOf(".");
                string name = namePartsDelim < 0 ? modelAssemblyName : modelAssemblyName.Substring(0, namePartsDelim);

                session = new DbaSession();
                session.InitialiseSession(connection, ui);
                if (ExecutionContext.IsServer)
                    session.mutationPropagator = new MutationPropagator(SessionThreadContext);

                // The setup below runs inside this execution, so a package created here is stored
                // only when EndExecution commits it.
                execution = session.StartExecution();
                Internet.Initialise(execution, settingsName);

                Package package = null;
                Environment environment = null;
                Environment systemEnvironment = The.Domain.SystemEnvironment;
                List<Environment> trialEnvironments;
                if (environmentName != null)
                {
                    // A named environment is used directly; if it holds no package for the
                    // assembly, package stays null and one is created below.
                    environment = The.Domain.Environments[environmentName];
                    package = environment.FindPackageFor(modelAssembly);
                }
                else
                {
                    trialEnvironments = new List<Environment>();
                    // Each environment that already holds a package for the assembly becomes a
                    // candidate, and package ends as the one found in the last such environment.
                    foreach (Environment env in The.Domain.Environments)
                    {
                        Package pkg = env.FindPackageFor(modelAssembly);
                        if (pkg != null)
                        {
                            trialEnvironments.Add(env);
                            package = pkg;
                        }
                    }
                    // The system package is always started in the system environment, whatever the
                    // number of candidates.
                    if (package == The.Domain.IxdevexPackage)
                        environment = systemEnvironment;
                    else if (trialEnvironments.Count == 1)
                        environment = trialEnvironments[0];
                    else if (trialEnvironments.Count > 1)
                    {
                        environment = (Environment)ui.ChooseOne("Choose the environment in which to start package " + name, trialEnvironments);
                    }
                }

                // When no package exists, the install target is chosen from all environments
                // except the system one. If exactly one remains, it is used without asking the
                // user.
                if (package == null)
                {
                    if (environment == null)
                    {
                        trialEnvironments = new List<Environment>(The.Domain.Environments);
                        trialEnvironments.Remove(systemEnvironment);
                        if (trialEnvironments.Count == 1)
                            environment = trialEnvironments[0];
                        else
                            environment = (Environment)ui.ChooseOne("Choose the environment in which to install package " + name, trialEnvironments);
                    }
                    if (environment != null)
                    {
                        package = Package.CreatePackage(modelAssembly, environment, session);
                    }
                }

                // Reached when no environment could be settled, for example after ChooseOne yields
                // null; the setup execution is rolled back and the session discarded.
                if (environment == null)
                {
                    AbandonSession(session, execution);
                    return "Could not find environment to run package " + name;
                }

                session.CurrentEnvironment = environment;
                session.RunningPackage = package;
                package.SetPackageMetaData(modelAssembly);
                package.EnsureSingletons(environment);

                Principal.UnauthenticatedPrincipal.Sessions.Add(session);
                // Clearing execution before ending it makes AbandonSession return at once if
                // EndExecution throws, so the same execution is never ended twice.
                Execution ending = execution;
                execution = null;
                ExecutionResult er = session.EndExecution(ending);    // The execution commit becomes the session commit
                // A failed commit of the setup discards the session, and the commit's detail text
                // is returned as the error.
                if (er.IsException)
                {
                    session.DiscardWithPropagator();
                    return er.DetailMessage;
                }
            }
            catch (OperationCanceledException)
            {
                AbandonSession(session, execution);
                return null;
            }
            catch (Exception exc)
            {
                AbandonSession(session, execution);
                return Utl.ExceptionText(exc, true);
            }
            Logger.LogInfo("Session started: " + session.ObjectNumber);
            return session;
        }

        /// <summary>
        /// Save and Revert return null with a commit result once outstanding work is ended, because
        /// they need no execution of their own. For any other operation, base.StartExecution
        /// overwrites result.
        /// </summary>
        internal override Execution StartExecution(Operation operation, Persistent target, IIxdevexList targetCollection, out ExecutionResult result)
        {
            bool operatingOnSessionData = operation != null && operation.IsSaveOrRevert;

            // Outstanding base modifications are ended first: rolled back when the operation is
            // Revert, committed otherwise. If that fails, they go back to the caller and null is
            // returned with the failing result, which blocks the new operation.
            Execution outstandingModifications = SessionThreadContext.OutstandingBaseModifications();
            if (outstandingModifications != null)
            {
                result = ReferenceEquals(operation, Operation.Revert) ? ExecutionResult.RollbackResult : ExecutionResult.CommitResult;
                EndExecution(outstandingModifications, ref result);
                if (result.IsException)     // We block the original operation if this fails, but we block it one step removed, so that Monitors can end review
                {
                    SessionThreadContext.TransferToCaller(outstandingModifications);    // still outstanding, to be corrected, saved or reverted
                    return null;
                }
            }

            result = ExecutionResult.CommitResult;
            return operatingOnSessionData ? null : base.StartExecution(operation, target, targetCollection, out result);
        }

        internal override Execution EndExecution(Execution execution, ref ExecutionResult executionResult)
        {
            // The base pops the execution first. Whether a commit is real depends on whether the
            // popped execution is the base one: nested executions hand their changes outward, and
            // only the base execution writes them.
            Execution poppedExecution = base.EndExecution(execution, ref executionResult);
            switch (executionResult.ResultAction)
            {
                case ResultAction.NoAction:
                case ResultAction.Warning:
                    // NoAction and Warning keep the changes, passing them to the caller instead of
                    // committing or undoing them.
                    SessionThreadContext.TransferToCaller(execution);
                    break;
                case ResultAction.Commit:
                case ResultAction.CommitWarning:
                    if (poppedExecution.IsBaseExecution)
                        execution.Commit(ref executionResult);
                    else
                        SessionThreadContext.TransferToCaller(execution);
                    break;
                case ResultAction.HardCommit:
                case ResultAction.HardCommitWarning:
                    // Hard commits write at any nesting depth. Commit takes the result by ref, so
                    // a database error can change the result returned to the caller.
                    execution.Commit(ref executionResult);
                    break;
                case ResultAction.Rollback:
                case ResultAction.Exception:
                    // Rollback and Exception undo this execution's modifications; ReExecute leaves
                    // them as they are.
                    execution.CommitData.UndoModifications(false);
                    break;
                case ResultAction.ReExecute:
                    break;
            }

            // A provisional execution is dropped from the pool whatever its outcome.
            if (execution.IsProvisional)
                ProvisionalPool.RemoveIfPresent(execution);

            // Once the session has stopped running, the UI is told the termination reason and the
            // session is discarded. In an add-in, the object cache, database workers and thread
            // context are also cleared.
            if (!Running)
            {
                if (UI != null)
                    UI.Exit(terminationReason);
                DiscardWithPropagator();
                if (ExecutionContext.IsAddIn)
                {
                    ObjectCache.ClearExcept(null);
                    DbWorker.DestroyAllWorkers();
                    SessionThreadContext = null;
                }
            }
            return poppedExecution;
        }

        /// <summary>
        /// The reason is only stored here and then used by EndExecution.
        /// </summary>
        internal void PreemptEndSession(string terminationReason)
        {
            this.terminationReason = terminationReason;
            Operation.Exit.Execute(null, null);
        }

        /// <summary>
        /// Pending base modifications go through EndExecution, so nesting rules and pool cleanup
        /// still apply. Without them, the active execution commits directly, and the returned
        /// result shows any change the commit made.
        /// </summary>
        public override ExecutionResult Commit()
        {
            ExecutionResult executionResult = ExecutionResult.CommitResult;
            Execution outstandingModifications = SessionThreadContext.OutstandingBaseModifications();
            if (outstandingModifications != null)
                EndExecution(outstandingModifications, ref executionResult);
            else
            {
                Execution execution = ActiveExecution;
                execution.Commit(ref executionResult);
            }
            return executionResult;
        }

        private static void AbandonSession(DbaSession session, Execution execution)
        {
            // Either can be null when startup fails before the setup execution exists or after it
            // has been handed to EndExecution; then there is nothing to roll back.
            if (session == null || execution == null)
                return;
            ExecutionResult rollback = ExecutionResult.RollbackResult;
            session.EndExecution(execution, ref rollback);
            session.DiscardWithPropagator();
        }

        private void DiscardWithPropagator()
        {
            DiscardSession();
            if (mutationPropagator != null)
                mutationPropagator.Dispose();
        }

        internal static void RollBackDbTxn()
        {
            // Without an active execution there is no transaction, and the call does nothing.
            if (ActiveExecution != null)
                ActiveExecution.CommitData.RollbackTransaction();
        }

        #endregion

    }

}
