namespace Ixdevex
{
  /// <summary>
  /// Information made available to actions attached to Session.  Can indicate commit, rollback, exception
  /// or re-execute.
  /// </summary>
  public enum ResultAction
  {
    Commit,
    Rollback,
    ReExecute,
    NoAction,
    Warning,
    Exception,
    CommitWarning,
    HardCommit,
    HardCommitWarning
  }
}
