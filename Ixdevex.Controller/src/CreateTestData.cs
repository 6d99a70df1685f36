/*
 * Fills a package's deployed model with generated test objects in two passes over the tree of each
 * singleton class's entry object. The first pass writes a containment tree and commits it. The
 * second pass walks the same trees again to add associations between objects that now exist. The
 * user first edits a parameter set in a modal dialog, and a static field keeps that set for the
 * tree-walk callback. The session is switched to the target package and its environment for the
 * run and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using Ixdevex.UI;

namespace Ixdevex.Controller
{
	internal class CreateTestData
	{

		/// <summary>
		/// Set by Execute before either pass and read by WriteAssociations, because the CallTree
		/// callback receives no parameter set of its own.
		/// </summary>
		private static CreateTestDataParameterSet testParameters;

		internal static ExecutionResult Execute(Execution execution)
		{
			Package package = (Package)execution.Target;
			UserInterface ui = execution.UI;
			Session session = execution.Session;
			Environment originalTargetEnvironment = package.ParentEnvironment;
			Environment originalCurrentEnvironment = session.CurrentEnvironment;
			Package originalRunningPackage = session.RunningPackage;

			try
			{
				// Both session values are replaced here and put back in the finally block, so the
				// caller's running package and environment return even when generation throws.
				session.RunningPackage = package;
				session.CurrentEnvironment = originalTargetEnvironment;
				// the objects are instances of the package's built model (its deployed code)
				package.SetPackageMetaData(package.Model.Load());
				IndexedList<ObjectClass> singletons = package.FindSingletons();
				if (singletons.Count == 0) 
				{
					ui.Warn("No singleton class was found - cannot create test data");
					return ExecutionResult.NoActionResult;
				}

				testParameters = new CreateTestDataParameterSet();
				testParameters.Package = package;
				testParameters.ObjectClasses.AddRange(package.ObjectClasses);
				ContainerProperties testParametersPanelProperties = new ContainerProperties("Test Data Parameters");
				ModalResult result = ui.ShowModalButtons(testParameters, testParametersPanelProperties, "+Create Test Data", "-Cancel");
				if (result.IsNegative) return ExecutionResult.NoActionResult;

				ui.SetStatus("Creating containment tree...", 20f);

				foreach(ObjectClass objectClass in singletons)
				{
					Persistent entryPoint = originalTargetEnvironment.GetEntryPoint(objectClass, true).GetEntryObject();
					entryPoint.WriteTestData(null, -1, testParameters);
				}

				// The containment objects are committed before associations are added, so the
				// second pass links objects that are already stored.
				ui.SetStatus("Committing containment tree..", 40f);
				execution.Session.Commit();

				ui.SetStatus("Adding associations...", 60f);
				foreach (ObjectClass objectClass in singletons)
				{
					Persistent entryPoint = originalTargetEnvironment.GetEntryPoint(objectClass, true).GetEntryObject();
					entryPoint.CallTree(new CallTreeData(null, WriteAssociations));
				}
			}
			catch (Exception e)
			{
				// A failure is returned as a result rather than thrown, and the finally block
				// still restores the session.
				return new ExecutionResult(e);
			}
			finally 
			{
				session.RunningPackage = originalRunningPackage;
				session.CurrentEnvironment = originalCurrentEnvironment;
			}
			
			ui.SetStatus("Committing associations...", 80f);

			// The association changes are not committed here; the Commit action in the returned
			// result leaves that commit to the caller.
			return new ExecutionResult(ResultAction.Commit, "Test data creation complete", 
				"Complete", 100f);
		}
		
		private static void WriteAssociations(IClassified target, Persistent associator, int slot, CallTreeData callTreeData)
		{
			associator.WriteTestAssociations(target, slot, testParameters);
		}

	}
}
