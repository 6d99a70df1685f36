namespace Ixdevex
{
  /// <summary>
  /// A reference is a pointer from one persistent to another, and understands how to 
  /// resolve a reference between a variety of multiple Persistent (in memory) and configured Database
  /// (physical) types.  Each member of a class has a reference to the owning domain.
  /// </summary>
  public interface IReference
  {
    Persistent DeReference(Persistent parentObj);

    Reference ToReference();

    bool IsPersisted { get; }
    bool IsProvisional { get; }
    bool IsForeign { get; }

    long ObjectNumber { get; }
    Domain OwningDomain { get; }
    Database Database { get; }
    ObjectClass Class { get; }

    void SaveToMessage(Message message);
  }
}
