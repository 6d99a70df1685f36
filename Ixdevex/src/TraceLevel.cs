namespace Ixdevex
{
  /// <summary>
  /// The TraceLevel controls the level of detail shown by TraceInfo instrumentation.
  /// </summary>
  public enum TraceLevel
  {
    Off,
    Error,
    Warning,
    Info,
    Verbose
  }
}
