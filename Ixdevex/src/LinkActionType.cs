namespace Ixdevex
{
  /// <summary>
  /// Type parameter on LinkActionEventArgs.
  /// </summary>
  internal enum LinkActionType
  {
    AddCollectionLink,
    RemoveCollectionLink,
    AddScalarLink,
    RemoveScalarLink
  }
}
