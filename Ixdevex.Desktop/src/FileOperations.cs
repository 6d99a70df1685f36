/*
 * Exposes save, revert, exit and login presence checks as static methods, each passing its
 * session, target and collection unchanged to the same-named StandardOperations method and
 * returning that result.
 */
using System.Windows.Forms;
using Ixdevex;

namespace Ixdevex.Desktop {
	public static class FileOperations {

        /// <summary>
        /// Adds no checks of its own, so null arguments reach StandardOperations as given.
        /// </summary>
        public static OperationPresence SavePresence(Session session, Persistent target, IIxdevexList collection) {
            return StandardOperations.SavePresence(session, target, collection);
        }

        public static OperationPresence RevertPresence(Session session, Persistent target, IIxdevexList collection) {
            return StandardOperations.RevertPresence(session, target, collection);
        }

        public static OperationPresence ExitPresence(Session session, Persistent target, IIxdevexList collection) {
            return StandardOperations.ExitPresence(session, target, collection);
        }

        public static OperationPresence LoginPresence(Session session, Persistent target, IIxdevexList collection) {
            return StandardOperations.LoginPresence(session, target, collection);
        }

    }
}
