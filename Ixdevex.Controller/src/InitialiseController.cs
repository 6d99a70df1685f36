/*
 * Registers the executing assembly as the controller module, then wires session-wide handlers once
 * InitController is called with the session. Subscriptions cover session ending, layout adoption
 * and, only when a development environment is present, project build completion. That environment
 * and the current session thread context are kept in static fields that the handlers share. When
 * the session ends, the layout handler is detached and the environment is disposed.
 */
using System;
using System.Reflection;

namespace Ixdevex.Controller
{
    /// <summary>
    /// Registers this assembly and the event handlers the controller needs.
    /// </summary>
    public static class InitialiseController
    {
        #region init

        /// <summary>
        /// Set only when a development environment exists, and passed on to the build handler with
        /// that environment.
        /// </summary>
        private static SessionThreadContext ideContext;
        private static IDevelopmentEnvironment ide;

        static InitialiseController()
        {
            AssemblyCache.Add(Assembly.GetExecutingAssembly(), ModuleType.Controller);
        }

        /// <summary>
        /// Adds necessary event handlers.
        /// </summary>
        /// <param name="session">This instance's session object which provides events relating to the session life cycle</param>
        public static void InitController(Session session)
        {
            session.SessionEnding += new EventHandler(session_SessionEnding);
            Layout.ItsObjectClass.InstanceAdopted += new LinkageEventHandler(Layout_InstanceAdopted);
            ide = ExecutionContext.DevelopmentEnvironment;
            if (ide != null)
            {
                ideContext = Session.SessionThreadContext;
                ide.ProjectBuildDone += new BuildEventHandler(Ide_ProjectBuildDone);
            }
        }
        #endregion // init

        #region Event handler "session_SessionEnding". To tidy up when the session closes.

        private static void session_SessionEnding(object sender, EventArgs e)
        {
            // A new delegate for the same static method compares equal, so this removes the one
            // added at initialisation.
            Layout.ItsObjectClass.InstanceAdopted -= new LinkageEventHandler(Layout_InstanceAdopted);
            if (ide != null) ((IDisposable)ide).Dispose();
        }
        #endregion // Event handler "session_SessionEnding"

        #region Event handler "Layout_InstanceAdopted". To check layouts are set up

        private static void Layout_InstanceAdopted(object sender, LinkageEventArgs args)
        {
            Layout l = (Layout)args.Containee;
            // Placements are generated only for layouts adopted with none, so existing placements
            // are left untouched.
            if (l.Placements.Count == 0)
                LayoutOperations.ExecuteUpdatePlacementsCore(l);
        }
        #endregion // Event handler "Layout_InstanceAdopted"

        #region Event handler "Ide_ProjectBuildDone"

        private static void Ide_ProjectBuildDone(object sender, ProjectBuildEventArgs args)
        {
            Package.ProjectBuildDone(ideContext, ide, args);
        }
        #endregion // Event handler "Ide_ProjectBuildDone"
    }
}
