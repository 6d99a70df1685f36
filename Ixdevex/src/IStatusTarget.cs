namespace Ixdevex
{
  /// <summary>
  /// A top-level object e.g. a window which manages status 
  /// </summary>
  public interface IStatusTarget
  {
    void SetStatus(string message, float percentComplete, int count);

    string GetStatus();
  }
}
