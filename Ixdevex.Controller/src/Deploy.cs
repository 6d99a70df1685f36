/*
 * Deploys a loaded package. It first checks that the package is loaded into a development
 * environment and that its framework version matches the running one. It then serialises the
 * package, rebuilds the solution unless the package is Ixdevex itself in development, stores the
 * model, controller and each user-interface module, commits, and writes a distributable serialised
 * package. Both serialisation steps run through AppDomainWork.CallInAppDomain, which hands each
 * callback a package Reference that the callback dereferences itself. A failed check ends with no
 * action; a failed build or module deployment ends with a rollback result.
 */
namespace Ixdevex.Controller
{
	using System;
	using Ixdevex.UI;

	internal class Deploy
	{
		internal static ExecutionResult Execute(Execution execution)
		{
			var thePackage = (Package)execution.Target;
			UserInterface ui = execution.UI;

			if (!thePackage.SolutionIsLoaded)
			{
				ui.Warn("This operation can be performed only when package '{0}' is loaded into a development environment.", thePackage.Name);
				return ExecutionResult.NoActionResult;
			}

			String executingFrameworkVersion = ExecutionContext.ExecutingFrameworkVersion;
			String packageFrameworkVersion = thePackage.Model.FrameworkVersion;
			// The versions are compared as plain strings, so they must match exactly; any
			// difference stops deployment before anything changes.
			if (executingFrameworkVersion != packageFrameworkVersion)
			{
				ui.Warn("Package '{0}' cannot be deployed as its framework version ({1}) is different from the currently running Ixdevex framework version ({2}).",
					thePackage.Name, packageFrameworkVersion, executingFrameworkVersion);
				return ExecutionResult.NoActionResult;
			}

			if (thePackage.IsIxdevexInDevelopment)
				ui.SetStatus("Creating serialised persistent tree for start-up", 0.0F);
			else
				ui.SetStatus("Creating serialised package file for embedding", 0.0F);

			// This runs before the build so that the .ser file it registers as an embedded
			// resource is part of the solution being built.
			AppDomainWork.CallInAppDomain(SerialiseEmbedded, thePackage.ToReference());

			if (!thePackage.IsIxdevexInDevelopment)
			{
				ui.SetStatus(String.Format("Building solution for package '{0}'", thePackage.Name), 25.0F);
				if (!ExecutionContext.DevelopmentEnvironment.BuildSolution())
					return new ExecutionResult(ResultAction.Rollback, "Build failed for solution.  Package not deployed.");
			}

			ui.SetStatus("Storing built assemblies in persistent tree", 50.0F);

			String errorMessage = thePackage.Model.Deploy();
			if (errorMessage != null)
			{
				ui.ReportError("Could not deploy " + thePackage.Model.Name, errorMessage);
				return ExecutionResult.RollbackResult;
			}

			errorMessage = thePackage.Controller.Deploy();
			if (errorMessage != null)
			{
				ui.ReportError("Could not deploy " + thePackage.Controller.Name, errorMessage);
				return ExecutionResult.RollbackResult;
			}

			// Modules are deployed in order. The first error ends the loop, leaves later interface
			// modules undeployed and returns a rollback.
			foreach (Module theUserInterface in thePackage.UserInterfaces)
			{
				errorMessage = theUserInterface.Deploy();
				if (errorMessage != null)
				{
					ui.ReportError("Could not deploy " + theUserInterface.Name, errorMessage);
					return ExecutionResult.RollbackResult;
				}
			}

			// The stored assemblies are committed before the distributable serialisation runs.
			execution.Session.Commit();

			ui.SetStatus("Creating serialised package file for distribution", 75.0F);
			AppDomainWork.CallInAppDomain(SerialiseDistributable, thePackage.ToReference());

			return new ExecutionResult(ResultAction.Commit,
				String.Format("Package '{0}' has been deployed.", thePackage.Name), "Deployment complete.", 100.0F);
		}

		private static void SerialiseEmbedded(Object parameter)
		{
			var packageReference = (Reference)parameter;
			var package = (Package)packageReference.DeReference(null);

			if (package.IsIxdevexInDevelopment)
			{
				Internet.SerialiseStarterInternet();
			}
			else
			{
				// The file goes into the model's project source folder: package Sales gives
				// Sales.ser in that folder. It is then added to the model project as an embedded
				// resource.
				String serialisedPackageFileName = package.Model.ProjectSourceFolderPath + package.Name + ".ser";
				package.SerialisePackage(serialisedPackageFileName, false);
				package.Model.AddItemFile(serialisedPackageFileName, BuildAction.EmbeddedResource);
			}
		}

		private static void SerialiseDistributable(Object parameter)
		{
			var packageReference = (Reference)parameter;
			var package = (Package)packageReference.DeReference(null);

			package.CreateSerialisedPackage();
		}
	}
}
