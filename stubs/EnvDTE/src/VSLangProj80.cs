/*
 * Stand-in for the VSLangProj80 automation interface of Visual Studio, written from its caller Ixdevex.Ide
 * IdeVisualStudio: only the member it calls. stubs/VisualStudio implements it.
 */
namespace VSLangProj80
{
    /// What EnvDTE.Project.Object is for a C# project.
    public interface VSProject2
    {
        VSLangProj.References References { get; }
    }
}
