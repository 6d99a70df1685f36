using System;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;

namespace Ixdevex
{
    /// <summary>
    /// The changes an execution has made and not yet committed: new, modified and deleted objects
    /// and link actions. DoCommit writes them to their databases in one transaction through a
    /// transactive DbWorker per database; UndoModifications reverts them in memory.
    /// </summary>
    internal class CommitData
    {
        private Session session;
        private Execution execution;
        private Thread instigator;

        private List<Persistent> newObjects = new List<Persistent>();
        private List<Persistent> modifiedObjects = new List<Persistent>();
        private List<Persistent> deletedObjects = new List<Persistent>();
        private List<LinkAction> linkActions = new List<LinkAction>();

        // Set while a commit runs
        private DatabaseExceptionHandler handler;
        private Dictionary<Database, DbWorker> txnWorkers;
        private CommittableTransaction transaction;

        internal CommitData(Session session, Execution execution)
        {
            this.session = session;
            this.execution = execution;
            this.instigator = Thread.CurrentThread;
        }

        #region Lists

        internal void AddNew(Persistent obj)
        {
            if (!newObjects.Contains(obj))
                newObjects.Add(obj);
            session.OnTransactionListsUpdated();
        }

        internal void AddModified(Persistent obj)
        {
            if (!modifiedObjects.Contains(obj))
                modifiedObjects.Add(obj);
            session.OnTransactionListsUpdated();
        }

        internal void AddDeleted(Persistent obj)
        {
            if (!deletedObjects.Contains(obj))
                deletedObjects.Add(obj);
            session.OnTransactionListsUpdated();
        }

        internal void AddLink(LinkAction link)
        {
            linkActions.Add(link);
            session.OnTransactionListsUpdated();
        }

        internal void RemoveNew(Persistent obj)
        {
            newObjects.Remove(obj);
        }

        internal void RemoveModified(Persistent obj)
        {
            modifiedObjects.Remove(obj);
        }

        internal void RemoveDeleted(Persistent obj)
        {
            deletedObjects.Remove(obj);
        }

        internal void RemoveLink(LinkAction link)
        {
            linkActions.Remove(link);
        }

        /// <summary>
        /// Drops the scalar link actions of the object, whose scalar members have been reverted.
        /// </summary>
        internal void RemoveScalarActions(Persistent obj)
        {
            LinkAction.RemoveScalarActions(obj, linkActions);
        }

        /// <summary>
        /// The numbers of new, modified and deleted objects and of link actions.
        /// </summary>
        internal int[] TransactionListCounts()
        {
            return new int[] { newObjects.Count, modifiedObjects.Count, deletedObjects.Count, linkActions.Count };
        }

        internal int TransactionListCountTotal()
        {
            return newObjects.Count + modifiedObjects.Count + deletedObjects.Count + linkActions.Count;
        }

        /// <summary>
        /// Takes over the changes of a nested execution, which then has none.
        /// </summary>
        internal void TransferFrom(CommitData other)
        {
            foreach (Persistent obj in other.newObjects)
                AddNew(obj);
            foreach (Persistent obj in other.modifiedObjects)
                AddModified(obj);
            foreach (Persistent obj in other.deletedObjects)
                AddDeleted(obj);
            linkActions.AddRange(other.linkActions);
            other.Clear();
        }

        /// <summary>
        /// True on the thread that made the changes (not on a database worker's thread).
        /// </summary>
        internal bool InstigatorIsCurrent
        {
            get { return Thread.CurrentThread == instigator; }
        }

        private void Clear()
        {
            newObjects.Clear();
            modifiedObjects.Clear();
            deletedObjects.Clear();
            linkActions.Clear();
            session.OnTransactionListsUpdated();
        }

        #endregion

        #region Commit

        /// <summary>
        /// Writes the changes in one transaction: rows for the new objects, then the fields of the new
        /// and modified objects, the deletions and the links. Returns null on success, else the
        /// exception that stopped it (the transaction is then rolled back and the changes are kept).
        /// </summary>
        internal Exception DoCommit(DatabaseExceptionHandler handler)
        {
            if (TransactionListCountTotal() == 0)
                return null;

            List<Persistent> saved = new List<Persistent>(newObjects);
            foreach (Persistent obj in modifiedObjects)
                if (!saved.Contains(obj))
                    saved.Add(obj);
            foreach (Persistent obj in saved)
            {
                string problem = obj.Validate();
                if (problem != null)
                    return new IxdevexUserException(problem);
            }

            this.handler = handler;
            txnWorkers = new Dictionary<Database, DbWorker>();
            if (!Settings.DatabaseUseNativeTxns)
                transaction = new CommittableTransaction();
            Dictionary<Persistent, Reference> provisionals = new Dictionary<Persistent, Reference>();
            Exception failure;
            try
            {
                foreach (Persistent obj in newObjects)
                {
                    provisionals[obj] = obj.ToReference();
                    Enqueue(DatabaseOf(obj), new DbWorkItem(DbWorkItemType.Create, execution, obj, handler));
                }
                failure = Sync();

                if (failure == null)
                {
                    foreach (Persistent obj in saved)
                        Enqueue(DatabaseOf(obj), new DbWorkItem(DbWorkItemType.Update, execution, obj, handler));
                    foreach (Persistent obj in deletedObjects.ToArray())
                        obj.DePersist(execution);
                    LinkAction.PerformLinkActions(new List<LinkAction>(linkActions), execution);
                    foreach (Database db in new List<Database>(txnWorkers.Keys))
                    {
                        string links = execution.LinkCommands(db).ToString();
                        execution.LinkCommands(db).Length = 0;
                        if (links.Length > 0)
                            Enqueue(db, new DbWorkItem(DbWorkItemType.NonQuery, execution, links));
                    }
                    failure = Sync();
                }

                if (failure == null)
                {
                    foreach (DbWorker w in txnWorkers.Values)
                        if (failure == null)
                            failure = w.EnqueueAndWait(new DbWorkItem(DbWorkItemType.CommitTxn), false) as Exception;
                    if (failure == null && transaction != null)
                        transaction.Commit();
                }
            }
            catch (Exception e)
            {
                failure = e;
            }

            if (failure == null)
            {
                EndTransaction(false);
                Committed();
            }
            else
            {
                RollbackTransaction();
                // the rows of the new objects are gone: they are provisional again
                foreach (KeyValuePair<Persistent, Reference> kvp in provisionals)
                    if (kvp.Key.ToReference() != kvp.Value)
                        kvp.Key.SetReference(ProvisionalPool.Add(kvp.Key, kvp.Key.Class.Order));
            }
            return failure;
        }

        // The database an object is stored in: the one it was put in, else its parent's.
        private static Database DatabaseOf(Persistent obj)
        {
            Database db = obj.Database;
            if (db == null)
                throw new IxdevexDatabaseException("No database to store {0} in", obj);
            return db;
        }

        /// <summary>
        /// Makes the database take part in the commit: it gets a transactive worker that starts the
        /// transaction.
        /// </summary>
        internal DbWorker Include(Database db)
        {
            DbWorker w;
            if (!txnWorkers.TryGetValue(db, out w))
            {
                w = db.TakeTxnWorker();
                txnWorkers[db] = w;
                DbWorkItem start = new DbWorkItem(DbWorkItemType.StartTxn);
                start.Result = transaction;
                w.Enqueue(start);
            }
            return w;
        }

        private void Enqueue(Database db, DbWorkItem workItem)
        {
            Include(db).Enqueue(workItem);
        }

        /// <summary>
        /// Deletes the object's rows as part of this commit.
        /// </summary>
        internal void Delete(Database db, Persistent obj)
        {
            Enqueue(db, new DbWorkItem(DbWorkItemType.Delete, execution, obj, handler));
        }

        // Waits for the workers to finish their work so far; returns the first exception met.
        private Exception Sync()
        {
            Exception failure = null;
            foreach (DbWorker w in txnWorkers.Values)
            {
                Exception e = w.EnqueueAndWait(new DbWorkItem(DbWorkItemType.SyncTxn), false) as Exception;
                if (failure == null)
                    failure = e;
            }
            return failure;
        }

        /// <summary>
        /// Rolls back the transaction of a commit in progress.
        /// </summary>
        internal void RollbackTransaction()
        {
            if (txnWorkers == null)
                return;
            if (Settings.DatabaseUseNativeTxns)
                foreach (DbWorker w in txnWorkers.Values)
                    w.EnqueueAndWait(new DbWorkItem(DbWorkItemType.CloseConnection), false);
            if (transaction != null)
            {
                try
                {
                    transaction.Rollback();
                }
                catch (TransactionException)
                {
                }
            }
            foreach (Database db in txnWorkers.Keys)
                execution.LinkCommands(db).Length = 0;
            EndTransaction(true);
        }

        // Ends the workers' part in the transaction (unless they have committed) and gives them back.
        private void EndTransaction(bool endWorkerTxns)
        {
            foreach (KeyValuePair<Database, DbWorker> kvp in txnWorkers)
            {
                if (endWorkerTxns)
                    kvp.Value.EnqueueAndWait(new DbWorkItem(DbWorkItemType.CommitTxn), false);
                kvp.Key.ReleaseTxnWorker(kvp.Value);
            }
            txnWorkers = null;
            if (transaction != null)
                transaction.Dispose();
            transaction = null;
        }

        // After a successful commit the objects are unmodified, the deleted ones are gone.
        private void Committed()
        {
            foreach (Persistent obj in newObjects)
                if (obj.Class.ClassFlagSet.AllSet(FlagSet.UseCache))
                    ObjectCache.Add(obj);
            foreach (Persistent obj in deletedObjects)
            {
                obj.IsDeleted = true;
                ObjectCache.Remove(obj);
            }
            List<Persistent> saved = new List<Persistent>(newObjects);
            saved.AddRange(modifiedObjects);
            Clear();
            foreach (Persistent obj in saved)
                obj.SetUnmodified();
        }

        #endregion

        #region Undo

        /// <summary>
        /// Reverts the changes in memory: links are undone, modified and deleted objects restored
        /// (from their previous version, else refreshed from the database unless noRefresh), and
        /// new objects made invalid.
        /// </summary>
        internal void UndoModifications(bool noRefresh)
        {
            bool undoing = session.Undoing;
            session.Undoing = true;
            try
            {
                LinkAction.UndoLinkActions(linkActions);
                foreach (Persistent obj in modifiedObjects.ToArray())
                    obj.RestoreUnmodified(noRefresh);
                foreach (Persistent obj in deletedObjects.ToArray())
                    obj.RestoreUnmodified(noRefresh);
                foreach (Persistent obj in newObjects.ToArray())
                {
                    obj.IsInvalid = true;
                    ProvisionalPool.RemoveIfPresent(obj);
                }
            }
            finally
            {
                session.Undoing = undoing;
            }
            Clear();
        }

        #endregion
    }
}
