/*
 * Part of the stand-in for Visual Studio (see stubs/README.md): the open solution. Create names it,
 * AddFromTemplate makes a project from a .vstemplate (its project file copied with $projectname$ and
 * $safeprojectname$ replaced) and writes it, SaveAll (the command File.SaveAll) writes the .sln and
 * every changed project file, and the build runs `dotnet build` on each project, those referenced
 * first, raising the build events with each project's success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using EnvDTE;
using EnvDTE80;

namespace VisualStudioStandIn
{
    public class SolutionOnDisk : StandInObject, Solution2
    {
        private const string CSharpProjectType = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        private readonly List<ProjectOnDisk> projects = new List<ProjectOnDisk>();
        private readonly SolutionBuilder builder;
        private string fullName = string.Empty;

        internal SolutionOnDisk(BuildEventSource events)
        {
            builder = new SolutionBuilder(this, events);
        }

        public string FullName { get { return fullName; } }

        public Projects Projects { get { return new ProjectList(projects); } }

        public SolutionBuild SolutionBuild { get { return builder; } }

        internal string FolderPath { get { return Path.GetDirectoryName(fullName); } }

        internal IList<ProjectOnDisk> ProjectFiles { get { return projects; } }

        public void Create(string Destination, string Name)
        {
            projects.Clear();
            fullName = Path.Combine(Destination, Name + ".sln");
        }

        public void Close(bool SaveFirst = false)
        {
            if (SaveFirst)
                SaveAll();
            projects.Clear();
            fullName = string.Empty;
        }

        public EnvDTE.Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive = false)
        {
            if (Exclusive)
                Close(false);
            XDocument template = XDocument.Parse(File.ReadAllText(FileName));
            XNamespace ns = template.Root.Name.Namespace;
            XElement content = template.Root.Element(ns + "TemplateContent").Element(ns + "Project");
            string templateFolder = Path.GetDirectoryName(FileName);
            string safeName = Regex.Replace(ProjectName, @"[^\w.]", "_");

            Directory.CreateDirectory(Destination);
            string projectFile = Path.Combine(Destination, ProjectName + Path.GetExtension((string)content.Attribute("File")));
            CopyFromTemplate(Path.Combine(templateFolder, (string)content.Attribute("File")), projectFile, content, ProjectName, safeName);
            // Only ProjectItem elements directly under Project are copied; the host's template
            // engine also copies the items inside Folder elements and creates those folders.
            foreach (XElement item in content.Elements(ns + "ProjectItem"))
            {
                string target = (string)item.Attribute("TargetFileName") ?? item.Value;
                CopyFromTemplate(Path.Combine(templateFolder, item.Value), Path.Combine(Destination, target), item, ProjectName, safeName);
            }

            ProjectOnDisk project = new ProjectOnDisk(projectFile, this);
            projects.Add(project);
            return project;
        }

        private static void CopyFromTemplate(string source, string target, XElement element, string projectName, string safeName)
        {
            string text = File.ReadAllText(source);
            // Only $projectname$ and $safeprojectname$ are replaced, unlike the host, which also
            // fills template parameters such as $guid1$ and $year$.
            if ((string)element.Attribute("ReplaceParameters") == "true")
                text = text.Replace("$projectname$", projectName).Replace("$safeprojectname$", safeName);
            File.WriteAllText(target, text);
        }

        internal void SaveAll()
        {
            if (string.IsNullOrEmpty(fullName))
                return;
            foreach (ProjectOnDisk project in projects)
                project.Save();

            StringBuilder sln = new StringBuilder();
            sln.AppendLine();
            sln.AppendLine("Microsoft Visual Studio Solution File, Format Version 11.00");
            sln.AppendLine("# Visual Studio 2010");
            foreach (ProjectOnDisk project in projects)
            {
                sln.AppendFormat("Project(\"{0}\") = \"{1}\", \"{2}\", \"{3}\"", CSharpProjectType, project.Name, project.UniqueName, project.ProjectGuid).AppendLine();
                sln.AppendLine("EndProject");
            }
            sln.AppendLine("Global");
            sln.AppendLine("\tGlobalSection(SolutionConfigurationPlatforms) = preSolution");
            sln.AppendLine("\t\tDebug|Any CPU = Debug|Any CPU");
            sln.AppendLine("\tEndGlobalSection");
            sln.AppendLine("\tGlobalSection(ProjectConfigurationPlatforms) = postSolution");
            foreach (ProjectOnDisk project in projects)
            {
                sln.AppendFormat("\t\t{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU", project.ProjectGuid).AppendLine();
                sln.AppendFormat("\t\t{0}.Debug|Any CPU.Build.0 = Debug|Any CPU", project.ProjectGuid).AppendLine();
            }
            sln.AppendLine("\tEndGlobalSection");
            sln.AppendLine("EndGlobal");
            Directory.CreateDirectory(FolderPath);
            File.WriteAllText(fullName, sln.ToString(), Encoding.UTF8);
        }
    }

    public class ProjectList : StandInObject, Projects
    {
        private readonly List<ProjectOnDisk> projects;

        internal ProjectList(IEnumerable<ProjectOnDisk> projects)
        {
            this.projects = new List<ProjectOnDisk>(projects);
        }

        public IEnumerator GetEnumerator()
        {
            return projects.GetEnumerator();
        }
    }

    /// Builds like the host: saves everything, then each project after the projects it references.
    public class SolutionBuilder : StandInObject, SolutionBuild2
    {
        private readonly SolutionOnDisk solution;
        private readonly BuildEventSource events;
        private int lastBuildInfo;

        internal SolutionBuilder(SolutionOnDisk solution, BuildEventSource events)
        {
            this.solution = solution;
            this.events = events;
        }

        /// The number of projects that failed in the last build.
        public int LastBuildInfo { get { return lastBuildInfo; } }

        /// The build runs to its end before Build returns, whatever WaitForBuildToFinish says.
        public void Build(bool WaitForBuildToFinish = false)
        {
            solution.SaveAll();
            int failed = 0;
            foreach (ProjectOnDisk project in BuildOrder())
            {
                bool success = BuildProject(project.FullName);
                if (!success)
                    failed++;
                events.RaiseProjConfigDone(project.UniqueName, "Debug", "Any CPU", "Debug", success);
            }
            lastBuildInfo = failed;
            events.RaiseBuildDone(vsBuildScope.vsBuildScopeSolution, vsBuildAction.vsBuildActionBuild);
        }

        private List<ProjectOnDisk> BuildOrder()
        {
            List<ProjectOnDisk> order = new List<ProjectOnDisk>();
            List<ProjectOnDisk> waiting = new List<ProjectOnDisk>(solution.ProjectFiles);
            while (waiting.Count > 0)
            {
                ProjectOnDisk next = waiting.FirstOrDefault(p => p.ReferencedProjectFiles().All(f => !waiting.Any(w => SamePath(w.FullName, f))));
                next = next ?? waiting[0];
                waiting.Remove(next);
                order.Add(next);
            }
            return order;
        }

        private static bool SamePath(string a, string b)
        {
            return string.Compare(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase) == 0;
        }

        private static bool BuildProject(string projectFile)
        {
            // Each project gets its own dotnet build process, where the host builds with MSBuild
            // inside its own process; success here is only the process's exit code.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "build \"" + projectFile + "\" -c Debug -nologo -v:minimal");
            start.UseShellExecute = false;
            start.WorkingDirectory = Path.GetDirectoryName(projectFile);
            using (System.Diagnostics.Process build = System.Diagnostics.Process.Start(start))
            {
                build.WaitForExit();
                return build.ExitCode == 0;
            }
        }
    }
}
