using System;
using System.Threading;
using System.ServiceProcess;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Server
    {
        #region Internal

        // The name of the Windows service of Ixdevex on each server host.
        private const string ServiceName = "Ixdevex";

        // The state shown when the service can't be inspected on the host (no such service, host
        // unreachable, or no service control on this platform).
        private const string NotFoundStateName = "Not found";

        // How often the inspector refreshes the status of the domain's servers, and how long a
        // start or stop is awaited.
        private const int InspectionPeriod = 5000;
        private static readonly TimeSpan ServiceTimeout = TimeSpan.FromSeconds(30);

        // Run-time only, not persisted: the last inspected status of the service.
        private ServiceControllerStatus serviceControllerStatus = 0;
        private string serviceStateName = NotFoundStateName;

        // The status inspector, shared by all the views that show servers.
        private static readonly object inspectorLock = new object();
        private static Timer statusInspector = null;
        private static int inspectorUsers = 0;

        private static void InspectStatus()
        {
            foreach (Server server in The.Domain.Servers)
                server.UpdateStatus();
        }

        /// <summary>
        /// Reads the status of the Ixdevex service on this server's host.  A service that can't be
        /// inspected gets the state "Not found"; views of the server are refreshed on a change.
        /// </summary>
        internal void UpdateStatus()
        {
            ServiceControllerStatus status;
            string stateName;
            try
            {
                using (ServiceController controller = new ServiceController(ServiceName, HostName))
                {
                    status = controller.Status;
                    stateName = status.ToString();
                }
            }
            catch (Exception)
            {
                status = 0;
                stateName = NotFoundStateName;
            }

            if (status != serviceControllerStatus || stateName != serviceStateName)
            {
                serviceControllerStatus = status;
                serviceStateName = stateName;
                OnModified();
            }
        }

        internal void StartService(UserInterface ui)
        {
            ControlService(ui, true);
        }

        internal void StopService(UserInterface ui)
        {
            ControlService(ui, false);
        }

        private void ControlService(UserInterface ui, bool start)
        {
            string action = start ? "start" : "stop";
            try
            {
                ui.SetStatus(string.Format("Waiting for the Ixdevex service on {0} to {1}", HostName, action), 0);
                using (ServiceController controller = new ServiceController(ServiceName, HostName))
                {
                    if (start)
                    {
                        controller.Start();
                        controller.WaitForStatus(ServiceControllerStatus.Running, ServiceTimeout);
                    }
                    else
                    {
                        controller.Stop();
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, ServiceTimeout);
                    }
                }
                ui.SetStatus(string.Format("The Ixdevex service on {0} is {1}", HostName, start ? "running" : "stopped"), 100);
            }
            catch (Exception ex)
            {
                ui.SetStatus(string.Empty, 100);
                ui.Warn("Could not {0} the Ixdevex service on {1}:\n\n{2}", action, HostName, ex.Message);
            }
            UpdateStatus();
        }

        /// <summary>
        /// Inspects the status of the domain's servers at once: through the inspector when it runs,
        /// otherwise on a worker thread.
        /// </summary>
        internal static void InspectStatusNow()
        {
            lock (inspectorLock)
            {
                if (statusInspector != null)
                {
                    statusInspector.Change(0, InspectionPeriod);
                    return;
                }
            }
            Session.ActiveSession.CallConcurrent(InspectStatus);
        }

        #endregion

        #region Public

        public ServiceControllerStatus ServiceControllerStatus
        {
            get { return serviceControllerStatus; }
        }

        public string ServiceStateName
        {
            get { return serviceStateName; }
        }

        /// <summary>
        /// Starts inspecting the status of the domain's servers periodically; each call must be
        /// matched by a call to StopStatusInspector.
        /// </summary>
        public static void StartStatusInspector()
        {
            lock (inspectorLock)
            {
                if (inspectorUsers++ == 0)
                    statusInspector = Session.ActiveSession.CallPeriodic(InspectStatus, 0, InspectionPeriod);
            }
        }

        public static void StopStatusInspector()
        {
            lock (inspectorLock)
            {
                if (inspectorUsers > 0 && --inspectorUsers == 0)
                {
                    statusInspector.Dispose();
                    statusInspector = null;
                }
            }
        }

        #endregion
    }
}
