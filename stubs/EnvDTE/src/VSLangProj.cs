/*
 * Stand-in for the VSLangProj automation interfaces of Visual Studio (C# and VB projects), written from
 * their callers in Ixdevex.Ide IdeVisualStudio: only the members it calls, named and numbered as in the real ones.
 * stubs/VisualStudio implements them.
 */
namespace VSLangProj
{
    public enum prjBuildAction
    {
        prjBuildActionNone = 0,
        prjBuildActionCompile = 1,
        prjBuildActionContent = 2,
        prjBuildActionEmbeddedResource = 3
    }

    public interface References
    {
        Reference Add(string bstrPath);
        Reference AddProject(EnvDTE.Project pProject);
    }

    /// One reference of a project; its callers use none of its members.
    public interface Reference
    {
    }
}
