namespace Ixdevex
{
  /// <summary>
  /// Signals whether iteration of a contained collection or multivalue association should happen, or 
  /// individual visit of an associator member value should happen.
  /// </summary>
  public delegate bool SerialiserFilter(bool association, IClassified target, Persistent parent, Persistent root);
}
