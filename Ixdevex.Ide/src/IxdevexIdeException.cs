/*
 * Exception subclass with no added members; both constructors forward to System.Exception.
 */
using System;

namespace Ixdevex.Ide {
    public class IxdevexIdeException : Exception {
        public IxdevexIdeException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing error reachable through InnerException.
        /// </summary>
        public IxdevexIdeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
