/*
 * Offers Show and Refresh presence lookups for a target in a session and list; each passes its
 * three arguments unchanged to StandardOperations and returns its answer.
 */
using System.Windows.Forms;
using Ixdevex;

namespace Ixdevex.Desktop {
	public static class ObjectOperations {

        public static OperationPresence ShowPresence(Session session, Persistent target, IIxdevexList collection) {
            return StandardOperations.ShowPresence(session, target, collection);
        }

        public static OperationPresence RefreshPresence(Session session, Persistent target, IIxdevexList collection) {
            return StandardOperations.RefreshPresence(session, target, collection);
        }

    }
}
