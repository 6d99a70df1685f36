namespace Ixdevex
{
  /// <summary>
  /// Delegate having same parameter list as new contained and associated in CalTreeAll.
  /// </summary>
  public delegate void TreeCallAssociated(IClassified target, Persistent associator, int slot, CallTreeData callTreeData);
}
