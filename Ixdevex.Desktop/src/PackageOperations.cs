/*
 * Decides whether each of four package operations is hidden, disabled with a reason, or enabled,
 * based on the selected target and the list it came from. Every operation is hidden outside the
 * add-in and whenever Disallowed reports true. Layout generation and test data creation need only
 * a selected target. Processing definitions and deploying also need PackageLoaded to find the
 * package's solution open in the development environment.
 */
using System.Windows.Forms;
using Ixdevex;

namespace Ixdevex.Desktop {
	public static class PackageOperations {
		/// <summary>
		/// True when the list is associated, or when the target is the domain's own package and
		/// that package is not flagged as in development. Any other target is allowed.
		/// </summary>
		private static bool Disallowed( Persistent target, IIxdevexList collection ) {
			if( collection != null && collection.IsAssociated )
				return true;

			if( object.ReferenceEquals( target, The.Domain.IxdevexPackage ) )
				return !( ( Package )target ).IsIxdevexInDevelopment;

			return false;
		}

		/// <summary>
		/// False for a null or non-Package target, and false when no development environment is
		/// available. Otherwise the environment is asked whether a solution with the package's name
		/// is loaded.
		/// </summary>
		private static bool PackageLoaded( Persistent target ) {
			Package package = target as Package;

			if( package == null )
				return false;

			IDevelopmentEnvironment env = ExecutionContext.DevelopmentEnvironment;

			return ( env != null ) && env.IsSolutionLoaded( package.Name );
		}

		public static OperationPresence GenerateDefaultLayoutsPresence( Session session, Persistent target, IIxdevexList collection ) {
			if( !ExecutionContext.IsAddIn || Disallowed( target, collection ) )
				return OperationPresence.Invisible;

			if( target != null )
				return OperationPresence.Enabled( "Generate a default set of layouts for this package" );

			return OperationPresence.Disabled( "Disabled as no package is selected" );
		}

		public static OperationPresence CreateTestDataPresence( Session session, Persistent target, IIxdevexList collection ) {
			if( !ExecutionContext.IsAddIn || Disallowed( target, collection ) )
				return OperationPresence.Invisible;

			if( target != null )
				return OperationPresence.Enabled( "Create test data for this package" );

			return OperationPresence.Disabled( "Disabled as no package is selected" );
		}

		public static OperationPresence ProcessDefinitionsPresence( Session session, Persistent target, IIxdevexList collection ) {
			string reason;

			if( !ExecutionContext.IsAddIn || Disallowed( target, collection ) )
				return OperationPresence.Invisible;

			reason = null;

			// The null test runs first, so PackageLoaded only sees a selected target. Any non-null
			// reason makes the result Disabled.
			if( target == null )
				reason = "Disabled as no package is selected";
			else if( !PackageLoaded( target ) )
				reason = "Disabled - the solution for this package is not loaded in the IDE";

			return ( reason == null ) ? OperationPresence.Enabled( "Process the definition file for this package" ) : OperationPresence.Disabled( reason );
		}

		public static OperationPresence DeployPresence( Session session, Persistent target, IIxdevexList collection ) {
			string reason;

			if( !ExecutionContext.IsAddIn || Disallowed( target, collection ) )
				return OperationPresence.Invisible;

			reason = null;

			if( target == null )
				reason = "No package is selected";
			else if( !PackageLoaded( target ) )
				reason = "Disabled - the solution for this package is not loaded in the IDE";

			return ( reason == null ) ? OperationPresence.Enabled( "Deploy code and configurative data for distribution." ) : OperationPresence.Disabled( reason );
		}
	}
}
