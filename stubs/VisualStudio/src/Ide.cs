/*
 * Stand-in for Visual Studio 2010 as the host of the add-in (see stubs/README.md): the DTE2 object that
 * the host hands to OnConnection, with the members that IxdevexVs Connect and Ixdevex.Ide IdeVisualStudio call. It
 * holds one solution (SolutionOnDisk), runs the commands File.SaveAll and File.OpenFile, keeps the
 * add-in's named commands, and answers the Tools/Options page Environment/ProjectsAndSolution.
 * Everything it hands out is a MarshalByRefObject that lives in the host's application domain, as
 * Visual Studio's objects do, since the add-in runs the generator in an application domain of its own.
 * Only this root object keeps the default remoting lease: the add-in renews it (Connect.AddinStarter).
 */
using System;
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using EnvDTE80;

namespace VisualStudioStandIn
{
    public class Ide : MarshalByRefObject, DTE2
    {
        private readonly BuildEventSource events = new BuildEventSource();
        private readonly SolutionOnDisk solution;
        private readonly CommandTable commands = new CommandTable();
        private readonly OptionsTable options;
        private readonly List<string> openDocuments = new List<string>();

        /// projectsLocation is the default folder for new projects (Tools/Options, Projects and Solutions).
        public Ide(string projectsLocation)
        {
            solution = new SolutionOnDisk(events);
            options = new OptionsTable(projectsLocation);
        }

        public string Version { get { return "10.0"; } }

        public vsIDEMode Mode { get { return vsIDEMode.vsIDEModeDesign; } }

        public OptionsPages Properties { get { return options; } }

        public Solution Solution { get { return solution; } }

        public Events Events { get { return events; } }

        public Commands Commands { get { return commands; } }

        /// The files opened by File.OpenFile, in order: there is no editor to show them in.
        public IList<string> OpenDocuments { get { return openDocuments.AsReadOnly(); } }

        public void ExecuteCommand(string CommandName, string CommandArgs = "")
        {
            switch (CommandName)
            {
                case "File.SaveAll":
                    solution.SaveAll();
                    break;
                case "File.OpenFile":
                    string path = CommandArgs.Trim().Trim('"');
                    if (!File.Exists(path))
                        throw new FileNotFoundException("File.OpenFile: no such file", path);
                    openDocuments.Add(path);
                    break;
                default:
                    throw new ArgumentException("Command \"" + CommandName + "\" is not available.", "CommandName");
            }
        }
    }

    /// Lives as long as the host: the add-in's application domain keeps proxies to these for a whole session.
    public abstract class StandInObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// The add-in as the host registered it; ProgID is the add-in class's full name (IxdevexVs.Connect).
    public class AddInEntry : StandInObject, AddIn
    {
        private readonly string progId;

        public AddInEntry(string progId)
        {
            this.progId = progId;
        }

        public string ProgID { get { return progId; } }
    }

    public class CommandTable : StandInObject, Commands2
    {
        private readonly Dictionary<string, CommandEntry> commands = new Dictionary<string, CommandEntry>();

        public Command AddNamedCommand2(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton, object Bitmap, ref object[] ContextUIGUIDs, int vsCommandStatusValue, int CommandStyleFlags, vsCommandControlType ControlType)
        {
            string fullName = AddInInstance.ProgID + "." + Name;
            if (commands.ContainsKey(fullName))
                throw new ArgumentException("A command named " + fullName + " already exists.", "Name");
            CommandEntry command = new CommandEntry(fullName);
            commands.Add(fullName, command);
            return command;
        }

        /// The named command; ArgumentException if the host holds none of that name.
        public Command Item(object index)
        {
            CommandEntry command;
            if (!commands.TryGetValue((string)index, out command))
                throw new ArgumentException("No command named " + index, "index");
            return command;
        }
    }

    public class CommandEntry : StandInObject, Command
    {
        private readonly string name;

        internal CommandEntry(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } }
    }

    /// Tools/Options: only the page Environment/ProjectsAndSolution, with ProjectsLocation.
    public class OptionsTable : StandInObject, OptionsPages
    {
        private readonly PropertyTable projectsAndSolution = new PropertyTable();

        internal OptionsTable(string projectsLocation)
        {
            projectsAndSolution.Add("ProjectsLocation", () => projectsLocation);
        }

        public Properties this[string Category, string PageName]
        {
            get
            {
                if (Category == "Environment" && PageName == "ProjectsAndSolution")
                    return projectsAndSolution;
                throw new ArgumentException("No options page " + Category + "/" + PageName);
            }
        }
    }
}
