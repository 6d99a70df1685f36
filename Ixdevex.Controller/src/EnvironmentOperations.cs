/*
 * Runs the environment-level package commands: creating a new package with its solution, projects,
 * generated classes and references; recreating a package from the .ser file of the solution open
 * in the development environment; and importing a deployed package from a .ser file the user
 * picks. Each command takes an Execution whose Target must be an Environment. It uses the
 * Execution's UI for dialogs and progress, and returns an ExecutionResult whose Commit or Rollback
 * action tells the caller what to do with the changes. Create and recreate run only inside the
 * add-in, because they drive the development environment through
 * ExecutionContext.DevelopmentEnvironment.
 */
using System;

namespace Ixdevex.Controller
{
	using System.IO;

	public static class EnvironmentOperations
	{

		/// <summary>
		/// Builds a package in a fixed order: parameters dialog, folder check, package meta-data,
		/// solution, projects, definition file, generated classes, project references, then Ixdevex
		/// assembly references. The status percentage rises at each step, from 0 to 100. Any
		/// exception inside the try returns Rollback with the status text of the step that failed.
		/// </summary>
		public static ExecutionResult ExecuteCreatePackage(Execution execution)
		{
			if (!ExecutionContext.IsAddIn)
				return new ExecutionResult(ResultAction.Rollback,
					"Operation not allowed outside Ixdevex Add-In");

			// A target that isn't an Environment gives no action rather than an error.
			var theEnvironment = execution.Target as Environment;
			if (theEnvironment == null)
				return ExecutionResult.NoActionResult;

			UserInterface ui = execution.UI;

			if (!ExecutionContext.IsAddIn)
				return new ExecutionResult(ResultAction.Rollback,
					"The Ixdevex application must be started from a development environment to create new packages");

			// The development environment's default framework seeds the dialog, but every project
			// is created with the framework finally chosen there.
			String defaultFramework = ExecutionContext.DevelopmentEnvironment.GetDefaultFramework();
			var theParameters = new CreatePackageParameterSet(theEnvironment, defaultFramework);

			var theContainerProperties = new ContainerProperties("Enter parameters for new Package");
			ModalResult theResult = ui.ShowModalButtons(theParameters, theContainerProperties, "+Create", "-Cancel");
			// Cancel, or any result that isn't positive, ends with no action before anything is
			// created.
			if (theResult.IsNotPositive)
				return ExecutionResult.NoActionResult;

			if (!Directory.Exists(theParameters.SolutionFolder))
			{
				// A missing solution folder is created only after the user agrees; declining ends
				// with no action.
				if (!ui.UserConfirms("The folder {0} does not exist.  Do you want to create it?", theParameters.SolutionFolder))
					return ExecutionResult.NoActionResult;
				Directory.CreateDirectory(theParameters.SolutionFolder);
			}

			ui.SetStatus("Creating package meta-data", 0.0F);
			var thePackage = new Package(theParameters);
			// The package is added to both the product and the available lists before the solution
			// exists, so a later failure returns Rollback with the package already in both lists.
			theEnvironment.ProductPackages.Add(thePackage);
			theEnvironment.AvailablePackages.Add(thePackage);

			ui.SetStatus("Creating solution", 10.0F);
			try
			{
				String framework = theParameters.Framework;

				thePackage.CreateSolution(theParameters.SolutionFolder);

				ui.SetStatus("Creating start-up project", 15.0F);
				thePackage.StartUp.CreateProject(framework);
				ui.SetStatus("Creating controller project", 20.0F);
				thePackage.Controller.CreateProject(framework);
				ui.SetStatus("Creating model project", 30.0F);
				thePackage.Model.CreateProject(framework);

				ui.SetStatus("Creating user interface project(s)", 40.0F);
				foreach (Module theUserInterface in thePackage.UserInterfaces)
				{
					theUserInterface.CreateProject(framework);
				}

				// The model project's definition file is either a copy of the file the user chose
				// or a minimal file holding only the uses line.
				if (theParameters.ImportDefinitionFile)
				{
					// Read the file immediately so that changes don't affect the user's definition
					String definitions = File.ReadAllText(theParameters.DefinitionFile);
					thePackage.Model.WriteItemFile(thePackage.DefinitionFileName, null, definitions, false);
				}
				else
				{
					// A new definition file: its classes derive from those of the Ixdevex package
					// (persistent, text, integer...), which a definition sees only when it uses it.
					thePackage.Model.WriteItemFile(thePackage.DefinitionFileName, null, "uses ixdevex.\n", false);
				}

				IDevelopmentEnvironment de = ExecutionContext.DevelopmentEnvironment;
				de.SaveAllOpenFiles();

				ui.SetStatus("Generating StartUp class", 50.0F);
				// One generator writes the StartUp, 'The' and InitialiseController classes for
				// this package, in that order.
				var sfg = new SourceFileGenerator(thePackage, ui);
				sfg.GenerateStartUpClass();

				ui.SetStatus("Creating default 'The' class", 60.0F);
				sfg.GenerateTheTheClass();

				ui.SetStatus("Creating default 'InitialiseController' class", 65.0F);
				sfg.GenerateInitialiseControllerClass();

				ui.SetStatus("Setting inter-project assembly references", 70.0F);
				// Start-up references model and controller, controller references model, and the
				// loop adds the user interface references.
				thePackage.StartUp.InsertProjectReferenceTo(thePackage.Model);
				thePackage.StartUp.InsertProjectReferenceTo(thePackage.Controller);

				thePackage.Controller.InsertProjectReferenceTo(thePackage.Model);
				foreach (Module theUserInterface in thePackage.UserInterfaces)
				{
					// All user interfaces must reference the model
					theUserInterface.InsertProjectReferenceTo(thePackage.Model);

					// The start-up project must also reference desktop UIs
					if (theUserInterface.ModuleType == ModuleType.DesktopUi)
						thePackage.StartUp.InsertProjectReferenceTo(theUserInterface);
				}

				ui.SetStatus("Setting references to Ixdevex assemblies", 80.0F);
				char ps = Path.DirectorySeparatorChar;
				String baseIxdevexFolder = ExecutionContext.IxdevexFolder;   // folder within which are the framework version folders
				// When the last folder name starts with 'v' in any case, it is taken as a single
				// framework version folder and replaced by its sibling named after the chosen
				// framework, so ...\Ixdevex\vA becomes ...\Ixdevex\<framework>. Otherwise the
				// folder is used as it is.
				if (Path.GetFileName(baseIxdevexFolder).ToLower().StartsWith("v"))
					baseIxdevexFolder = Path.GetDirectoryName(baseIxdevexFolder) + ps + framework;

				// Make the folder name
				baseIxdevexFolder += ps;
				// Each path is that one folder plus a fixed file name, so all the references point
				// at the same framework version.
				String ixdevexFilePath = baseIxdevexFolder + "Ixdevex.dll";
				String ixdevexUtilFilePath = baseIxdevexFolder + "Ixdevex.Util.dll";
				String ixdevexUIFilePath = baseIxdevexFolder + "Ixdevex.UI.dll";
				String ixdevexDesktopFilePath = baseIxdevexFolder + "Ixdevex.Desktop.dll";
				String ixdevexUIDesktopFilePath = baseIxdevexFolder + "Ixdevex.UI.Desktop.dll";

				// Insert references

				thePackage.StartUp.InsertProjectReferenceTo(ixdevexFilePath);
				thePackage.StartUp.InsertProjectReferenceTo(ixdevexUtilFilePath);
				thePackage.StartUp.InsertProjectReferenceTo(ixdevexDesktopFilePath);
				thePackage.StartUp.InsertProjectReferenceTo(ixdevexUIDesktopFilePath);

				thePackage.Controller.InsertProjectReferenceTo(ixdevexFilePath);
				thePackage.Controller.InsertProjectReferenceTo(ixdevexUtilFilePath);

				thePackage.Model.InsertProjectReferenceTo(ixdevexFilePath);
				thePackage.Model.InsertProjectReferenceTo(ixdevexUtilFilePath);
				thePackage.Model.InsertProjectReferenceTo(ixdevexUIFilePath);
				// Every user interface gets the core and UI assemblies; desktop ones also get the
				// desktop UI assembly, matching the desktop project reference the start-up project
				// got above.
				foreach (Module userInterface in thePackage.UserInterfaces)
				{
					userInterface.InsertProjectReferenceTo(ixdevexFilePath);
					userInterface.InsertProjectReferenceTo(ixdevexUIFilePath);
					if (userInterface.ModuleType == ModuleType.DesktopUi)
						userInterface.InsertProjectReferenceTo(ixdevexUIDesktopFilePath);
				}

				// The package is shown and every open file is saved again, so the generated
				// classes and references are written before Commit returns the package with status
				// Complete at 100.
				ui.Show(thePackage);
				ui.SetStatus("Saving..", 90.0F);
				de.SaveAllOpenFiles();

				String report = String.Format("Package {0} has been created.", thePackage.Name);
				return new ExecutionResult(ResultAction.Commit, report, thePackage, "Complete", 100.0F);
			}
			catch (Exception ex)
			{
				// GetStatus returns the last status text set, so the report names the running
				// step, e.g. 'Creating model project' if that project failed.
				String report = String.Format("Error found during operation:\n{0}:\n\n{1}", ui.GetStatus(), ex.Message);
				return new ExecutionResult(ResultAction.Rollback, report);
			}
		}

		/// <summary>
		/// Rebuilds a package from the solution already open. The solution name becomes the package
		/// name, which must not exist yet, and a file named &lt;name&gt;.ser must be an item of
		/// that solution. After the user confirms, the package is read from that file and each
		/// module is tied to its project. Any exception becomes an ExecutionResult built from it.
		/// </summary>
		public static ExecutionResult ExecuteRecreatePackage(Execution execution)
		{
			if (!ExecutionContext.IsAddIn)
				return new ExecutionResult(ResultAction.Rollback,
					"Operation not allowed outside Ixdevex Add-In");

			UserInterface ui = execution.UI;

			if (!ExecutionContext.IsAddIn)
				return new ExecutionResult(ResultAction.Rollback,
					"The Ixdevex application must be started from Visual Studio to recreate packages");

			try
			{
				// Confirm target is environment
				var theEnvironment = execution.Target as Environment;
				if (theEnvironment == null)
					return ExecutionResult.NoActionResult;

				// Confirm solution is open
				IDevelopmentEnvironment ide = ExecutionContext.DevelopmentEnvironment;
				String packageName = ide.OpenSolutionName();
				// A null name means no solution is open.
				if (packageName == null)
					return new ExecutionResult(ResultAction.Rollback,
						"You must have a solution open in Visual Studio to recreate a package from it");

				// Confirm package doesn't already exist
				if (theEnvironment.ProductPackages[packageName] != null)
					return new ExecutionResult(ResultAction.Rollback,
						String.Format("A package with the name '{0}' already exists", packageName));

				// Find any reference to the serialised package
				String serialisedName = packageName + ".ser";
				Object item = ide.FindItemInSolution(serialisedName);
				String serialisedPath = item == null ? null : ide.GetItemFileName(item);
				// Rollback follows whether the item is absent or it has no file name.
				if (serialisedPath == null)
				{
					return new ExecutionResult(ResultAction.Rollback,
						String.Format("The open solution must contain a file named '{0}'", serialisedName));
				}

				// Confirm
				if (!ui.UserConfirms("This will recreate the package called {0} from the {1} file in the open solution.\n\nDo you want to continue?",
					packageName, serialisedName))
					return ExecutionResult.NoActionResult;

				// Create the package from the .ser file found
				Package package = Package.CreatePackage(serialisedPath, theEnvironment, execution.Session, ui);

				// Look for project files
				Object modelProject = package.Model.GetProject();
				package.FrameworkVersion = ide.GetProjectFramework(modelProject);
				package.StartUp.GetProject();
				package.Controller.GetProject();
				foreach (Module userInterface in package.UserInterfaces)
					userInterface.GetProject();

				return new ExecutionResult(ResultAction.Commit,
					String.Format("Package '{0}' has been recreated from the open solution", packageName));
			}

			catch (Exception ex)
			{
				return new ExecutionResult(ex);
			}
		}

		/// <summary>
		/// Imports a deployed package and, unlike the other commands, doesn't need the add-in. The
		/// chosen file is read fully into memory and parsed into a list of messages; the first
		/// builds the package and each later one is deserialised into it as a configurative tree. A
		/// user exception reports its own message. Any other exception, including index 0 failing
		/// on an empty list, reports Utl.ExceptionText.
		/// </summary>
		public static ExecutionResult ExecuteImportPackage(Execution execution)
		{
            UserInterface ui = execution.UI;
            Session session = execution.Session;

            var theEnvironment = execution.Target as Environment;
            if (theEnvironment == null)
                return ExecutionResult.NoActionResult;

            Byte[] bytes = ui.GetFile("Select deployed package .ser file", "Deployed package files (*_Deploy.ser)|*.ser");
            // A null byte array means the user picked no file.
            if (bytes == null)
                return ExecutionResult.NoActionResult;

            String errorMessage = null;
            System.Collections.Generic.List<Message> messages = null;
            Package package = null;
            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    messages = TreeDeserialiser.Read(stream);
                }

                package = Package.CreatePackage(messages[0], theEnvironment, session, ui);
                for (Int32 i = 1; i < messages.Count; i++)
                    package.DeserialiseConfigurativeTree(messages[i], theEnvironment, true);
            }
            catch (IxdevexUserException ex)
            {
                errorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                errorMessage = Utl.ExceptionText(ex, true);
            }

            // Either no package or any error message gives Rollback with the status 'Import
            // failed' at 100.
            if (package == null || errorMessage != null)
                return new ExecutionResult(ResultAction.Rollback, "Could not import package.",
                    errorMessage, null, "Import failed", 100.0F);

            return new ExecutionResult(ResultAction.Commit, "Package imported successfully");
        }
	}
}
