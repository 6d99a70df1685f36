using System;
using System.Threading;
using System.Reflection;
using System.IO;

namespace Ixdevex {
  /// <summary>
  /// ExecutionContext is a static class describing the current environment, as well as other
  /// static parameters of current Ixdevex sessions.
  /// </summary>

  public static class ExecutionContext {

    //
    // State
    //

    internal enum Locations { StandAlone, Server, Viewer, Configurator };
    private static Locations location = Locations.StandAlone;

    private static string ixdevexFolder ;

    private static bool isUnix = (System.Environment.OSVersion.Platform == PlatformID.Unix);

    private static int runTime = 0;

    private static IDevelopmentEnvironment developmentEnvironment;

    private static string executingFrameworkVersion;

    //
    // Public
    //


    /// <summary>
    /// True only if a Ixdevex instance in this application is communicating with
    /// no other Ixdevex instance or service (executable) but itself.
    /// </summary>

    public static bool IsStandAlone { get {
      return location == Locations.StandAlone || location == Locations.Configurator;
    } }


    /// <summary>
    /// True only if the current application is, or is running as, the Ixdevex server.
    /// </summary>

    public static bool IsServer { get {
      return location == Locations.Server;
    } }


    /// <summary>
    /// Indicates that the executing assembly is running in a Unix environment,
    /// handling file names accordingly.
    /// </summary>

    public static bool IsUnix { get {
      return isUnix;
    } }


    /// <summary>
    /// Returns the major and minor runtime version, calculated as
    /// Environment.Version.Major * 10 + Environment.Version.Minor.
    /// </summary>

    public static int RunTime { get {
      if(runTime == 0) {
        Version v = System.Environment.Version;
        runTime = v.Major * 10 + v.Minor;
      }
      return runTime;
    } }


    /// <summary>
    /// True only if the current application is or is running as the Ixdevex viewer.
    /// </summary>

    public static bool IsViewer { get {
      return location == Locations.Viewer;
    } }


    /// <summary>
    /// Returns the numeric and literal Ixdevex assembly version, e.g. "V2.1".
    /// </summary>

    public static string ExecutingFrameworkVersion { get {
      if( String.IsNullOrEmpty(executingFrameworkVersion)) {
        Assembly a = Assembly.GetExecutingAssembly();
        int rev = a.GetName().Version.Revision;
        executingFrameworkVersion = String.Format("V{0}.{1}", rev/10, rev%10);
      }
      return executingFrameworkVersion;
    } }


    //
    // Internal
    //

    internal static Locations Location {
      get { return location; }
      set { location = value; }
    }
    
    internal static IDevelopmentEnvironment DevelopmentEnvironment {
      get { return developmentEnvironment; }
      set { developmentEnvironment = value; }
    }

    internal static string IxdevexFolder {
      get { return ixdevexFolder; }
      set { ixdevexFolder = value; }
    }

    internal static bool IsAddIn { get {
      return developmentEnvironment != null;
    } }

    internal static bool IsConfigurator { get {
      return location == Locations.Configurator;
    } }

    internal static string LogLetter() {
      switch(location) {
      case Locations.Server: return "  s"; 
      case Locations.StandAlone: return " a ";
      case Locations.Viewer: return "v  "; 
      case Locations.Configurator: return "  c";
      }
      return "   ";
    }

    internal static string DefaultLogFile {get{
      string dataFolder = Utl.GetDataFolder("Ixdevex")+Path.DirectorySeparatorChar;
      switch(location) {
      case ExecutionContext.Locations.Server: return dataFolder + GetServerLogName();
      case ExecutionContext.Locations.StandAlone: return dataFolder + GetStandAloneLogName();
      case ExecutionContext.Locations.Viewer: return dataFolder+ "Viewer";
      case Locations.Configurator: return dataFolder+ "Configurator.log";
      }
      throw new InvalidOperationException();
    }}

    //
    // Implementation
    //


    private static string GetServerLogName() {
      AppDomain d = AppDomain.CurrentDomain;
      return d.IsDefaultAppDomain()? "Server" : d.FriendlyName;
    }

    private static string GetStandAloneLogName() {
      if(IsAddIn) return "Ixdevex Addin.log";
      Session s = Session.ActiveSession;
      Package p = s==null? null : s.RunningPackage;
      return p==null? "Ixdevex.log" : p.FriendlyName;
    }

  }
}
