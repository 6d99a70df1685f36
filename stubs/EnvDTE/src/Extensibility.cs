/*
 * Stand-in for the Extensibility interface that a Visual Studio add-in implements (IDTExtensibility2 and
 * its enums), which no package registry serves. Members, parameters and enum values as the host calls
 * them: the host loads the add-in, calls OnConnection with its DTE2 and the AddIn, and the other methods
 * as it runs and shuts down. Written from IxdevexVs Connect; the enum values are the ones a host passes.
 */
using System;

namespace Extensibility
{
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup = 0,
        ext_cm_Startup = 1
    }

    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1
    }

    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}
