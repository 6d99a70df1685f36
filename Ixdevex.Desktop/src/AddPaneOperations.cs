/*
 * Supplies the four pane-placement operations: left, right, above and below. Each has a presence
 * check deciding whether it is offered for a target, and an execute method that carries it out.
 * Every method passes its arguments unchanged to the same-named StandardOperations method and
 * returns that result, so these operations behave exactly as the standard ones.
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

		/// <summary>
		/// Execute methods receive only the Execution, not the session, target and collection that
		/// the presence checks were given.
		/// </summary>
		public static ExecutionResult ExecuteToLeft( Execution execution )
		{
			return StandardOperations.ExecuteToLeft( execution );
		}

		public static ExecutionResult ExecuteToRight( Execution execution )
		{
			return StandardOperations.ExecuteToRight( execution );
		}

		public static ExecutionResult ExecuteAbove( Execution execution )
		{
			return StandardOperations.ExecuteAbove( execution );
		}

		public static ExecutionResult ExecuteBelow( Execution execution )
		{
			return StandardOperations.ExecuteBelow( execution );
		}

	#endregion

	}

}
