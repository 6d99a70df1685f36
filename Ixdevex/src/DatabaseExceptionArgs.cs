using System;

namespace Ixdevex
{
    /// <summary>
    /// What a DatabaseExceptionHandler is told of a database problem met while committing: the
    /// exception and, for an update conflict, the local object and the copy read from the database
    /// (null if the object was deleted there).
    /// </summary>
    public class DatabaseExceptionArgs : EventArgs
    {
        private IxdevexDatabaseException exception;
        private Persistent localVersion;
        private Persistent remoteVersion;

        internal DatabaseExceptionArgs(IxdevexDatabaseException exception)
            : this(exception, null, null)
        {
        }

        internal DatabaseExceptionArgs(IxdevexDatabaseException exception, Persistent localVersion, Persistent remoteVersion)
        {
            this.exception = exception;
            this.localVersion = localVersion;
            this.remoteVersion = remoteVersion;
        }

        public IxdevexDatabaseException Exception
        {
            get { return exception; }
        }

        public Persistent LocalVersion
        {
            get { return localVersion; }
        }

        public Persistent RemoteVersion
        {
            get { return remoteVersion; }
        }
    }
}
