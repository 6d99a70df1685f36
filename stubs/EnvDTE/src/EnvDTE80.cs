/*
 * Stand-in for the EnvDTE80 automation interfaces of Visual Studio, written from their callers in Ixdevex.Ide
 * IdeVisualStudio and IxdevexVs Connect: only the members they call, named as in the real interfaces.
 * stubs/VisualStudio implements them.
 */
using EnvDTE;

namespace EnvDTE80
{
    /// The top-level automation object of the host.
    public interface DTE2
    {
        string Version { get; }
        vsIDEMode Mode { get; }
        OptionsPages Properties { get; }
        Solution Solution { get; }
        Events Events { get; }
        Commands Commands { get; }
        void ExecuteCommand(string CommandName, string CommandArgs = "");
    }

    public interface Solution2 : Solution
    {
    }

    public interface SolutionBuild2 : SolutionBuild
    {
    }

    public interface Commands2 : Commands
    {
        Command AddNamedCommand2(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton, object Bitmap, ref object[] ContextUIGUIDs, int vsCommandStatusValue, int CommandStyleFlags, vsCommandControlType ControlType);
    }
}
