using System;

namespace Ixdevex
{
  /// <summary>
  ///   This class is for the transient use of developers who must implement special case
  ///   code to operate persistent objects from external database environments; see IReference
  ///   for an overview of how this class may be used during construction of external operations.
  /// </summary>
  public partial class ForeignReference : IReference
  { 
    /// <summary>
    ///   Construct a ForeignReference from a local copy of the reference
    ///   and the Reference it replaces.
    /// </summary>
    /// <param name="localCopy">The local copy of the referenced object's Reference</param>
    /// <param name="original">The Reference whose incorrect functionality is being replaced</param>
    /// <group>Constructors</group>
    internal ForeignReference(Reference localCopy, Reference original) { 
      this.localCopy = localCopy;
      this.original = original;
    }

    /// <summary>
    ///   Construct a ForeignReference from the number of the domain
    ///   in which it is held and a copy of the Reference it replaces;
    ///   the new ForeignReference will not be retrieved until someone
    ///   calls the DeReference method, either explicitly or
    ///   as a result of an operation designed to operate on any Persistent.
    /// </summary>
    /// <param name="domainNumber">Number of the domain in which the referenced object is</param>
    /// <param name="original">The Reference whose incorrect functionality is being replaced</param>
    /// <group>Constructors</group>
    internal ForeignReference(int domainNumber, Reference original) {
      localCopy = new Reference(domainNumber, 0, 0L, true);
      this.original = original;
    }

    // DeReference: Retrieves if necessary, then dereferences the local copy

    public Persistent DeReference(Persistent parentObj) {
      if(!IsRetrieved) Retrieve();
      return(localCopy.DeReference(parentObj)); 
    }

    // Convert: Get back a reference
    public Reference ToReference() {
      if(!IsRetrieved) Retrieve();
      return(localCopy);
    }

    /// <summary>
    ///   Indicates whether the local copy of this reference points to a persisted object.
    /// </summary>
    public bool IsPersisted { get { return(localCopy.IsPersisted); } }

    /// <summary>
    ///   Indicates whether the local copy of this reference is provisional.
    /// </summary>
    public bool IsProvisional { get { return(localCopy.IsProvisional); } }

    /// <summary>
    ///   Indicates whether this object has been retrieved so far.
    /// </summary>
    public bool IsRetrieved { get { return(localCopy.ObjectNumber != 0L); } }

    // ObjectNumber: Gets the unique local identifier
    public long ObjectNumber { get { return(localCopy.ObjectNumber); } }

    // IsForeign: Is this a foreign reference; always true
    public bool IsForeign { get { return(true); } }

    // Database: The parent database
    public Database Database { get { return(localCopy.Database); } }

    // Class: The object's class
    public ObjectClass Class { get {
      if(!IsRetrieved) Retrieve();
      return(localCopy.Class);
    } }

    // OwningDomain: The domain of the local copy
    public Domain OwningDomain { get { return(localCopy.OwningDomain); } }

    /// <summary>
    ///   Save this ForeignReference and the original reference it replaces into the specified message.
    /// </summary>
    /// <param name="message">A Message to write the info into</param>
    /// <group>Marshalling</group>
    public void SaveToMessage(Message message) { 
      localCopy.SaveToMessage(message);
      original.SaveToMessage(message);
    }

    /// <summary>
    ///   Read a reference from a message.
    /// </summary>
    /// <param name="message">Message from which to read the ForeignReference</param>
    /// <returns>The ForeignReference</returns>
    /// <group>Marshalling</group>
    public static ForeignReference ReadFromMessage(Message message) {
      return(new ForeignReference(Reference.ReadFromMessage(message), Reference.ReadFromMessage(message)));
    }

    /// <summary>
    ///   Retrieves the referenced object from its domain through the session's ResolveReference
    ///   handlers, and keeps the local copy of its reference.
    /// </summary>
    private void Retrieve() {
      Session session = Session.ActiveSession;
      Persistent obj = session == null ? null : session.OnResolveReference(this);
      if(obj == null)
        throw new IxdevexDeReferenceException(original, "domain", localCopy.DbOrDomainNumber);
      localCopy = obj.ToReference();
    }

    private Reference localCopy;
    private Reference original;
  }
}
