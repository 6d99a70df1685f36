namespace Ixdevex
{
  /// <summary>
  /// Information made available to actions run by system and client during the initialisation.
  /// facility on session establishment.
  /// </summary>
  public enum InitialisationType
  {
    //  0-3 are proceed
    CreateSystem,
    InitSystem,
    CreateClient,
    RecreateClient,
    //  4 is cancel
    CancelInit
  }
}
