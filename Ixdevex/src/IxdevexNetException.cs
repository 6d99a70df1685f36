/*
 * Exception raised by this library that also reports an ErrorLocation. Its constructors are
 * internal, so only this assembly creates it, and the overloads without a location set
 * ErrorLocation.NotSet.
 */
using System;


namespace Ixdevex
{
    [Serializable]
    public class IxdevexNetException : Exception
    {
        private ErrorLocation errorLocation;

        internal IxdevexNetException(string message)
            : base(message)
        {
            errorLocation = ErrorLocation.NotSet;
        }

        internal IxdevexNetException(string message, ErrorLocation errorLocation)
            : base(message)
        {
            this.errorLocation = errorLocation;
        }

        internal IxdevexNetException(string message, Exception inner)
            : base(message, inner)
        {
            errorLocation = ErrorLocation.NotSet;
        }

        internal IxdevexNetException(string message, Exception inner, ErrorLocation errorLocation)
            : base(message, inner)
        {
            this.errorLocation = errorLocation;
        }

        /// <summary>
        /// Read-only after construction; NotSet unless a location was passed in.
        /// </summary>
        public ErrorLocation ErrorLocation
        {
            get { return errorLocation; }
        }
    }
}
