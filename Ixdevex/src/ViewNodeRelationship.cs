namespace Ixdevex
{
  /// <summary>
  /// Describes the relationship of a ViewNode with its parent ViewNode.
  /// </summary>
  internal enum ViewNodeRelationship
  {
    None,
    OneToOne,
    OneToMany,
    ManyToOne,
    Unknown
  }
}
