/*
 * An example host of the add-in (see stubs/README.md): it plays Visual Studio with the stand-in
 * (stubs/VisualStudio). It loads IxdevexVs Connect as Visual Studio would: OnConnection with the host's
 * DTE2 and the add-in's entry, then the command IxdevexVs.Connect.IxdevexVs through QueryStatus and
 * Exec. Exec starts the generator in an application domain of its own, with the IDE object over the
 * stand-in, and returns at once; its thread is a foreground thread, so the program ends when the
 * generator's window is closed and that domain is unloaded.
 *   mono AddInHost.exe [projects folder]     (MONO_IOMAP=all; the profile last used connects)
 */
using System;
using System.IO;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using IxdevexVs;
using VisualStudioStandIn;

namespace AddInHost
{
    public static class Host
    {
        public const string CommandName = "IxdevexVs.Connect.IxdevexVs";

        static void Main(string[] args)
        {
            // The folder of new projects, as Tools/Options, Projects and Solutions gives it.
            string projectsLocation = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "Ixdevex Projects");
            Directory.CreateDirectory(projectsLocation);
            Start(new Ide(projectsLocation));
        }

        /// Connects the add-in to the host and runs its command, which starts the generator.
        public static void Start(DTE2 ide)
        {
            Connect connect = new Connect();
            Array custom = new object[0];
            connect.OnConnection(ide, ext_ConnectMode.ext_cm_AfterStartup, new AddInEntry(typeof(Connect).FullName), ref custom);

            vsCommandStatus status = 0;
            object commandText = null;
            connect.QueryStatus(CommandName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref commandText);
            if ((status & vsCommandStatus.vsCommandStatusEnabled) == 0)
                throw new InvalidOperationException("The command " + CommandName + " is not enabled.");

            object varIn = null, varOut = null;
            bool handled = false;
            connect.Exec(CommandName, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            if (!handled)
                throw new InvalidOperationException("The add-in did not run " + CommandName + ".");
        }
    }
}
