/*
 * Each method decides whether one creation operation is offered for the selected target. It
 * returns an enabled presence with a hint when the target is The.Domain, and a disabled presence
 * giving the reason otherwise. The session and collection arguments are accepted but never
 * consulted.
 */
using System.Windows.Forms;

using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
	public static class DomainOperations
	{

	#region New - Behind the scenes

		public static OperationPresence CreateDatabasePresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			// Any target that does not compare equal to The.Domain with == takes the disabled
			// branch, such as an object from another domain.
			if ( target == The.Domain )
			{
				return OperationPresence.Enabled( "Create a new database in this domain" );
			}
			else
			{
				return OperationPresence.Disabled( "Disabled - you can create databases only in the local domain" );
			}
		}

		public static OperationPresence CreateServerPresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			if ( target == The.Domain )
			{
				return OperationPresence.Enabled( "Create a new server in this domain" );
			}
			else
			{
				return OperationPresence.Disabled( "Disabled - you can create servers only in the local domain" );
			}
		}

		public static OperationPresence CreateEnvironmentPresence(
			Session session,
			Persistent target,
			IIxdevexList collection
			)
		{
			if ( target == The.Domain )
			{
				return OperationPresence.Enabled( "Create a new environment in this domain" );
			}
			else
			{
				return OperationPresence.Disabled( "Disabled - you can create environments only in the local domain" );
			}
		}

	#endregion

	}

}
