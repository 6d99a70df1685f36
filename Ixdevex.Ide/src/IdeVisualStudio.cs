/*
 * Wraps a Visual Studio automation object (DTE2) so the rest of the program can create and query
 * solutions, projects, items, references and builds through IDevelopmentEnvironment. The
 * constructor subscribes to the IDE's build events and relays them to this class's
 * ProjectBuildDone and SolutionBuildDone subscribers, and Dispose detaches them again.
 * Solution-level calls find the open solution through its full path and treat it as loaded only
 * when its file name matches a package name. Projects and items travel through the public API as
 * plain objects and are cast back to EnvDTE types, so callers must pass objects obtained from
 * methods such as GetProject and GetItem.
 */
using System;
using System.IO;
using VSLangProj;
using System.Reflection;
using System.Collections.Generic;
using EnvDTE80;
using EnvDTE;
using VSLangProj80;

namespace Ixdevex.Ide
{
    /// <summary>
    /// An instance stays subscribed to the IDE's build events from construction until Dispose, and
    /// those event sources keep calling into it until then.
    /// </summary>
    [Serializable]
    public class IdeVisualStudio : IDevelopmentEnvironment, IDisposable
    {

        #region Private fields

        private DTE2 applicationObject;
        /// <summary>
        /// Kept in a field so the same event source stays referenced while subscribed and can be
        /// used again for unsubscribing in Dispose.
        /// </summary>
        private BuildEvents buildEvents;
        private readonly char sep = Path.DirectorySeparatorChar;
        /// <summary>
        /// The handler delegates are stored so that Dispose can remove the exact instances that
        /// were added.
        /// </summary>
        private EnvDTE._dispBuildEvents_OnBuildProjConfigDoneEventHandler projectBuildDoneHandler;
        private EnvDTE._dispBuildEvents_OnBuildDoneEventHandler solutionBuildDoneHandler;
        /// <summary>
        /// Backing delegates for the public events; the custom accessors below update them without
        /// locks.
        /// </summary>
        private BuildEventHandler _ProjectBuildDone;
        private EventHandler _SolutionBuildDone;

        #endregion

        #region Constructor

        /// <summary>
        /// Subscribes immediately, so applicationObject must not be null or reading Events throws.
        /// </summary>
        public IdeVisualStudio(DTE2 applicationObject)
        {
            this.applicationObject = applicationObject;
            buildEvents = applicationObject.Events.BuildEvents;
            projectBuildDoneHandler = new _dispBuildEvents_OnBuildProjConfigDoneEventHandler(BuildProjConfigDone);
            solutionBuildDoneHandler = new _dispBuildEvents_OnBuildDoneEventHandler(BuildSolutionDone);
            buildEvents.OnBuildProjConfigDone += projectBuildDoneHandler;
            buildEvents.OnBuildDone += solutionBuildDoneHandler;
        }

        #endregion

        #region Events

        /// <summary>
        /// Each accessor reads the current list, builds a combined or reduced copy and swaps it in
        /// only if the field is still unchanged; if another thread changed it meanwhile,
        /// CompareExchange returns the newer value and the loop retries with it.
        /// </summary>
        public event BuildEventHandler ProjectBuildDone
        {
            add
            {
                BuildEventHandler inv, tmp = _ProjectBuildDone;
                do { inv = tmp; tmp = System.Threading.Interlocked.CompareExchange(ref _ProjectBuildDone, (BuildEventHandler)Delegate.Combine(inv, value), inv); } while (tmp != inv);
            }
            remove
            {
                BuildEventHandler inv, tmp = _ProjectBuildDone;
                do { inv = tmp; tmp = System.Threading.Interlocked.CompareExchange(ref _ProjectBuildDone, (BuildEventHandler)Delegate.Remove(inv, value), inv); } while (tmp != inv);
            }
        }

        public event EventHandler SolutionBuildDone
        {
            add
            {
                EventHandler inv, tmp = _SolutionBuildDone;
                do { inv = tmp; tmp = System.Threading.Interlocked.CompareExchange(ref _SolutionBuildDone, (EventHandler)Delegate.Combine(inv, value), inv); } while (tmp != inv);
            }
            remove
            {
                EventHandler inv, tmp = _SolutionBuildDone;
                do { inv = tmp; tmp = System.Threading.Interlocked.CompareExchange(ref _SolutionBuildDone, (EventHandler)Delegate.Remove(inv, value), inv); } while (tmp != inv);
            }
        }


        #endregion

        #region Public 

        /// <summary>
        /// False while debugging or running, when the IDE is not in its design mode.
        /// </summary>
        public bool InDesignMode
        {
            get
            {
                return applicationObject.Mode == vsIDEMode.vsIDEModeDesign;
            }
        }

        /// <summary>
        /// Reads the "Projects and Solutions" environment option that holds the default folder for
        /// new projects.
        /// </summary>
        public string ProjectsLocation
        {
            get
            {
                Properties properties = applicationObject.Properties["Environment", "ProjectsAndSolution"];
                EnvDTE.Property property = properties.Item("ProjectsLocation");
                return property.Value.ToString();
            }
        }

        /// <summary>
        /// Raises SolutionBuildDone only for solution-scope Build or Rebuild All; clean, deploy and
        /// project-scope builds are ignored.
        /// </summary>
        private void BuildSolutionDone(EnvDTE.vsBuildScope scope, EnvDTE.vsBuildAction action)
        {
            if (scope == vsBuildScope.vsBuildScopeSolution && _SolutionBuildDone != null && (action == vsBuildAction.vsBuildActionBuild || action == vsBuildAction.vsBuildActionRebuildAll))
                _SolutionBuildDone(this, new EventArgs() );
        }

        /// <summary>
        /// Forwards every per-project configuration build completion, whether or not it succeeded,
        /// packing the five IDE arguments into ProjectBuildEventArgs.
        /// </summary>
        private void BuildProjConfigDone(string project, string projectConfig, string platform, string solutionConfig, bool success)
        {
            if (_ProjectBuildDone != null)
            {
                ProjectBuildEventArgs args = new ProjectBuildEventArgs(project, projectConfig, platform, solutionConfig, success);
                _ProjectBuildDone(this, args);
            }
        }

        /// <summary>
        /// Removes the same delegate instances that were added in the constructor, then clears both
        /// subscriber lists so no further callbacks are made.
        /// </summary>
        public void Dispose()
        {
            buildEvents.OnBuildProjConfigDone -= projectBuildDoneHandler;
            buildEvents.OnBuildDone -= solutionBuildDoneHandler;

            this._ProjectBuildDone = null;
            this._SolutionBuildDone = null;
        }

        /// <summary>
        /// Closes the current solution without saving it, creates a new one named packageName in
        /// folder, then runs File.SaveAll so the new solution is written to disk.
        /// </summary>
        public void CreateSolution(string packageName, string folder)
        {
            Solution.Close(false);
            Solution.Create(folder, packageName);
            applicationObject.ExecuteCommand("File.SaveAll", string.Empty);
        }

        /// <summary>
        /// Returns null when no solution is open or its path is empty.
        /// </summary>
        public string OpenSolutionName()
        {
            string fileName = SolutionFullName();
            if (fileName == null)
                return null;

            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// Returns the solution's folder only when the open solution's file name, without
        /// extension, equals packageName exactly (case-sensitive); for example C:\Work\Pkg\Pkg.sln
        /// with "Pkg" gives C:\Work\Pkg, but "pkg" gives null. With no solution open, fileName is
        /// null and the Path calls yield null.
        /// </summary>
        public string SolutionFolderPath(string packageName)
        {
            string fileName = SolutionFullName();
            string name = Path.GetFileNameWithoutExtension(fileName);
            return name == packageName ? Path.GetDirectoryName(fileName) : null;
        }

        /// <summary>
        /// An empty FullName, as for an unsaved or absent solution, is normalised to null so
        /// callers test one value only.
        /// </summary>
        private string SolutionFullName()
        {
            if (applicationObject == null)
                return null;

            string fileName = Solution.FullName;
            return string.IsNullOrEmpty(fileName) ? null : fileName;
        }

        public bool IsSolutionLoaded(string packageName)
        {
            return SolutionFolderPath(packageName) != null;
        }

        /// <summary>
        /// Builds the project folder as solution folder + separator + moduleName + separator (for
        /// example C:\Work\Pkg\Mod\), creates it if missing, and adds a project from the chosen
        /// template without closing the solution. The returned path keeps its trailing separator.
        /// </summary>
        public string CreateProject(string packageName, string moduleName, string moduleType, string framework)
        {
            bool result = IsSolutionLoaded(packageName);
            if (!result)
                throw new IxdevexIdeException("Solution for package is not loaded");

            string folder = this.SolutionFolderPath(packageName) + sep + moduleName + sep;
            result = Directory.Exists(folder);
            if (!result)
                Directory.CreateDirectory(folder);

            string template = GetTemplate(moduleType, framework);
            Solution.AddFromTemplate(template, folder, moduleName, false);
            return folder;
        }

        /// <summary>
        /// Collects top-level projects named moduleName (case-sensitive) and sub-projects found by
        /// the recursive, case-insensitive item search, which reaches projects nested in solution
        /// folders.
        /// </summary>
        public object GetProject(string packageName, string moduleName)
        {
            if (!IsSolutionLoaded(packageName))
                throw new IxdevexIdeException("Solution for package is not loaded");

            List<Project> projects = new List<Project>();

            foreach (Project project in Solution.Projects)
            {
                if (project.Name == moduleName)
                    projects.Add(project);
                ProjectItem item = Item(project.ProjectItems, moduleName);
                if (item != null && item.SubProject != null)
                    projects.Add(item.SubProject);
            }

            // A single match is returned directly; no match falls through the loop below and gives
            // null.
            if (projects.Count == 1)
                return projects[0];

            // FullName is lowered first, so the folder check is case-insensitive; the first
            // matching project wins.
            foreach (Project project in projects)
                if (project.FullName.ToLower().Contains("ixdevex\\v2.0\\"))
                    return project;

            return null;   // otherwise ambiguous
        }


        /// <summary>
        /// Reads the project's "FullPath" property; the path concatenations in GetOutputFilePath
        /// and WriteItemFile add no separator after it, so they rely on it ending in one.
        /// </summary>
        public string ProjectFolderPath(object project)
        {
            Project proj = (Project)project;
            string version = applicationObject.Version;
            EnvDTE.Property prop = proj.Properties.Item("FullPath");
            return (string)prop.Value;
        }

        /// <summary>
        /// Joins project folder, the active configuration's OutputPath and the OutputFileName, e.g.
        /// C:\Work\Mod\ + bin\Debug\ + Mod.dll gives C:\Work\Mod\bin\Debug\Mod.dll. Throws when the
        /// project has no active configuration.
        /// </summary>
        public string GetOutputFilePath(object project)
        {
            if (project == null)
                throw new ArgumentNullException("project");
            Project proj = (Project)project;
            EnvDTE.Property prop = proj.Properties.Item("OutputFileName");
            string outputFileName  = (string)prop.Value;

            ConfigurationManager configurationManager = proj.ConfigurationManager;
            Configuration conf = null;
            if (configurationManager != null)
                conf = configurationManager.ActiveConfiguration;
            if (conf == null)
                throw new IxdevexIdeException("No active configuration found for project");

            prop = conf.Properties.Item("OutputPath");
            string outputPath = (string)prop.Value;

            return ProjectFolderPath(project) + outputPath + outputFileName;
        }

        /// <summary>
        /// The source project's Object must be a VSProject2, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public void InsertProjectReference(object from, object to)
        {
            if (from == null)
                throw new ArgumentNullException("from");
            if (to == null)
                throw new ArgumentNullException("to");
            Project fromProject = (Project)from;
            Project toProject = (Project)to;
            VSProject2 vsProject = (VSProject2)fromProject.Object;
            vsProject.References.AddProject(toProject);
        }

        /// <summary>
        /// References the file of the assembly that defines referredType, at the location it was
        /// loaded from in this process.
        /// </summary>
        public void InsertProjectReference(object from, Type referredType)
        {
            if (from == null)
                throw new ArgumentNullException("from");

            Project fromProject = (Project)from;
            VSProject2 vsProject = (VSProject2)fromProject.Object;
            string assemblyFile = Assembly.GetAssembly(referredType).Location;
            vsProject.References.Add(assemblyFile);
        }


        /// <summary>
        /// Adds the assembly file path exactly as given.
        /// </summary>
        public void InsertProjectReference(object from, string assemblyFile)
        {
            if (from == null)
                throw new ArgumentNullException("from");

            Project fromProject = (Project)from;
            VSProject2 vsProject = (VSProject2)fromProject.Object;
            vsProject.References.Add(assemblyFile);
        }

        /// <summary>
        /// For projects whose name starts with "Ixdevex" (case-sensitive), every V4.0 or V3.5 in
        /// the path becomes V2.0, so their files go to the V2.0 tree; for example
        /// C:\Src\V4.0\IxdevexCore\ becomes C:\Src\V2.0\IxdevexCore\.
        /// </summary>
        private string ProjectSourceFolderPath(Project project)
        {
            string sourcePath = ProjectFolderPath(project);
            if (project.Name.StartsWith("Ixdevex"))
            {
                sourcePath = sourcePath.Replace("V4.0", "V2.0");
                sourcePath = sourcePath.Replace("V3.5", "V2.0");
            }
            return sourcePath;
        }

        /// <summary>
        /// The file always lands in the project's source folder root; parentItemName only picks the
        /// collection it is added to, either the project root or the children of a top-level item
        /// matched case-insensitively. The item is added only if that collection has no top-level
        /// item of the same name, so repeated calls return the existing item.
        /// </summary>
        public object WriteItemFile(object project, string itemName, string parentItemName, string content, bool overwrite)
        {
            ProjectItem projectItem = null;
            Project proj = project as Project;
            if (proj == null)
                throw new ArgumentException("supplied object is not a Visual Studio project");
            ProjectItems items = null;
            if (string.IsNullOrEmpty(parentItemName))
                items = proj.ProjectItems;
            else
            {
                // parent must be a top level item
                ProjectItem parentItem = TopLevelItem(proj.ProjectItems, parentItemName);
                if (parentItem == null)
                    throw new IxdevexIdeException("Parent item " + parentItemName + " does not exist");
                items = parentItem.ProjectItems;
            }

            string fullItemName = ProjectSourceFolderPath(proj) + itemName;
            // An existing file is kept unless overwrite is true; write failures propagate to the
            // caller.
            if (!File.Exists(fullItemName) || overwrite)
                File.WriteAllText(fullItemName, content);     // throw out of class it cannot be written

            projectItem = TopLevelItem(items, itemName);
            if (projectItem == null)
                projectItem = items.AddFromFile(fullItemName);

            return projectItem;
        }

        /// <summary>
        /// Compares the file's folder, with a trailing separator added, to the project source
        /// folder case-insensitively; if they differ, the file is copied in, replacing any
        /// same-named file, and the copy is added rather than the original.
        /// </summary>
        public object AddItemFile(object project, string filePath)
        {
            Project proj = project as Project;
            if (proj == null)
                throw new ArgumentException("Supplied object is not a Visual Studio project");
            if (!File.Exists(filePath))
                throw new IxdevexIdeException("File supplied does not exist");

            string dir = Path.GetDirectoryName(filePath) + sep;
            string projSource = ProjectSourceFolderPath(proj);
            string fullProjSourceItemName = filePath;

            // copy if needed
            if (string.Compare(dir, projSource, true) != 0)
            {
                fullProjSourceItemName = projSource + Path.GetFileName(filePath);
                System.IO.File.Copy(filePath, fullProjSourceItemName, true);
            }

            // add
            ProjectItems items = proj.ProjectItems;
            return items.AddFromFile(fullProjSourceItemName);
        }


        /// <summary>
        /// Values outside the four handled cases leave the item's BuildAction property unchanged.
        /// </summary>
        public void SetBuildAction(object item, BuildAction buildAction)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            ProjectItem projItem = (ProjectItem)item;
            EnvDTE.Property prop = projItem.Properties.Item("BuildAction");
            switch (buildAction)
            {
                case BuildAction.Compile:
                    prop.Value = prjBuildAction.prjBuildActionCompile;
                    break;
                case BuildAction.Content:
                    prop.Value = prjBuildAction.prjBuildActionContent;
                    break;
                case BuildAction.EmbeddedResource:
                    prop.Value = prjBuildAction.prjBuildActionEmbeddedResource;
                    break;
                case BuildAction.None:
                    prop.Value = prjBuildAction.prjBuildActionNone;
                    break;
            }
        }

        /// <summary>
        /// Searches recursively and case-insensitively; an argument that is not a Project yields
        /// null instead of throwing.
        /// </summary>
        public object GetItem(object project, string itemName)
        {
            Project proj = project as Project;
            if (proj != null)
                return Item(proj.ProjectItems, itemName);
            return null;
        }

        /// <summary>
        /// The DTE file-name index starts at 1, so this returns the item's first file.
        /// </summary>
        public string GetItemFileName(object item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            ProjectItem projItem = (ProjectItem)item;
            return projItem.get_FileNames(1);
        }

        /// <summary>
        /// Returns the first match in the order of Solution.Projects, so a name present in several
        /// projects resolves to the earliest.
        /// </summary>
        public object FindItemInSolution(string itemName)
        {
            Solution2 soln = Solution;
            if (soln == null)
                throw new IxdevexIdeException("No solution is loaded");

            foreach (Project proj in soln.Projects)
            {
                object item = GetItem(proj, itemName);
                if (item != null)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Build(true) waits for the build to finish; LastBuildInfo is the number of projects that
        /// failed, so true means none failed.
        /// </summary>
        public bool BuildSolution()
        {
            Solution2 soln = Solution;
            if (soln == null)
                throw new IxdevexIdeException("No solution is loaded");

            EnvDTE80.SolutionBuild2 build = (SolutionBuild2)soln.SolutionBuild;
            build.Build(true);
            return build.LastBuildInfo == 0;
        }

        public void SaveAllOpenFiles()
        {
            applicationObject.ExecuteCommand("File.SaveAll", string.Empty);
        }

        /// <summary>
        /// Wraps the path in quotes so a path containing spaces reaches the command as one
        /// argument.
        /// </summary>
        public void OpenFile(string filePath)
        {
            applicationObject.ExecuteCommand("File.OpenFile", "\"" + filePath + "\"");
        }


        #endregion

        #region Private

        /// <summary>
        /// Depth-first, case-insensitive search that returns the first match; descending into each
        /// item's children reaches files in folders and projects inside solution folders. A null
        /// collection gives null.
        /// </summary>
        private ProjectItem Item(ProjectItems items, string itemName)
        {
            if (items == null)
                return null;

            foreach (ProjectItem item in items)
            {
                if (string.Compare(item.Name, itemName, true) == 0)
                    return item;

                // may be referring to a subproject
                ProjectItem inner = Item(item.ProjectItems, itemName);
                if (inner != null)
                    return inner;
            }
            return null;
        }


        /// <summary>
        /// Looks only at direct children and, unlike Item, does not accept a null collection.
        /// </summary>
        private ProjectItem TopLevelItem(ProjectItems items, string itemName)
        {
            foreach (ProjectItem item in items)
            {
                if (string.Compare(item.Name, itemName, true) == 0)
                    return item;
            }
            return null;
        }

        private Solution2 Solution
        {
            get
            {
                return (Solution2)applicationObject.Solution;
            }
        }


        /// <summary>
        /// Starts from the executing assembly's folder and steps up one level if that folder's name
        /// starts with "v" in any case, so builds in version subfolders share one Templates folder;
        /// e.g. C:\Tools\V4.0 with framework "V4.0" and type "Library" gives
        /// C:\Tools\Templates\V4.0\Ixdevex Library\MyTemplate.vstemplate.
        /// </summary>
        private string GetTemplate(string moduleType, string framework)
        {
            string folder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            bool inVersionFolder = System.IO.Path.GetFileName(folder).ToLower().StartsWith("v");
            if (inVersionFolder)
                folder = System.IO.Path.GetDirectoryName(folder);
            return string.Format("{0}\\Templates\\{1}\\Ixdevex {2}\\MyTemplate.vstemplate", folder, framework, moduleType);
        }

        /// <summary>
        /// Takes the major part of the IDE version ("9.0" becomes "9") and maps 8 to V2.0, 9 to
        /// V3.5 and 10 to V4.0; every other major number falls back to V4.0.
        /// </summary>
        public string GetDefaultFramework()
        {
            string version = applicationObject.Version;
            int n = version.IndexOf(".");
            version = n < 0 ? version : version.Substring(0, n);
            string framework = "V4.0";
            switch (version)
            {
                case "8":
                    framework = "V2.0";
                    break;
                case "9":
                    framework = "V3.5";
                    break;
                case "10":
                    framework = "V4.0";
                    break;
            }
            return framework;
        }

        /// <summary>
        /// Under a V2.0 default no TargetFramework is read. Otherwise the integer holds the major
        /// version in its high 16 bits and the minor in its low 16: 196613 (0x30005) gives "V3.5",
        /// 262144 (0x40000) gives "V4.0".
        /// </summary>
        public string GetProjectFramework(object project)
        {
            if (GetDefaultFramework() == "V2.0")
                return "V2.0";
            Project proj = project as Project;
            if (proj == null)
                return null;
            int frameworkInt = Convert.ToInt32(proj.Properties.Item("TargetFramework").Value);
            int hi = frameworkInt >> 16;
            int lo = frameworkInt & 65535;
            return "V" + hi + "." + lo;
        }

        /// <summary>
        /// Writes one text dump per project of the open solution, and does nothing when there is no
        /// automation object or solution.
        /// </summary>
        private void WriteSolutionDetails()
        {
            Solution2 soln = applicationObject == null ? null : Solution;
            if (soln != null)
                foreach (Project proj in soln.Projects)
                    WriteProject(proj);
        }

        /// <summary>
        /// Creates or overwrites &lt;project folder&gt;\&lt;project name&gt;.txt with the project's
        /// names and properties, then each configuration's flags, properties and output groups with
        /// their file names and URLs.
        /// </summary>
        private static void WriteProject(Project project)
        {
            string folder = Path.GetDirectoryName(project.FullName);
            string fileName = string.Format("{0}\\{1}.txt", folder, project.Name);
            StreamWriter writer = new StreamWriter(fileName);
            writer.WriteLine("Name:   " + project.Name);
            writer.WriteLine("Full:   " + project.FullName);
            writer.WriteLine("File:   " + project.FileName);
            writer.WriteLine("---------------------------------------------");
            Properties properties = project.Properties;
            if (properties != null)
            {
                WriteProperties(writer, properties);
            }
            ConfigurationManager confManager = project.ConfigurationManager;
            if (confManager != null)
            {
                foreach (Configuration conf in confManager)
                {
                    writer.WriteLine("===============================================");
                    writer.WriteLine("Configuration:  " + conf.ConfigurationName);
                    writer.WriteLine("Platform:       " + conf.PlatformName);
                    writer.WriteLine("Is buildable:   " + conf.IsBuildable);
                    writer.WriteLine("Is deployable:  " + conf.IsDeployable);
                    writer.WriteLine("Is runable:    " + conf.IsRunable);
                    writer.WriteLine("---------------------------------------------");
                    properties = null;
                    // Reading a configuration's Properties or OutputGroups can throw for some
                    // projects; the error is swallowed so the dump continues and that section is
                    // skipped.
                    try
                    {
                        properties = conf.Properties;
                    }
                    catch
                    {
                    }
                    if (properties != null)
                    {
                        WriteProperties(writer, properties);
                        writer.WriteLine("---------------------------------------------");
                    }
                    OutputGroups outGroups = null;
                    try
                    {
                        outGroups = conf.OutputGroups;
                    }
                    catch
                    {
                    }
                    if (outGroups != null)
                    {
                        foreach (OutputGroup group in outGroups)
                        {

                            writer.WriteLine("Output group:  " + group.DisplayName);
                            writer.WriteLine("Canonical:     " + group.CanonicalName);
                            writer.WriteLine("Description:   " + group.Description);
                            writer.WriteLine("File count:    " + group.FileCount);
                            foreach (string fileName1 in (Array)group.FileNames)
                                writer.WriteLine("File name:  " + fileName1);
                            foreach (string URL in (Array)group.FileURLs)
                                writer.WriteLine("File URL:   " + URL);
                            writer.WriteLine("---------------------------------------------");
                        }
                    }
                }
            }
            writer.Close();
        }

        /// <summary>
        /// Collects name/value pairs in a SortedDictionary so they print alphabetically; a value
        /// that cannot be read (including a null Value) is recorded as the exception message, and a
        /// repeated property name would make Add throw.
        /// </summary>
        private static void WriteProperties(StreamWriter writer, Properties properties)
        {
            int nChars = 0;
            SortedDictionary<string, string> outProps = new SortedDictionary<string, string>();
            foreach (EnvDTE.Property prop in properties)
            {
                string propName = prop.Name;
                string propValue;
                try
                {
                    propValue = prop.Value.ToString();
                }
                catch (Exception except)
                {
                    propValue = except.Message;
                }
                outProps.Add(propName, propValue);
            }
            foreach (string name in outProps.Keys)
            {
                // Column width is the longest name; e.g. with names "A" and "Name", nChars is 4,
                // so "A" gets six spaces after its colon and "Name" three, and the values line up.
                nChars = Math.Max(nChars, name.Length);
            }
            foreach (KeyValuePair<string, string> pair in outProps)
            {
                writer.Write(pair.Key);
                writer.Write(":");
                writer.Write(new string(' ', nChars + 3 - pair.Key.Length));
                writer.WriteLine(pair.Value);
            }
        }


        #endregion

    }
}
