/*
 * Runs the package-level "Process definitions" command. It checks that the package's project is
 * open, collects options from a modal dialog, and asks the user to confirm a summary built from
 * those options. It then processes the definition file and commits, and runs each selected step in
 * a fixed order: model classes, database updates, controller classes, default layouts and desktop
 * UI classes. It commits after each step and returns on the first commit that reports an
 * exception. Any thrown exception becomes an Exception result that names the current status.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using Ixdevex;
using Ixdevex.UI;


namespace Ixdevex.Controller
{
	internal class ProcessDefinitions
	{
		private static readonly char sep = Path.DirectorySeparatorChar;

		internal static ExecutionResult Execute(Execution execution)
		{
			Package package = (Package)execution.Target;
			UserInterface ui = execution.UI;
			// Both a loaded solution and a project are required. Otherwise the method returns a
			// warning before doing any work.
			if (!package.SolutionIsLoaded || package.Model.GetProject() == null)
			{
				return new ExecutionResult(ResultAction.Warning, 
					string.Format("The project for the package '{0}' is not open.  You must open it if you want to generate source code.", package.Name));
			}

			CodeGenerationParameterSet parameterSet = new CodeGenerationParameterSet(false);
			ContainerProperties panelProperties = new ContainerProperties("Select generation options");
			// IsError means the dialog could not be created, while IsNegative means the user
			// cancelled. Neither case changes anything.
			ModalResult mr = ui.ShowModalOkCancel(parameterSet, panelProperties);
			if (mr.IsError) return new ExecutionResult(ResultAction.Warning, "Could not create the generation options dialogue box.");
			if (mr.IsNegative) return ExecutionResult.NoActionResult;

			// The summary only describes the choices. Which steps run is decided again by the same
			// parameterSet flags further down.
			StringBuilder confirmMessage = new StringBuilder("You have elected to perform the following actions.\n\n");

			// Always.
			confirmMessage.Append("Process the definition file, updating all meta-data in the Ixdevex database.\n\n");

			if (parameterSet.GenerateModelClasses)
			{
				confirmMessage.Append("Generate source code for model classes.\n");
				confirmMessage.Append("   <class name>.cs    created if absent.\n");
				confirmMessage.Append("   <class name>.gen.cs    re-created always.\n\n");
			}

			if (parameterSet.GenerateOperationClasses)
			{
				confirmMessage.Append("Generate source code for operation classes.\n");
				confirmMessage.Append("   Execute<operation group name>Operations.cs    created if absent.\n");
				confirmMessage.Append("      Method  Execute<operation name>    created if absent.\n");
				confirmMessage.Append("   Enable<operation group name>Operations.cs    created if absent.\n");
				confirmMessage.Append("      Method  Is<operation name>Enabled    created if absent.\n\n");
			}
			
			if (parameterSet.GenerateDefaultLayouts)
			{
				confirmMessage.Append("Generate default layout objects for all defined persistent classes.\n");
				confirmMessage.Append("   Default Layout objects created for classes only where none exist.\n\n");
			}

			if (parameterSet.GenerateDesktopUiClasses)
			{
				confirmMessage.Append("Generate source code for desktop user interface classes, i.e. for all defined layouts.\n");
				confirmMessage.Append("   <layout name>.cs    created if absent.  \n");
				confirmMessage.Append("   <layout name>.designer.cs    re-created always.\n\n");
			}

			// The database list both adds lines to the summary and, further down, decides whether
			// AddTargetDatabases runs.
			if (parameterSet.UpdateDatabases.Count > 0)
			{
				confirmMessage.Append("Update the tables in the following databases:\n");
				foreach(Database database in parameterSet.UpdateDatabases)
				{
					confirmMessage.Append(string.Format("   {0}\n", database.Name));
				}
			}

			confirmMessage.Append("\nDo you wish to continue?\n\n");
			if (!ui.UserConfirms(confirmMessage.ToString())) return ExecutionResult.NoActionResult;

			try
			{
				DefinitionProcessor processor = new DefinitionProcessor(package, ui);
				// Definition errors stop the run before the first commit, so none of the
				// generation steps run.
				string parsingErrors = processor.ProcessDefinitionFile();
				if (parsingErrors != null) return new ExecutionResult(ResultAction.Exception, parsingErrors);

				// The processed metadata is committed before any generation step starts.
				ExecutionResult result = execution.Session.Commit();
				if (result.IsException) return result;

				SourceFileGenerator generator = new SourceFileGenerator(package, ui);

				// The 95 percent is split over the classes plus the 'The' class. For example, 19
				// classes give 95/20 = 4.75 per step, so the last class reaches 90.25 and the
				// 'The' class reaches 95.
				float stepSize = 95f / (package.PersistentClasses.Count + 1);
				float stepFrom = 0f;

				if (parameterSet.GenerateModelClasses)
				{
					foreach(PersistentClass persistentClass in package.PersistentClasses)
					{
						// The prefix += raises the status before each class is generated. A class
						// that is neither an ObjectClass nor a DataClass advances the bar but gets
						// no file.
						ui.SetStatus("Generating source code for class " + persistentClass.FriendlyName, stepFrom += stepSize);
						if (persistentClass is ObjectClass)	generator.UpdateSourceFile((ObjectClass)persistentClass);
						else if (persistentClass is DataClass) generator.UpdateSourceFile((DataClass)persistentClass);
					}

					ui.SetStatus("Generating source code for class 'The'", stepFrom += stepSize);
					generator.GenerateTheTheClass();	

					result = execution.Session.Commit();
					if (result.IsException) return result;

					ui.SetStatus("Model source code generation complete", 100f);
				}

				IndexedList<Database> dbList = parameterSet.UpdateDatabases;
				if (dbList.Count > 0)
				{
					package.AddTargetDatabases(dbList, ui);
					result = execution.Session.Commit();
					if (result.IsException) return result;

					ui.SetStatus("Database update complete", 100f);
				}
				
				if (parameterSet.GenerateOperationClasses)
				{
					// Controller generation reports its own progress over the 0 to 95 range, so
					// the bar starts again from zero.
					generator.GenerateControllerClasses(0f, 95f);
					result = execution.Session.Commit();
					if (result.IsException) return result;

					ui.SetStatus("Controller source code generation complete", 100f);
				}

				if (parameterSet.GenerateDefaultLayouts)
				{
					// The same layout pass as the package command runs here, without asking. Its
					// error text is handled like a definition error, but the steps before it have
					// already been committed.
					parsingErrors = GenerateDefaultLayouts.ExecuteCore(ui, package);
					if (parsingErrors != null) return new ExecutionResult(ResultAction.Exception, parsingErrors);
					
					result = execution.Session.Commit();
					if (result.IsException) return result;

					ui.SetStatus("Default layout generation complete", 100f);
				}

				if (parameterSet.GenerateDesktopUiClasses)
				{
					generator.GenerateDesktopUiClasses();

					result = execution.Session.Commit();
					if (result.IsException) return result;

					ui.SetStatus("Desktop user interface generation complete", 100f);
				}
				
				return new ExecutionResult(ResultAction.Commit, 
					string.Format("Processing of definitions and code generation for package '{0}' is complete.", package.Name),
					"All Generation Operations Complete", 100f);
			}
			catch(Exception exc)
			{
				// The status still holds the text of the step that threw, which tells the user
				// where the run stopped.
				string message = string.Format("An error occurred during operation {0}.", ui.GetStatus());
				return new ExecutionResult(ResultAction.Exception, message, Utl.ExceptionText(exc), null, null, -1f, 
					DbaSession.ActiveDatabaseExceptionHandler);
			}
		}
	}
}
