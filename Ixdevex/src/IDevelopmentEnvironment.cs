using System;

namespace Ixdevex
{
  /// Abstract interface to a dynamic development environment.
  public interface IDevelopmentEnvironment: IDisposable
  {
    /// Is the current environment a design environment?
    bool InDesignMode { get; }

    /// The default folder in which project folders will be created.
    string ProjectsLocation { get; }

    /// The implementation version of the .NET Framework assumed by the environment.
    string GetDefaultFramework();

    /// The implementation version of the .NET Framework assumed for a project.
    string GetProjectFramework(object project);

    /// Create a new solution for a package.
    void CreateSolution(string packageName, string folder);

    /// Name of the open solution file.
    string OpenSolutionName();

    /// The folder path of the solution for a package.
    string SolutionFolderPath(string packageName);

    /// Is the solution for a package loaded?
    bool IsSolutionLoaded(string packageName);

    /// Create a new project for a module and add it to the solution.
    string CreateProject(string packageName, string moduleName, string moduleType, string framework);

    /// Get a named project for the solution of a package.
    object GetProject(string packageName, string moduleName);

    /// The folder path of a project.
    string ProjectFolderPath(object project);

    /// The path of the output file created from the project.
    string GetOutputFilePath(object project);

    /// Insert a reference from one project to another in the same solution.
    void InsertProjectReference(object from, object to);

    /// Insert a reference from a project to a pre-defined type.
    void InsertProjectReference(object from, Type referredType);

    /// Insert a reference from one project to an external referred assembly.
    void InsertProjectReference(object from, string assemblyFile);

    /// Write an item file to a project.
    object WriteItemFile(object project, string itemName, string parentItemName, string content, bool overwrite);

    /// Add an existing item file to a project.
    object AddItemFile(object project, string filePath);

    /// Set the build action for an item.
    void SetBuildAction(object item, BuildAction buildAction);

    /// Find the named item in the project.
    object GetItem(object project, string itemName);

    /// Get the file name of an item.  For example to open it.
    string GetItemFileName(object item);

    /// Find an item file anywhere in the solution.
    object FindItemInSolution(string itemName);

    /// Build the solution.
    bool BuildSolution();

    /// Save all open files.
    void SaveAllOpenFiles();

    /// Open named file.
    void OpenFile(string filePath);

    /// Per project build event.  ProjectName is present in BuildEventArgs.
    event BuildEventHandler ProjectBuildDone;

    /// End of solution build event.  SolutionFolder is present in EventArgs.
    event EventHandler SolutionBuildDone;
  }
}
