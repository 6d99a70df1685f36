/*
 * Runs the generator session from start to finish on the calling thread. It points Ixdevex at
 * the folder of its own assembly, then starts a session with the desktop interface and wires up
 * the controller and the GUI. It then blocks on a Sync object, which the session signals when it
 * ends, so Main returns only after the user closes the generator.
 */
using System;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Threading;
using Ixdevex;
using Ixdevex.Controller;
using Ixdevex.Desktop;
using Ixdevex.UI.Desktop;
using Ixdevex.Util;

namespace IxdevexVs
{
    /// <summary>
    /// Program start-up class.
    /// </summary>
    public class StartUp
    {
        /// <summary>
        /// This method is called automatically when the program is started.
        /// It is responsible for configuring the session and firing up the
        /// user interface.
        /// </summary>
        [STAThread]
        internal static void Main(string[] args)
        {
            Logger.LoggerLevel = TraceLevel.Info;

            Assembly ixdevexDll = typeof(Persistent).Assembly;
            Ixdevex.ExecutionContext.IxdevexFolder = Path.GetDirectoryName(ixdevexDll.Location);

            Sync sync = new Sync();
            DesktopUserInterface userInterface = new DesktopUserInterface();

            try
            {
                // Connect passes an empty array, so from the menu command the model path is always
                // null.
                string modelFilePath = args.Length > 0 ? args[0] : null;

                Session session = DbaSession.StartNewSession(userInterface, ixdevexDll, modelFilePath);
                // A null session means startup ended without one, so no controller or GUI is
                // created.
                if (session == null) return;
                // This must be set before the GUI starts, or sync.Wait below would never be
                // released.
                session.EndSessionSync = sync;

                // Initialise the Controller.
                InitialiseController.InitController(session);

                // Configure the GUI.
                InitialiseUserInterface.InitUserInterface(userInterface, "Ixdevex Generator");
            }
            catch (OperationCanceledException)
            {
                // A cancellation ends startup quietly, with no error dialog.
                return;
            }
            catch (Exception e)
            {
                userInterface.ReportError("Could not start the Ixdevex Generator add-in",
                    Utl.ExceptionText(e, true));
                userInterface.Exit(null);
                return;
            }

            sync.Wait();

            // Wait for the gui to close the windows.
            Thread.Sleep(100);
        }
    }
}
