namespace Ixdevex
{
  /// <summary>
  /// Delegate having same parameter list as Contained in CalTreeAll.
  /// </summary>
  public delegate bool TreeCallContained(IClassified target, int slot, CallTreeData callTreeData);
}
