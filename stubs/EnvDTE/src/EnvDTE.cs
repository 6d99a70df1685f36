/*
 * Stand-in for the EnvDTE automation interfaces of Visual Studio (namespace EnvDTE), written from their
 * callers in Ixdevex.Ide IdeVisualStudio and IxdevexVs Connect: only the members they call, with the names, parameter
 * types and enum values of the real interfaces. Visual Studio's own objects implement them; here
 * stubs/VisualStudio implements them over solution and project files on disk.
 */
using System;
using System.Collections;

namespace EnvDTE
{
    public enum vsIDEMode
    {
        vsIDEModeDesign = 1
    }

    public enum vsBuildScope
    {
        vsBuildScopeSolution = 1
    }

    public enum vsBuildAction
    {
        vsBuildActionBuild = 1,
        vsBuildActionRebuildAll = 2
    }

    [Flags]
    public enum vsCommandStatus
    {
        vsCommandStatusSupported = 1,
        vsCommandStatusEnabled = 2
    }

    public enum vsCommandStatusTextWanted
    {
        vsCommandStatusTextWantedNone = 0
    }

    public enum vsCommandExecOption
    {
        vsCommandExecOptionDoDefault = 0
    }

    public enum vsCommandStyle
    {
        vsCommandStylePictAndText = 3
    }

    public enum vsCommandControlType
    {
        vsCommandControlTypeButton = 2
    }

    public delegate void _dispBuildEvents_OnBuildProjConfigDoneEventHandler(string Project, string ProjectConfig, string Platform, string SolutionConfig, bool Success);

    public delegate void _dispBuildEvents_OnBuildDoneEventHandler(vsBuildScope Scope, vsBuildAction Action);

    /// The pages of Tools/Options.  The automation model reads one page as the parameterised property
    /// DTE.Properties[Category, PageName]; C# spells that as this indexer.
    public interface OptionsPages
    {
        Properties this[string Category, string PageName] { get; }
    }

    public interface Properties : IEnumerable
    {
        Property Item(object index);
    }

    public interface Property
    {
        string Name { get; }
        object Value { get; set; }
    }

    public interface Solution
    {
        string FullName { get; }
        Projects Projects { get; }
        SolutionBuild SolutionBuild { get; }
        void Create(string Destination, string Name);
        void Close(bool SaveFirst = false);
        Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive = false);
    }

    public interface Projects : IEnumerable
    {
    }

    public interface Project
    {
        string Name { get; }
        string FullName { get; }
        string FileName { get; }
        Properties Properties { get; }
        ProjectItems ProjectItems { get; }
        ConfigurationManager ConfigurationManager { get; }
        /// The language-specific project object (VSLangProj80.VSProject2 for a C# project).
        object Object { get; }
    }

    public interface ProjectItems : IEnumerable
    {
        ProjectItem AddFromFile(string FileName);
    }

    public interface ProjectItem
    {
        string Name { get; }
        ProjectItems ProjectItems { get; }
        Project SubProject { get; }
        Properties Properties { get; }
        string get_FileNames(short index);
    }

    public interface ConfigurationManager : IEnumerable
    {
        Configuration ActiveConfiguration { get; }
    }

    public interface Configuration
    {
        string ConfigurationName { get; }
        string PlatformName { get; }
        bool IsBuildable { get; }
        bool IsDeployable { get; }
        bool IsRunable { get; }
        Properties Properties { get; }
        OutputGroups OutputGroups { get; }
    }

    public interface OutputGroups : IEnumerable
    {
    }

    public interface OutputGroup
    {
        string DisplayName { get; }
        string CanonicalName { get; }
        string Description { get; }
        int FileCount { get; }
        object FileNames { get; }
        object FileURLs { get; }
    }

    public interface SolutionBuild
    {
        void Build(bool WaitForBuildToFinish = false);
        int LastBuildInfo { get; }
    }

    public interface Events
    {
        BuildEvents BuildEvents { get; }
    }

    public interface BuildEvents
    {
        event _dispBuildEvents_OnBuildProjConfigDoneEventHandler OnBuildProjConfigDone;
        event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;
    }

    /// The add-in as the host knows it; ProgID prefixes the names of its commands.
    public interface AddIn
    {
        string ProgID { get; }
    }

    public interface Commands
    {
    }

    public interface Command
    {
        string Name { get; }
    }

    public interface IDTCommandTarget
    {
        void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText);
        void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled);
    }
}
