/*
 * Supplies the presences of the four pane-placement operations: left, right, above and below. Each
 * decides whether its operation is offered for a target; the execute methods that carry them out
 * are in the controller's AddPaneOperations. Every method passes its arguments unchanged to the
 * same-named StandardOperations method and returns that result, so these operations behave
 * exactly as the standard ones.
 */
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
	public static class AddPaneOperations
	{

	#region Display

		public static OperationPresence ToLeftPresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			return StandardOperations.ToLeftPresence( session, target, collection );
		}

		public static OperationPresence ToRightPresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			return StandardOperations.ToRightPresence( session, target, collection );
		}

		public static OperationPresence AbovePresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			return StandardOperations.AbovePresence( session, target, collection );
		}

		public static OperationPresence BelowPresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			return StandardOperations.BelowPresence( session, target, collection );
		}

	#endregion

	}

}
