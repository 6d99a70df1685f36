/*
 * Supplies default tuning values for the library: request and context lifetimes, viewer and server
 * thread counts, timeouts and retries, propagation batching, database defaults, data class column
 * sizes, and message and buffer limits. A single static Settings instance, created when the type
 * is first used, holds the values in instance fields, and each static property reads from it. No
 * property has a setter, so callers see the initial field values throughout. Two properties are
 * computed from other fields rather than stored.
 */
namespace Ixdevex
{
	class Settings
	{
		// Settings class for Ixdevex 
		//
		// All initial values are defaults.

		// Current state is read-only

		static Settings currentSettings = new Settings();

		// Class access

		static Settings CurrentSettings { get { return currentSettings; } }

		// General

		internal static int OpenContextLifetime { get { return CurrentSettings.openContextLifetime; } }
		internal static int RequestResponseTimeout { get { return CurrentSettings.requestResponseTimeout; } }
		/// <summary>
		/// Unlike its neighbours, this property is public, so code outside the assembly can read
		/// the request state expiry.
		/// </summary>
		public static int RequestStateExpiry { get { return CurrentSettings.requestStateExpiry; } }

		// Viewer

		internal static int ViewerServiceThreads { get { return CurrentSettings.viewerServiceThreads; } }
		/// <summary>
		/// This value is derived rather than stored: with the defaults it is 20 * 1000 * 2 * 2 =
		/// 80000, so changing openContextLifetime or viewerServiceThreads also changes this
		/// timeout.
		/// </summary>
		internal static int ViewerServiceTimeout { get { return CurrentSettings.openContextLifetime * CurrentSettings.viewerServiceThreads * 2; } }
		internal static int ViewerStandardTimeout { get { return CurrentSettings.viewerStandardTimeout; } }
		internal static int ViewerStandardRetries { get { return CurrentSettings.viewerStandardRetries; } }

		// Server

		internal static int ServerReceiverThreads { get { return CurrentSettings.serverReceiverThreads; } }
		internal static int ServerSenderThreads { get { return CurrentSettings.serverSenderThreads; } }
		internal static int ServerStandardTimeout { get { return CurrentSettings.serverStandardTimeout; } }
		internal static int ServerStoppingTimeout { get { return CurrentSettings.serverStoppingTimeout; } }
		/// <summary>
		/// This is also derived from openContextLifetime: with the defaults it is 20 * 1000 * 20 =
		/// 400000, so the session activity timeout is always twenty open context lifetimes.
		/// </summary>
		internal static int ServerSessionActivityTimeout { get { return CurrentSettings.openContextLifetime * 20; } }
		internal static int ServerStopDelay { get { return CurrentSettings.serverStopDelay; } }

		// Propagation

		internal static int ViewerStartPingTimeout { get { return CurrentSettings.viewerStartPingTimeout; } }
		internal static int PropagatorInterval { get { return CurrentSettings.propagatorInterval; } }
		internal static int PropagatorDelay { get { return CurrentSettings.propagatorDelay; } }

		// Database

		internal static int DatabaseDefaultTimeout { get { return CurrentSettings.databaseDefaultTimeout; } }
		internal static int DatabaseDefaultRetries { get { return CurrentSettings.databaseDefaultRetries; } }
		internal static int DatabaseDefaultLockingTimeout { get { return CurrentSettings.databaseDefaultLockingTimeout; } }
		internal static int DatabaseDefaultLockingRetries { get { return CurrentSettings.databaseDefaultLockingRetries; } }
		internal static bool DatabaseUseNativeTxns { get { return CurrentSettings.databaseUseNativeTxns; } }

		// Loader

		internal static int DataClassDefaultTextLength { get { return CurrentSettings.dataClassDefaultTextLength; } }
		internal static int DataClassDefaultPrecision { get { return CurrentSettings.dataClassDefaultPrecision; } }
		internal static int DataClassDefaultScale { get { return CurrentSettings.dataClassDefaultScale; } }

		// Remoting

		internal static int DbWorkerMaxParameters { get { return CurrentSettings.dbWorkerMaxParameters; } }
		internal static int MessageMaxLength { get { return CurrentSettings.messageMaxLength; } }

		// UI

		internal static int ServerStatusUpdateInterval { get { return CurrentSettings.serverStatusUpdateInterval; } }

		// Utility

		internal static int LoggerBufferCapacity { get { return CurrentSettings.loggerBufferCapacity; } }


		// Fields

		int openContextLifetime = 20 * 1000;
		int requestResponseTimeout = 5 * 60 * 1000;
		int requestStateExpiry = 10 * 1000;

		/// <summary>
		/// Two viewer service threads; this count is also doubled into ViewerServiceTimeout.
		/// </summary>
		int viewerServiceThreads = 2;
		int viewerStandardTimeout = 3 * 1000;
		int viewerStandardRetries = 3;

		int serverReceiverThreads = 4;
		int serverSenderThreads = 4;
		int serverStandardTimeout = 3 * 1000;
		int serverStoppingTimeout = 200; // if this is too short, sometimes the stop is aborted
		int serverStopDelay = 3 * 1000;		// how long to wait for channels to quiesce when stopping

		int viewerStartPingTimeout = 5 * 1000;
		int propagatorInterval = 500;  // interval non-zero gives a batching effect for multiple change notifications
		int propagatorDelay = 50;  // propagation delay gives a batching effect for sequential propagations

		/// <summary>
		/// The database timeouts are written as a plain 30, without the 1000 factor used by the
		/// other timeouts in this class.
		/// </summary>
		int databaseDefaultTimeout = 30;
		int databaseDefaultRetries = 2;

		int databaseDefaultLockingTimeout = 30;
		int databaseDefaultLockingRetries = 3;

		bool databaseUseNativeTxns = false;

		int dataClassDefaultTextLength = 1000;
		/// <summary>
		/// Default numeric precision and scale for data classes: 19 digits in total, with 2 after
		/// the point.
		/// </summary>
		int dataClassDefaultPrecision = 19;
		int dataClassDefaultScale = 2;

		int dbWorkerMaxParameters = 8;
		/// <summary>
		/// 5 * 1000 * 1000 gives 5000000, the value MessageMaxLength returns.
		/// </summary>
		int messageMaxLength = 5 * 1000 * 1000;

		int serverStatusUpdateInterval = 3 * 1000;

		int loggerBufferCapacity = 500;
	}
}
