/*
 * Defines a serializable exception for database failures that carries a DatabaseResultType
 * category and, optionally, the Persistent object involved in a conflict. Constructors taking a
 * message set the category to Other. Constructors taking a category pass a null message, so
 * Message falls back to the Exception default text.
 */
using System;

namespace Ixdevex
{
    [Serializable()]
    public class IxdevexDatabaseException : Exception
    {

        public DatabaseResultType DatabaseResultType
        {
            get { return this.databaseResultType; }
        }
        private DatabaseResultType databaseResultType;

        public Persistent ObjectInConflict
        {
            get { return this.objectInConflict; }
        }
        private Persistent objectInConflict;

        internal IxdevexDatabaseException(String message)
            : base(message)
        {
            this.databaseResultType = DatabaseResultType.Other;
        }

        /// <summary>
        /// The message is a composite format string filled from args by string.Format, so its
        /// placeholders must fit args or the constructor throws FormatException.
        /// </summary>
        internal IxdevexDatabaseException(String message, params object[] args)
            : base(string.Format(message, args))
        {
            this.databaseResultType = DatabaseResultType.Other;
        }

        internal IxdevexDatabaseException(Exception e, string message)
            : base(message, e)
        {
            this.databaseResultType = DatabaseResultType.Other;
        }

        internal IxdevexDatabaseException(Exception e, string message, params object[] args)
            : base(String.Format(message, args), e)
        {
            this.databaseResultType = DatabaseResultType.Other;
        }

        internal IxdevexDatabaseException(DatabaseResultType databaseResultType)
            : base(null)
        {
            this.databaseResultType = databaseResultType;
        }

        /// <summary>
        /// Only this constructor sets ObjectInConflict; every other path leaves it null.
        /// </summary>
        internal IxdevexDatabaseException(DatabaseResultType databaseResultType, Persistent objectInConflict)
            : base(null)
        {
            this.databaseResultType = databaseResultType;
            this.objectInConflict = objectInConflict;
        }

        internal IxdevexDatabaseException(DatabaseResultType databaseResultType, Exception e, string message, params object[] args)
            : base(String.Format(message, args), e)
        {
            this.databaseResultType = databaseResultType;
        }



        /// <summary>
        /// True for Cancelled, CancelledNoRefresh and CancelledReExecute; false for any other
        /// result, including Other.
        /// </summary>
        public bool IsCancelled
        {
            get
            {
                return (this.databaseResultType == DatabaseResultType.Cancelled
                  || this.databaseResultType == DatabaseResultType.CancelledNoRefresh
                  || this.databaseResultType == DatabaseResultType.CancelledReExecute);
            }
        }
    }
}
