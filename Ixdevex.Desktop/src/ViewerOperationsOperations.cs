/*
 * Provides the availability check and the action for running a package from the Viewer.
 * RunPackagePresence hides the operation outside the Viewer. It disables it when no package is
 * selected, when the package belongs to the system environment, or when its framework version
 * differs. ExecuteRunPackage repeats the version check. It then passes the package and its
 * collection's parent environment to the delegate supplied through the write-only RunPackage
 * property, which must be assigned before execution.
 */
using System;
using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
	public static class ViewerOperationsOperations {
		public delegate ExecutionResult RunPackageMethod(Package package, Ixdevex.Environment environment);
		private static RunPackageMethod runPackage;
		public static RunPackageMethod RunPackage {
			set { runPackage = value; }
		}

		public static OperationPresence RunPackagePresence(Session session, Persistent target, IIxdevexList collection) {
			if (!ExecutionContext.IsViewer) return OperationPresence.Invisible;
			var package = target as Package;
			if (package == null) return OperationPresence.Disabled("Disabled as no package is selected");
			if (package.ParentEnvironment == The.Domain.SystemEnvironment) return OperationPresence.Disabled("Disabled - you cannot run system packages.");
			// Runs the same version test as execution, so the disabled text matches the rollback
			// message.
			var error = CheckVersion(package);
			if (error != null) return OperationPresence.Disabled(error);
			return (target != null) ? OperationPresence.Enabled("Start a new session running this package") : OperationPresence.Disabled("Disabled as no package is selected");
		}

		public static ExecutionResult ExecuteRunPackage(Execution execution) {
			var package = execution.Target as Package;
			var error = CheckVersion(package);
			// On a version mismatch the execution rolls back with that message instead of calling
			// the delegate.
			if (error != null) return new ExecutionResult(ResultAction.Rollback, error);
			// The target collection's parent is cast to an Environment and becomes the environment
			// the package runs in.
			var environment = (Ixdevex.Environment) execution.TargetCollection.Parent;
			return runPackage(package, environment);
		}

		private static string CheckVersion(Package package) {
			var version = package.FrameworkVersion;
			var executingVersion = ExecutionContext.ExecutingFrameworkVersion;
			// Requires exact equality, so a package on an older or a newer framework version than
			// the executing one is refused.
			if (version != executingVersion) return string.Format("Disabled - the '{0}' package cannot be run as it uses .Net Framework version {1}.  This version of Ixdevex Viewer can run only applications that use framework version {2}.", package.FriendlyName, version, executingVersion);
			return null;
		}
	}
}
