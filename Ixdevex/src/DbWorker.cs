/*
 * Runs every database command for one Database on its own background thread, which takes work
 * items one at a time from a blocking queue over a single lazily opened connection. Callers either
 * post an item and move on, or post it and block on a Sync until the worker signals that the
 * item's Result is set. Object create, delete and update walk the class hierarchy one table per
 * class. Other item types become parameterized commands that are retried on timeout or deadlock.
 * Transaction state is shared across items: after one item fails inside a transaction, later items
 * are skipped until a SyncTxn or CommitTxn reports the stored failure.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;
using Ixdevex.Util;

namespace Ixdevex
{
    internal class DbWorker
    {
        /// <summary>
        /// Owning database, which supplies the Commander, timeouts and retry counts; set to null
        /// once the worker is destroyed.
        /// </summary>
        Database database;
        string threadName;
        /// <summary>
        /// Items are handled in FIFO order by WorkLoop; its SyncRoot is locked whenever several
        /// items are removed at once.
        /// </summary>
        BlockingQueue<DbWorkItem> workQueue;                                                                                                   

        /// <summary>
        /// Opened lazily by EnsureConnection and dropped whenever it is no longer Open. Outside a
        /// transaction it is also closed after each non-query or scalar command.
        /// </summary>
        DbConnection connection;
        /// <summary>
        /// Stored-procedure command reused by UpdateObject, UpdateObj and SetParameter; it is
        /// rebuilt when it is bound to an older connection.
        /// </summary>
        DbCommand updateCommand;
        Thread workerThread;
        bool transactive;
        /// <summary>
        /// First failure recorded while a transaction is current; until SyncTxn or CommitTxn
        /// returns and clears it, HandleWorkItem skips other items.
        /// </summary>
        System.Exception txnException = null;
        /// <summary>
        /// A DbTransaction when Settings.DatabaseUseNativeTxns is set, otherwise the
        /// System.Transactions.Transaction passed in by StartTxn; null outside a transaction.
        /// </summary>
        object currentTxn;
        /// <summary>
        /// Shared by all workers: command execution holds the reader lock and Enlist holds the
        /// writer lock, so no enlistment overlaps a running command on any worker.
        /// </summary>
        static ReaderWriterLock enlistLock = new ReaderWriterLock();
        /// <summary>
        /// Registry of live workers, used by DestroyAllWorkers and emptied by DestroyWorker.
        /// </summary>
        static List<DbWorker> allWorkers = new List<DbWorker>();

        //---------------------------------------------------------
        // Con-/Destructor
        //---------------------------------------------------------
        internal DbWorker(Database database, bool transactive)
        {
            this.database = database;
            this.transactive = transactive;

            this.workQueue = new BlockingQueue<DbWorkItem>();
            allWorkers.Add(this);

            this.threadName = (transactive ? "TxnWorker " : "DbWorker ") + database.Name;
            // The thread is started last so that WorkLoop only sees a fully built worker. As a
            // background thread it does not keep the process alive.
            this.workerThread = new Thread(new ThreadStart(this.WorkLoop));
            this.workerThread.Name = this.threadName;
            this.workerThread.IsBackground = true;
            this.workerThread.Start();
        }

        internal string ThreadName
        {
            get
            {
                return this.threadName;
            }
        }

        internal Database Database
        {
            get
            {
                return this.database;
            }
        }

        /// <summary>
        /// Copies the list first because DestroyWorker removes each worker from allWorkers, and
        /// changing a list while a foreach walks it throws.
        /// </summary>
        internal static void DestroyAllWorkers()
        {
            DbWorker[] workers;

            workers = allWorkers.ToArray();
            foreach (DbWorker worker in workers)
                worker.DestroyWorker();
        }

        internal void DestroyWorker()
        {
            // Pending items are drained under the queue lock. Waiting callers are released with an
            // ObjectDisposedException as their result, and items no one waits for are dropped.
            lock (this.workQueue.SyncRoot)
                while (this.workQueue.Count > 0)
                {
                    DbWorkItem item = this.workQueue.Dequeue();
                    if (item.Sync != null)
                    {
                        item.Result = new ObjectDisposedException(this.threadName);
                        item.Sync.Signal();
                    }
                }
            // The close request goes through the queue so the connection is closed on the worker
            // thread that owns it, and only afterwards is the thread aborted.
            this.EnqueueAndWait(new DbWorkItem(DbWorkItemType.CloseConnection));
            this.workerThread.Abort();
            this.workerThread = null;

            this.database.RemoveDatabaseWorker(this);
            this.database = null;
            allWorkers.Remove(this);
        }

        //---------------------------------------------------------
        // Global Properties
        //---------------------------------------------------------
        internal bool WorkerIsCurrent
        {
            get
            {
                // Becomes false for every thread once DestroyWorker has cleared workerThread.
                return Thread.CurrentThread == this.workerThread;
            }
        }
        
        //---------------------------------------------------------
        // Methods
        //---------------------------------------------------------
        internal void Enqueue(DbWorkItem workItem)
        {
            // An item posted from the worker thread itself, for example by code running inside
            // another item, is handled at once instead of queued behind the current item.
            if (this.WorkerIsCurrent)
                this.HandleWorkItem(workItem);
            else
                this.workQueue.Enqueue(workItem);
        }

        /// <summary>
        /// Result carries both the item's input and its outcome, and failures come back as an
        /// exception object in Result. When throwIfException is false that exception is returned
        /// instead of thrown. Called on the worker thread, the item runs inline, because queueing
        /// it and then waiting on the same thread would never be signalled.
        /// </summary>
        internal object EnqueueAndWait(DbWorkItem workItem, bool throwIfException)
        {
            Sync wait;

            if (this.WorkerIsCurrent)
            {
                this.HandleWorkItem(workItem);
            }
            else
            {
                wait = new Sync();
                workItem.Sync = wait;
                this.workQueue.Enqueue(workItem);
                wait.Wait();
            }
            
            object result = workItem.Result;
            if (result is System.Exception && throwIfException)
                throw (System.Exception)result;

            return result;
        }

        internal object EnqueueAndWait(DbWorkItem workItem)
        {
            return this.EnqueueAndWait(workItem, true);
        }

        internal void SkipToSync()
        {
            // Removes queued items up to, but not including, the next SyncTxn, without handling
            // them.
            lock(this.workQueue.SyncRoot)
                while (this.workQueue.Peek().DbWorkItemType != DbWorkItemType.SyncTxn)
                    this.workQueue.Dequeue();
        }
        
        /// <summary>
        /// Blocks on Dequeue and never returns on its own. It ends only when DestroyWorker aborts
        /// the thread. Each item's session context is installed first, so code run for the item
        /// sees the caller's session.
        /// </summary>
        private void WorkLoop()
        {
            DbWorkItem workItem;

            while (true)
            {
                workItem = this.workQueue.Dequeue();
                Session.SessionThreadContext = workItem.SessionThreadContext;
                this.HandleWorkItem(workItem);
            }
        }

        private void HandleWorkItem(DbWorkItem workItem)
        {
            DbWorkItemType wit;
            bool result;
            bool noTxnException;
            DbTransaction dbTxn ;

            wit = workItem.DbWorkItemType;
            result = true;
            noTxnException = this.txnException == null;
            // Inside a transaction that has already failed, only SyncTxn and CommitTxn are
            // processed. For example, if an Update fails, a following Create is skipped with its
            // Result untouched, and the next SyncTxn returns the Update's exception.
            if (this.currentTxn == null || noTxnException || wit == DbWorkItemType.SyncTxn || wit == DbWorkItemType.CommitTxn)
            {
                try
                {
                    switch (wit)
                    {
                        case DbWorkItemType.Create:
                            result = NewObject(workItem);
                            break;

                        case DbWorkItemType.Delete:
                            result = DeleteObject(workItem);
                            break;

                        case DbWorkItemType.Update:
                            result = UpdateObject(workItem);
                            break;

                        case DbWorkItemType.StartTxn:
                            // The transaction arrives in Result. With an open connection it is
                            // enlisted or begun now. Otherwise, with native transactions a
                            // connection is opened so BeginTransaction runs at once; without them,
                            // enlistment waits until the next EnsureConnection.
                            this.currentTxn = workItem.Result;
                            this.txnException = null;
                            if (this.connection != null && this.connection.State != ConnectionState.Closed)
                                this.Enlist(true);
                            else
                                if (Settings.DatabaseUseNativeTxns)
                                    this.EnsureConnection(workItem, true);
                            break;

                        case DbWorkItemType.SyncTxn:
                            // Reports the recorded failure, or null, without ending the
                            // transaction.
                            workItem.Result = this.txnException;
                            this.txnException = null;
                            result = true;
                            break;

                        case DbWorkItemType.CommitTxn:
                            workItem.Result = this.txnException;
                            // Clearing the failure and leaving result true keeps the check at the
                            // end of the method from recording it again.
                            this.txnException = null;
                            dbTxn = this.currentTxn as DbTransaction;
                            this.currentTxn = null;
                            result = true;
                            // A native transaction is committed only when no failure was recorded;
                            // otherwise it is rolled back, and errors from the rollback are
                            // swallowed so the original exception is what the caller gets. Without
                            // native transactions the item only clears currentTxn.
                            if (Settings.DatabaseUseNativeTxns)
                            {
                                if (noTxnException)
                                    dbTxn.Commit();
                                else
                                {
                                    try
                                    {
                                        dbTxn.Rollback();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            break;

                        case DbWorkItemType.CloseConnection:
                            result = this.CloseConnection(workItem);
                            break;

                        default:
                            // Select, NonQuery and Scalar types, including their procedure forms.
                            // If GetCommand returns null, ExecuteCommand returns false and Result
                            // already holds the ArgumentException.
                            result = ExecuteCommand(workItem, GetCommand(workItem));
                            break;
                    }
                }
                catch (System.Exception e)
                {
                    workItem.Result = e;
                    result = false;
                }
                // Failures are recorded only while a transaction is current; outside one they
                // reach the caller through Result alone.
                if (!result && this.currentTxn != null)
                    this.txnException = (System.Exception)workItem.Result;
            }
            // The waiter is signalled even for a skipped item, so EnqueueAndWait always returns.
            Sync wait = workItem.Sync;
            if (wait != null)
                wait.Signal();
        }

        /// <summary>
        /// Retries a command that failed with a timeout or deadlock up to the database's retry
        /// count and wraps any other failure. It returns true on success or on an ignored error.
        /// With QueryRetries 3, timeouts on attempts one and two are retried and a third timeout
        /// makes failures 3, which ends the loop with a wrapped IxdevexDatabaseException.
        /// </summary>
        private bool ExecuteCommand(DbWorkItem workItem, DbCommand command)
        {
            bool result;
            DbTransaction dbTxn;
            int retries, failures;
            IDataReader dr;
            CommandBehavior behaviour;
            DatabaseResultType dbResult;


            if (command == null)
                result = false;
            else
            {
                // Only a native DbTransaction is attached to the command; an enlisted
                // System.Transactions transaction rides on the connection.
                dbTxn = this.currentTxn as DbTransaction;
                if (dbTxn != null)
                    command.Transaction = dbTxn;

                retries = workItem.IsLockSp ? this.database.LockingQueryRetries : this.database.QueryRetries;
                failures = 0;

                while (true)
                {
                    dr = null;
                    try
                    {

                        try
                        {
                            // A timeout of -1 waits indefinitely, so a command waits out any
                            // Enlist running on any worker.
                            enlistLock.AcquireReaderLock(-1);
                            switch (workItem.DbWorkItemType)
                            {
                                case DbWorkItemType.SelectProc:
                                case DbWorkItemType.Select:
                                    // The whole reader is handed to the item's DataReaderReader
                                    // delegate, and its return value becomes Result.
                                    behaviour = CommandBehavior.Default;   // rows are read by column name, not in column order
                                    dr = command.ExecuteReader(behaviour);
                                    workItem.Result = workItem.DataReaderReader(dr);
                                    break;

                                case DbWorkItemType.NonQueryProc:
                                case DbWorkItemType.NonQuery:
                                case DbWorkItemType.NonQueryIgnoreError:
                                case DbWorkItemType.Update:
                                    workItem.Result = command.ExecuteNonQuery();
                                    // Selects leave the connection open, but outside a transaction
                                    // a non-query or scalar closes it after use.
                                    if (this.currentTxn == null)
                                        this.CloseConnection(null);
                                    break;

                                case DbWorkItemType.ScalarProc:
                                case DbWorkItemType.Scalar:
                                    workItem.Result = command.ExecuteScalar();
                                    if (this.currentTxn == null)
                                        this.CloseConnection(null);
                                    break;
                            }
                            result = true;
                            break;
                        }
                        catch (System.Exception e)
                        {
                            // The failure is treated as success and Result keeps whatever it held
                            // before the attempt.
                            if (workItem.ShouldIgnoreError)
                            {
                                result = true;
                                break;
                            }

                            // Exceptions of this type, for example ones thrown by a
                            // DataReaderReader, are neither retried nor wrapped.
                            if (e is IxdevexDatabaseException)
                            {
                                workItem.Result = e;
                                CloseConnection(null);
                                result = false;
                                break;
                            }

                            dbResult = this.database.Commander.ResultTypeFor(e);
                            // The && binds tighter than ||, so anything other than a timeout or
                            // deadlock fails on the first attempt, and retryable failures stop
                            // once failures reaches retries.
                            if (++failures >= retries ||
                                dbResult != DatabaseResultType.Timeout && dbResult != DatabaseResultType.DeadlockVictim)
                            {
                                workItem.Result = new IxdevexDatabaseException(dbResult, e, "Executing {0} on {1} : {2}", 
                                    workItem.WorkText, this.database.Name, e.Message);
                                // With a native transaction current, CloseConnection also rolls
                                // that transaction back.
                                this.CloseConnection(null);
                                result = false;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // This runs on every break as well, so the reader lock is always released
                        // and a reader is closed even if its delegate threw.
                        enlistLock.ReleaseReaderLock();
                        if (dr != null && !dr.IsClosed)
                            dr.Close();
                    }
                    // After a retryable failure that left the connection closed or broken, the
                    // command is rebuilt, and GetCommand reopens the connection through
                    // EnsureConnection.
                    if (this.connection.State != ConnectionState.Open)
                        command = this.GetCommand(workItem);
                }
            }
            return result;
        }

        private DbCommand GetCommand(DbWorkItem workItem)
        {
            object[] parameters;
            int len;
            DbCommand command;
            DbParameter dbParam;
            object val;

            parameters = workItem.Parameters;
            len = parameters == null ? 0 : parameters.Length;
            // Above the limit, no command is built; Result gets the ArgumentException and null is
            // returned.
            if (len > Settings.DbWorkerMaxParameters)
            {
                workItem.Result = new System.ArgumentException("Too many parameters", "noParams");
                return null;
            }

            // May open a new connection and enlist it before the command is created from it.
            this.EnsureConnection(workItem, false);

            command = this.connection.CreateCommand();
            command.CommandType = workItem.IsSpItem ? CommandType.StoredProcedure : CommandType.Text;
            command.CommandText = workItem.WorkText;
            command.CommandTimeout = workItem.IsLockSp ? this.database.LockingQueryTimeout : this.database.QueryTimeout;

            // Parameters are positional: index i is named by the Commander as number i + 1.
            // IReference values become their database form and IMultiValue values become their
            // Ordinal.
            for (int i = 0; i < len; i++)
            {
                val = parameters[i];
                if (val is IReference)
                    val = ((IReference)val).ToReference().ToDatabaseParameter();
                else
                    if (val is IMultiValue)
                        val = ((IMultiValue)val).Ordinal;

                dbParam = command.CreateParameter();
                dbParam.Direction = ParameterDirection.Input;
                dbParam.ParameterName = this.database.Commander.ParameterName(i + 1, true);
                command.Parameters.Add(dbParam);
                dbParam.Value = this.database.Commander.CheckParameter(val);
            }
            return command;
        }

        /// <summary>
        /// A connection in any state other than Open is closed and dropped before a new one is
        /// opened and enlisted. isStartTxn is true only when called for StartTxn, so only then can
        /// a native transaction be begun here.
        /// </summary>
        private void EnsureConnection(DbWorkItem workItem, bool isStartTxn)
        {
            if (this.connection != null && this.connection.State != ConnectionState.Open)
            {
                this.connection.Close();
                this.connection.Dispose();
                this.connection = null;
            }

            if (this.connection == null)
            {
                this.connection = this.database.Commander.OpenConnection(this);
                this.Enlist(isStartTxn);
            }
        }

        /// <summary>
        /// With native transactions, a DbTransaction is begun only when starting one and none is
        /// set. Otherwise the connection joins the current System.Transactions transaction under
        /// the writer lock, so no command on any worker runs during enlistment.
        /// </summary>
        private void Enlist(bool isStartTxn)
        {
            if (Settings.DatabaseUseNativeTxns)
            {
                if (this.currentTxn == null && isStartTxn)
                    this.currentTxn = this.connection.BeginTransaction();
            }
            else
            {
                if (this.currentTxn == null)
                    return;

                try
                {
                    enlistLock.AcquireWriterLock(-1);
                    this.connection.EnlistTransaction((System.Transactions.Transaction)this.currentTxn);
                }
                finally
                {
                    enlistLock.ReleaseWriterLock();
                }
            }    
        }

        private bool CloseConnection(DbWorkItem workItem)
        {
            try
            {
                if (this.connection != null)
                {
                    // A native transaction is rolled back before its connection closes; currentTxn
                    // itself is left as it is.
                    if (Settings.DatabaseUseNativeTxns && this.currentTxn != null)
                        ((DbTransaction)this.currentTxn).Rollback();
                    this.connection.Close();
                    this.connection.Dispose();
                    this.connection = null;
                }
                return true;
            }
            catch (System.Exception e)
            {
                // Callers that pass null ignore a failed close; otherwise the exception goes to
                // Result.
                if (workItem != null)
                    workItem.Result = e;
                return false;
            }
        }

        /// <summary>
        /// The object arrives in Result. Its rows are inserted, and its provisional reference is
        /// replaced by the real one and dropped from ProvisionalPool. On a server the session's
        /// MutationPropagator is told about the swap. Reference.Empty from NewObj means failure,
        /// with the exception left in Result.
        /// </summary>
        internal bool NewObject(DbWorkItem workItem)
        {
            Persistent obj;
            Reference provisional, actualRef;
            
            obj = (Persistent)workItem.Result;
            provisional = obj.ToReference();

            actualRef = this.NewObj(workItem, obj, null);
            if (actualRef == Reference.Empty)
                return false;

            obj.SetReference(actualRef);

            if (provisional.IsProvisional)
                ProvisionalPool.Remove(provisional);

            if (ExecutionContext.IsServer)
            {
                DbaSession session = (DbaSession)workItem.SessionThreadContext.ActiveSession;
                session.MutationPropagator.ProvisionalPersisted(provisional, actualRef, obj);
            }

            return true;
        }

        /// <summary>
        /// Inserts rows from the base-most class down. For C derived from B derived from the root,
        /// B's row is inserted first and its key is set on the object. Then C's row is inserted
        /// with that base reference, and C's key becomes the result.
        /// </summary>
        private Reference NewObj(DbWorkItem workItem, Persistent obj, ObjectClass oc)
        {
            if (oc == null)
            {
                oc = obj.Class;
            }

            ObjectClass baseClass = oc.BaseObjectClass;

            Reference baseRef;
            if (baseClass.IsRootClass)
            {
                baseRef = Reference.Empty;
            }
            else
            {
                baseRef = this.NewObj(workItem, obj, baseClass);
                if (baseRef == Reference.Empty)
                    return Reference.Empty;

                oc.GetSetBaseClassRef(obj, baseRef);
            }
            string insert;

            insert = this.database.Commander.CreateRecord(oc.TableName, baseRef);

            // The item is reused as a Scalar query, so its type, text and Result are overwritten;
            // the object was read out beforehand.
            workItem.SetTo(DbWorkItemType.Scalar, insert);
            if (!this.ExecuteCommand(workItem, GetCommand(workItem)))
                return Reference.Empty;

            // The scalar returned by the insert is taken as the new record's key.
            return new Reference(workItem.Result);
        }

        internal bool DeleteObject(DbWorkItem workItem)
        {
            Persistent obj;

            obj = (Persistent)workItem.Result;

            return DeleteObj(workItem, obj, obj.Class, obj.ToReference());
        }

        /// <summary>
        /// Deletes the most derived row first, then recurses into the base class, using the
        /// reference returned by GetSetBaseClassRef. The first failed delete stops the walk.
        /// </summary>
        private bool DeleteObj(DbWorkItem workItem, Persistent obj, ObjectClass oc, Reference recordToDelete)
        {
            string delete;

            delete = this.database.Commander.DeleteRecord(oc.TableName, recordToDelete);
            workItem.SetTo(DbWorkItemType.NonQuery, delete);
            if (!ExecuteCommand(workItem, GetCommand(workItem)))
                return false;

            ObjectClass baseClass = oc.BaseObjectClass;
            if (!baseClass.IsRootClass)
            {
                Reference baseRef;

                baseRef = oc.GetSetBaseClassRef(obj, Reference.Empty);
                return DeleteObj(workItem, obj, baseClass, baseRef);
            }
            return true;
        }

        private bool UpdateObject(DbWorkItem workItem)
        {
            Persistent obj;

            obj = (Persistent)workItem.Result;

            this.EnsureConnection(workItem, false);
            // The cached command is reused only while it belongs to the current connection;
            // otherwise a new one is created. A reused one has its parameters cleared.
            if (this.updateCommand == null || !object.ReferenceEquals(this.updateCommand.Connection, this.connection))
            {
                this.updateCommand = this.connection.CreateCommand();
                this.updateCommand.CommandType = CommandType.StoredProcedure;
            }
            else
                this.updateCommand.Parameters.Clear();

            // Always the normal query timeout, never the locking one.
            updateCommand.CommandTimeout = database.QueryTimeout;

            // The object saves itself, given this work item. UpdateObj and SetParameter rely on
            // updateCommand having been prepared above.
            if (obj.ReadyForUpdate())
                return obj.SaveToDatabase(database, obj.ToReference(), workItem);
            else
            {
                workItem.Result = new IxdevexDatabaseException("Object could not be updated");
                return false;
            }
        }

        /// <summary>
        /// Runs the class's update procedure through updateCommand and checks the affected row
        /// count, which ExecuteCommand returns for the Update type. One row succeeds. Zero rows on
        /// a class without a base class goes to ResolveConflict. Zero rows on a derived class, or
        /// any other count, is an error. On success Result is set back to the object.
        /// </summary>
        internal bool UpdateObj(DbWorkItem workItem, ObjectClass oc, out bool reSave)
        {
            int rows;
            Persistent obj;

            obj = (Persistent)workItem.Result;
            this.updateCommand.CommandText = DatabaseObjectFactory.UpdateName(oc.TableName);

            reSave = false;
            if (!this.ExecuteCommand(workItem, this.updateCommand))
                return false;

            this.updateCommand.Parameters.Clear();
            rows = (int)workItem.Result;
            switch (rows)
            {
                case 1:
                    break;

                case 0:
                    if (!oc.HasBaseClass)
                    {
                        // reSave is true only for the UseLocal outcome. UseRemote returns false
                        // but leaves Result as the row count 0, so this method still breaks and
                        // returns true with reSave false.
                        reSave = this.ResolveConflict(workItem, obj);
                        if (workItem.Result is System.Exception)
                            return false;
                        break;
                    }
                    goto default;
                default:
                    workItem.Result = new IxdevexDatabaseException("Object not updated - reference: {0}", obj.ToReference());
                    return false;
            }

            workItem.Result = obj;
            return true;
        }

        /// <summary>
        /// Parameters are looked up by name, so setting the same name twice overwrites the earlier
        /// value instead of adding a second parameter.
        /// </summary>
        internal void SetParameter(string name, object val)
        {
            string pName;
            DbParameter dbParam;

            pName = this.database.Commander.ParameterName(name, true);
            if (this.updateCommand.Parameters.Contains(pName))
                dbParam = this.updateCommand.Parameters[pName];
            else
            {
                dbParam = updateCommand.CreateParameter();
                dbParam.ParameterName = pName;
                this.updateCommand.Parameters.Add(dbParam);
            }
            dbParam.Value = this.database.Commander.CheckParameter(val);
        }

        /// <summary>
        /// Reads the stored row through a separate work item, so the caller's item keeps its state,
        /// and turns it into a detached object. No row means the object was deleted remotely: the
        /// local copy is marked deleted and removed from ObjectCache before the handler chooses an
        /// outcome. Returns true only when the local version should be saved again.
        /// </summary>
        private bool ResolveConflict(DbWorkItem workItem, Persistent localVersion)
        {
            string select;
            DataReaderReader dataReaderReader;
            ObjectClass oc;
            DbWorkItem dbWorkItem;
            Persistent remoteVersion;
            bool remoteIsDeleted;
            DatabaseExceptionHandler hndlr;
            DatabaseExceptionArgs args;
            int oldVersion;

            oc = localVersion.Class;
            select = DatabaseObjectFactory.ProcName(oc.TableName, null, ItemQuantity.One, false, false, false);

            dataReaderReader = delegate(IDataReader dr)
            {
                if (dr.Read())
                {
                    Persistent p;

                    p = database.CreateFromDb(oc, dr, localVersion.ToReference(), localVersion.Parent);
                    p.SetDetached();
                    return p;
                }
                return null;
            };
            
            dbWorkItem = new DbWorkItem(workItem.SessionThreadContext, DbWorkItemType.SelectProc, select, dataReaderReader, localVersion.ToReference());
            if (!this.ExecuteCommand(dbWorkItem, GetCommand(dbWorkItem)))
            {
                workItem.Result = dbWorkItem.Result;
                return false;
            }
            remoteVersion = (Persistent)dbWorkItem.Result;

            remoteIsDeleted = remoteVersion == null;

            if (remoteIsDeleted)
            {
                localVersion.IsDeleted = true;
                ObjectCache.Remove(localVersion);
            }
            hndlr = workItem.ExceptionHandler;
            args = new DatabaseExceptionArgs(new IxdevexDatabaseException(DatabaseResultType.UpdateConflict), localVersion, remoteVersion);
            switch (hndlr(workItem.Execution, args))
            {
                case DatabaseExceptionOutcome.UseLocal:
                    if (remoteIsDeleted)
                    {
                        workItem.Result = new System.InvalidOperationException("Invalid UseLocal outcome when object was deleted");
                        return false;
                    }
                    else
                    {
                        // Versions are based on the remote row: with remote version 7, the local
                        // object becomes 8 and its previous version 7.
                        oldVersion = remoteVersion.VersionNumber;
                        localVersion.VersionNumber = oldVersion + 1;
                        if (localVersion.PreviousVersion != null)
                            localVersion.PreviousVersion.VersionNumber = oldVersion;
                        return true;
                    }

                case DatabaseExceptionOutcome.UseRemote:
                    if (remoteIsDeleted)
                    {
                        workItem.Result = new System.InvalidOperationException("Invalid UseRemote outcome when object was deleted");
                        return false;
                    }
                    else
                    {
                        // The remote data replaces the local data, and the object's pending scalar
                        // actions are removed from the commit data.
                        localVersion.CopyFrom(remoteVersion, true);
                        localVersion.VersionNumber = remoteVersion.VersionNumber;
                        workItem.Execution.CommitData.RemoveScalarActions(localVersion);
                        localVersion.OnModified();
                        return false;
                    }

                case DatabaseExceptionOutcome.Rollback:
                    workItem.Result = new IxdevexDatabaseException(DatabaseResultType.Cancelled, localVersion);
                    return false;

                case DatabaseExceptionOutcome.RollbackNoRefresh:
                    workItem.Result = new IxdevexDatabaseException(DatabaseResultType.CancelledNoRefresh, localVersion);
                    return false;

                case DatabaseExceptionOutcome.ReExecute:
                    workItem.Result = new IxdevexDatabaseException(DatabaseResultType.CancelledReExecute, localVersion);
                    return false;

                // Any other outcome, such as Retry or Fail, is rejected with an
                // InvalidOperationException.
                default:
                    workItem.Result = new System.InvalidOperationException("Cannot set Retry or Fail outcome handling UpdateConflict");
                    return false;
            }
        }
    }
}
