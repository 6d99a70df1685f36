/*
 * Startup begins when the static constructor registers this assembly in AssemblyCache as
 * DesktopUi, which happens once before the class is first used. InitUserInterface then runs the
 * Login operation with the current user's credentials and exits the UI with the result's message
 * unless the result is Commit. After a valid login it registers resource images, creates a window
 * and fills its navigation, content, controls and status bar panes before showing it.
 */
using System.Reflection;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public static class InitialiseUserInterface
    {
        static InitialiseUserInterface()
        {
            AssemblyCache.Add(Assembly.GetExecutingAssembly(), ModuleType.DesktopUi);
        }

        public static void InitUserInterface(DesktopUserInterface ui, string title)
        {
            Operation loginOperation = Ixdevex.Operation.Login;
            ExecutionResult loginResult = loginOperation.Execute(null, null, new object[] { Credentials.CurrentUserCredentials() });
            
            // Any result action other than Commit ends startup here, so no window is ever created.
            if (loginResult.ResultAction != ResultAction.Commit)
            {
                ui.Exit(loginResult.SimpleMessage);
                return;
            }

            PWindow.AddResourceImages(Ixdevex.Desktop.Properties.Resources.ResourceManager);

            Assembly callingAssembly = Assembly.GetCallingAssembly();
            string assemblyName = callingAssembly.GetName().Name;

            PWindow window = (PWindow)ui.CreateWindow("ixdevex", title);
            window.Show(The.Domain, The.Domain.Class.Layouts[1, "DomainTree"], "navigation");
            if (ExecutionContext.IsAddIn) window.Show(The.Domain.FindStartupEnvironment(), "content");
            else window.Show(The.Domain.Servers, "content");
            window.Show(The.Domain, The.Domain.Class.Layouts[1, "MainControls"], "controls");
            window.Show(The.Domain, Layout.StatusStrip, "status bar");
            window.SetIcon("Plogo.ico");
            ui.ShowWindow(window);
        }
    }
}
