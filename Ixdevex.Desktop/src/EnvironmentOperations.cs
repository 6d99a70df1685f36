/*
 * Presence rules for the create, re-create and import package actions. Each hides its action
 * unless the program runs in the required execution context. It then enables the action when a
 * target environment is given, or disables it with a reason otherwise.
 */
using Ixdevex;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
	public static class EnvironmentOperations
	{
		public static OperationPresence CreatePackagePresence( Session session, Persistent target, IIxdevexList collection )
		{
			// Create and re-create are shown only when running as an add-in.
			if ( ExecutionContext.IsAddIn == false )
				return OperationPresence.Invisible;

			return ( target != null )
				? OperationPresence.Enabled( "Create a new package in this environment" 	)
				: OperationPresence.Disabled( "Disabled as no environment is selected" );
		}

		public static OperationPresence RecreatePackagePresence( Session session, Persistent target, IIxdevexList collection )
		{
			if ( ExecutionContext.IsAddIn == false )
				return OperationPresence.Invisible;

			return ( target != null )
				? OperationPresence.Enabled(  "Re-create a package from an existing solution" )
				: OperationPresence.Disabled( "Disabled as no environment is selected" );
		}


		public static OperationPresence ImportPackagePresence( Session session, Persistent target, IIxdevexList collection )
		{
			// Import tests the stand-alone flag rather than the add-in flag used by the other two
			// rules.
			if ( ExecutionContext.IsStandAlone == false )
				return OperationPresence.Invisible;

			return ( target != null )
				? OperationPresence.Enabled(  "Import a deployed package into this environment" )
				: OperationPresence.Disabled( "Disabled as no environment is selected" );
		}
	}
}
