/*
 * Part of the stand-in for Visual Studio (see stubs/README.md): one C# project of the open solution,
 * kept as its project file (an SDK-style .csproj that lists its items). Adding an item, a reference or
 * a project reference, or changing an item's build action, changes the file in memory; SaveAll writes
 * it. Items are Compile / None / Content / EmbeddedResource elements; an item nested under another
 * carries <DependentUpon>. The project's properties are the ones the add-in reads: FullPath,
 * OutputFileName, TargetFramework, and the active configuration's OutputPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EnvDTE;
using VSLangProj;
using VSLangProj80;

namespace VisualStudioStandIn
{
    public class ProjectOnDisk : StandInObject, EnvDTE.Project, VSProject2, References
    {
        private static readonly string[] itemKinds = { "None", "Compile", "Content", "EmbeddedResource" };
        private readonly string path;
        private readonly SolutionOnDisk solution;
        private readonly XDocument document;
        private readonly XNamespace ns;
        private readonly string guid = System.Guid.NewGuid().ToString("B").ToUpper();
        private bool changed;

        internal ProjectOnDisk(string path, SolutionOnDisk solution)
        {
            this.path = path;
            this.solution = solution;
            document = XDocument.Parse(File.ReadAllText(path));
            ns = document.Root.Name.Namespace;
        }

        public string Name { get { return Path.GetFileNameWithoutExtension(path); } }

        public string FullName { get { return path; } }

        public string FileName { get { return path; } }

        internal string ProjectGuid { get { return guid; } }

        /// The project file's path from the solution folder, as the .sln and the build events name it.
        internal string UniqueName { get { return RelativePath(solution.FolderPath + Path.DirectorySeparatorChar, path); } }

        internal string FolderPath { get { return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar; } }

        public EnvDTE.Properties Properties
        {
            get
            {
                PropertyTable properties = new PropertyTable();
                properties.Add("FullPath", () => FolderPath);
                properties.Add("OutputFileName", () => Setting("AssemblyName") + (Setting("OutputType").EndsWith("Exe") ? ".exe" : ".dll"));
                properties.Add("TargetFramework", () => TargetFrameworkVersion());
                return properties;
            }
        }

        public ProjectItems ProjectItems { get { return new ItemList(this, null); } }

        public ConfigurationManager ConfigurationManager { get { return new ConfigurationList(new DebugConfiguration(this)); } }

        /// As in the host, a C# project's language object: here the project itself.
        public object Object { get { return this; } }

        public References References { get { return this; } }

        public Reference Add(string bstrPath)
        {
            string name = Path.GetFileNameWithoutExtension(bstrPath);
            if (!Elements("Reference").Any(e => (string)e.Attribute("Include") == name))
                AddElement(new XElement(ns + "Reference", new XAttribute("Include", name), new XElement(ns + "HintPath", bstrPath)));
            return new ReferenceEntry();
        }

        public Reference AddProject(EnvDTE.Project pProject)
        {
            string include = RelativePath(FolderPath, pProject.FullName);
            if (!Elements("ProjectReference").Any(e => (string)e.Attribute("Include") == include))
                AddElement(new XElement(ns + "ProjectReference", new XAttribute("Include", include)));
            return new ReferenceEntry();
        }

        internal IEnumerable<string> ReferencedProjectFiles()
        {
            return Elements("ProjectReference").Select(e => Path.Combine(FolderPath, ((string)e.Attribute("Include")).Replace('\\', Path.DirectorySeparatorChar)));
        }

        internal string Setting(string name)
        {
            XElement setting = document.Root.Elements(ns + "PropertyGroup").Elements(ns + name).LastOrDefault();
            return setting == null ? string.Empty : setting.Value;
        }

        /// The host's encoding: major version in the high 16 bits, minor in the low. A project built
        /// for net4x answers 4.0, as the host answers for the .NET Framework 4 projects of its templates.
        private int TargetFrameworkVersion()
        {
            string moniker = Setting("TargetFramework");
            int major = moniker[3] - '0';
            int minor = moniker.Length > 4 && major < 4 ? moniker[4] - '0' : 0;
            return (major << 16) | minor;
        }

        internal IEnumerable<XElement> Items(string parentName)
        {
            return document.Root.Elements(ns + "ItemGroup").Elements()
                .Where(e => itemKinds.Contains(e.Name.LocalName) && (string)e.Element(ns + "DependentUpon") == parentName);
        }

        internal XElement AddItem(string fileName, string parentName)
        {
            string include = fileName.StartsWith(FolderPath) ? fileName.Substring(FolderPath.Length).Replace(Path.DirectorySeparatorChar, '\\') : fileName;
            XElement item = Items(parentName).FirstOrDefault(e => (string)e.Attribute("Include") == include);
            if (item == null)
            {
                string kind = ItemKind(Path.GetExtension(fileName).ToLower());
                item = new XElement(ns + kind, new XAttribute("Include", include));
                if (parentName != null)
                    item.Add(new XElement(ns + "DependentUpon", parentName));
                AddElement(item);
            }
            return item;
        }

        /// The build action the host gives a file it adds, by the file's extension.
        private static string ItemKind(string extension)
        {
            switch (extension)
            {
                case ".cs":
                    return "Compile";
                case ".resx":
                    return "EmbeddedResource";
                default:
                    return "None";
            }
        }

        internal string ItemFilePath(XElement item)
        {
            string include = (string)item.Attribute("Include");
            return Path.IsPathRooted(include) ? include : Path.Combine(FolderPath, include.Replace('\\', Path.DirectorySeparatorChar));
        }

        internal prjBuildAction BuildAction(XElement item)
        {
            return (prjBuildAction)Array.IndexOf(itemKinds, item.Name.LocalName);
        }

        internal void SetBuildAction(XElement item, object buildAction)
        {
            item.Name = ns + itemKinds[Convert.ToInt32(buildAction)];
            changed = true;
        }

        private IEnumerable<XElement> Elements(string kind)
        {
            return document.Root.Elements(ns + "ItemGroup").Elements(ns + kind);
        }

        /// Into the item group that holds elements of the same kind, or a new one at the end.
        private void AddElement(XElement element)
        {
            XElement group = document.Root.Elements(ns + "ItemGroup").FirstOrDefault(g => g.Elements(element.Name).Any());
            if (group == null)
            {
                group = new XElement(ns + "ItemGroup");
                document.Root.Add(group);
            }
            group.Add(element);
            changed = true;
        }

        internal void Save()
        {
            if (!changed)
                return;
            document.Save(path);
            changed = false;
        }

        private static string RelativePath(string fromFolder, string toFile)
        {
            Uri relative = new Uri(fromFolder).MakeRelativeUri(new Uri(toFile));
            return Uri.UnescapeDataString(relative.ToString()).Replace('/', '\\');
        }
    }

    /// One reference of a project; the add-in uses none of its members.
    public class ReferenceEntry : StandInObject, Reference
    {
    }

    /// The items of a project (parentName null) or those nested under one item.
    public class ItemList : StandInObject, ProjectItems
    {
        private readonly ProjectOnDisk project;
        private readonly string parentName;

        internal ItemList(ProjectOnDisk project, string parentName)
        {
            this.project = project;
            this.parentName = parentName;
        }

        public ProjectItem AddFromFile(string FileName)
        {
            return new ItemOnDisk(project, project.AddItem(FileName, parentName));
        }

        public IEnumerator GetEnumerator()
        {
            return project.Items(parentName).Select(e => new ItemOnDisk(project, e)).ToList().GetEnumerator();
        }
    }

    public class ItemOnDisk : StandInObject, ProjectItem
    {
        private readonly ProjectOnDisk project;
        private readonly XElement element;

        internal ItemOnDisk(ProjectOnDisk project, XElement element)
        {
            this.project = project;
            this.element = element;
        }

        public string Name { get { return Path.GetFileName(project.ItemFilePath(element)); } }

        public ProjectItems ProjectItems { get { return new ItemList(project, Name); } }

        /// Only a solution folder's items are projects; a C# project's never are.
        public EnvDTE.Project SubProject { get { return null; } }

        public EnvDTE.Properties Properties
        {
            get
            {
                PropertyTable properties = new PropertyTable();
                properties.Add("BuildAction", () => project.BuildAction(element), value => project.SetBuildAction(element, value));
                return properties;
            }
        }

        public string get_FileNames(short index)
        {
            return project.ItemFilePath(element);
        }
    }

    public class ConfigurationList : StandInObject, ConfigurationManager
    {
        private readonly Configuration active;

        internal ConfigurationList(Configuration active)
        {
            this.active = active;
        }

        public Configuration ActiveConfiguration { get { return active; } }

        public IEnumerator GetEnumerator()
        {
            return new List<Configuration> { active }.GetEnumerator();
        }
    }

    /// The one configuration the stand-in builds, Debug|Any CPU.
    public class DebugConfiguration : StandInObject, Configuration
    {
        private readonly ProjectOnDisk project;

        internal DebugConfiguration(ProjectOnDisk project)
        {
            this.project = project;
        }

        public string ConfigurationName { get { return "Debug"; } }

        public string PlatformName { get { return "Any CPU"; } }

        public bool IsBuildable { get { return true; } }

        public bool IsDeployable { get { return false; } }

        public bool IsRunable { get { return project.Setting("OutputType").EndsWith("Exe"); } }

        public EnvDTE.Properties Properties
        {
            get
            {
                PropertyTable properties = new PropertyTable();
                properties.Add("OutputPath", () => project.Setting("OutputPath"));
                return properties;
            }
        }

        /// The stand-in lists no output groups.
        public OutputGroups OutputGroups { get { return new OutputGroupList(); } }
    }

    public class OutputGroupList : StandInObject, OutputGroups
    {
        public IEnumerator GetEnumerator()
        {
            return new List<OutputGroup>().GetEnumerator();
        }
    }
}
