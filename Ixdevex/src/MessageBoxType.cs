namespace Ixdevex
{
  /// <summary>
  /// Type of presentation to use to display a message to the user.
  /// </summary>
  internal enum MessageBoxType
  {
    Inform,
    Warn,
    Confirm,
    Retry
  }
}
