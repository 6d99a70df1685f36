/*
 * Describes one unit of database work: a work type, command or procedure text, parameters, an
 * optional reader callback or Execution, and slots for a result and a Sync that are set from
 * outside. All constructors except the one taking an explicit context bind the item to the calling
 * thread's Session.SessionThreadContext and fail without one. Every constructor stamps a
 * process-wide sequence number that ToString shows. The type checks (IsSpItem, IsLockSp,
 * ShouldIgnoreError) depend only on the work type and text.
 */
using System;
using System.Threading;
using Ixdevex.Util;


namespace Ixdevex
{
    internal class DbWorkItem
    {
        private DbWorkItemType dbWorkItemType;
        private string workText;
        private object[] parameters;
        private object result;
        private Sync sync;
        private SessionThreadContext sessionThreadContext;
        private DatabaseExceptionHandler exceptionHandler;
        private DataReaderReader dataReaderReader;
        /// <summary>
        /// Number unique to this item, taken from the shared counter at construction and read only
        /// by ToString.
        /// </summary>
        private int seq;
        private Execution execution;

        /// <summary>
        /// Shared by all items. Interlocked.Increment raises it atomically and returns the new
        /// value, so the first item built gets 2 and the next gets 3, and concurrent constructors
        /// never get the same number.
        /// </summary>
        static int sequence = 1;

        internal DbWorkItem(DbWorkItemType dbWorkItemType, string workText, DataReaderReader dataReaderReader, params object[] parameters)
        {
            this.dbWorkItemType = dbWorkItemType;
            this.workText = workText;
            this.dataReaderReader = dataReaderReader;
            this.parameters = parameters;
            // The context is captured on the constructing thread, so the item must be created
            // where a session is active. Otherwise construction throws before a sequence number is
            // used up.
            sessionThreadContext = Session.SessionThreadContext;
            if (sessionThreadContext == null)
                throw new InvalidOperationException("No active session thread context");
            seq = Interlocked.Increment(ref sequence);
        }

        /// <summary>
        /// Takes the context from the caller instead of the current thread, so the item can be
        /// built for a session other than the one on this thread.
        /// </summary>
        internal DbWorkItem(SessionThreadContext sessionThreadContext, DbWorkItemType dbWorkItemType, string workText, DataReaderReader dataReaderReader, params object[] parameters)
        {
            this.sessionThreadContext = sessionThreadContext;
            this.dbWorkItemType = dbWorkItemType;
            this.workText = workText;
            this.dataReaderReader = dataReaderReader;
            this.parameters = parameters;
            seq = Interlocked.Increment(ref sequence);
        }

        internal DbWorkItem(DbWorkItemType dbWorkItemType, Execution execution, object obj, DatabaseExceptionHandler exceptionHandler)
        {
            this.dbWorkItemType = dbWorkItemType;
            this.execution = execution;
            // The passed object becomes the initial Result, so this item starts out carrying a
            // value instead of null.
            this.Result = obj;
            this.exceptionHandler = exceptionHandler;
            sessionThreadContext = Session.SessionThreadContext;
            if (sessionThreadContext == null)
                throw new InvalidOperationException("No active session thread context");
            seq = Interlocked.Increment(ref sequence);
        }

        internal DbWorkItem(DbWorkItemType dbWorkItemType, Execution execution, string workText)
        {
            this.dbWorkItemType = dbWorkItemType;
            this.execution = execution;
            this.workText = workText;
            sessionThreadContext = Session.SessionThreadContext;
            if (sessionThreadContext == null)
                throw new InvalidOperationException("No active session thread context");
            seq = Interlocked.Increment(ref sequence);
        }

        internal DbWorkItem(DbWorkItemType dbWorkItemType)
        {
            this.dbWorkItemType = dbWorkItemType;
            sessionThreadContext = Session.SessionThreadContext;
            if (sessionThreadContext == null)
                throw new InvalidOperationException("No active session thread context");
            seq = Interlocked.Increment(ref sequence);
        }

        /// <summary>
        /// Changes the item's type and text in place. The sequence number, context, parameters,
        /// reader, execution and result stay as they were.
        /// </summary>
        internal void SetTo(DbWorkItemType dbWorkItemType, string workText)
        {
            this.dbWorkItemType = dbWorkItemType;
            this.workText = workText;
        }

        internal DbWorkItemType DbWorkItemType
        {
            get { return dbWorkItemType; }
        }

        internal Execution Execution
        {
            get { return execution; }
        }

        internal string WorkText
        {
            get { return workText; }
        }

        internal object[] Parameters
        {
            get { return parameters; }
        }

        internal DataReaderReader DataReaderReader
        {
            get { return dataReaderReader; }
        }

        internal DatabaseExceptionHandler ExceptionHandler
        {
            get { return exceptionHandler; } 
        }

        internal SessionThreadContext SessionThreadContext
        {
            get { return sessionThreadContext; }
        }

        internal object Result
        {
            set { result = value; }
            get { return result; }
        }

        internal Sync Sync
        {
            get { return sync; }
            set { sync = value; }
        }

        /// <summary>
        /// Groups the three stored-procedure work types. NonQueryIgnoreError and every other type
        /// give false.
        /// </summary>
        internal bool IsSpItem
        {
            get
            {
                return ((dbWorkItemType == DbWorkItemType.SelectProc)
                     || (dbWorkItemType == DbWorkItemType.ScalarProc)
                     || (dbWorkItemType == DbWorkItemType.NonQueryProc));
            }
        }

        /* Tell that this item is a locking SP, a select SP whose name ends with Lock */
        internal bool IsLockSp
        {
            // The suffix test is case-sensitive and covers the whole work text. A SelectProc named
            // GetRowLock counts, but a ScalarProc with the same name does not.
            get
            {
                return ((dbWorkItemType == DbWorkItemType.SelectProc) && (workText.EndsWith("Lock")));
            }
        }

        internal bool ShouldIgnoreError
        {
            get { return DbWorkItemType == DbWorkItemType.NonQueryIgnoreError; }
        }

        /// <summary>
        /// Gives, for example, "WI7: SelectProc | GetRowLock | ", with an empty last field while no
        /// result has been set.
        /// </summary>
        public override string ToString()
        {
            return String.Format("WI{0}: {1} | {2} | {3}", seq, dbWorkItemType, workText, result);
        }
    }
}
