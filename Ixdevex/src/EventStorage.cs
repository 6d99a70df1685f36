/*
 * Keeps one multicast delegate per event kind for an owner object, and lets callers add, remove,
 * raise and list handlers by EventKind. Modified and Deleted use PersistentEventHandler with
 * PersistentEventArgs, while Adopted, Associated, Disowned and Dissociated use LinkageEventHandler
 * with LinkageEventArgs. Adding, removing and listing lock on the instance; raising reads the
 * field without locking and calls the handlers with owner as sender. Any other EventKind throws
 * ArgumentOutOfRangeException in every method.
 */
using System;

namespace Ixdevex {
  /// <summary>
  /// Aggregates event handlers for PersistentObject (and derivative) instances,
  /// notifying the subscribers in type-safe ways.
  /// </summary>
  
  internal class EventStorage {

    //
    // State
    //

    private PersistentEventHandler modified;
    private PersistentEventHandler deleted;
    private LinkageEventHandler adopted;
    private LinkageEventHandler associated;
    private LinkageEventHandler disowned;
    private LinkageEventHandler dissociated;
    /// <summary>
    /// Passed as the sender to every handler raised by OnEvent; it is set only by the constructor.
    /// </summary>
    private object owner;

    //
    // Construction
    //

    internal EventStorage(object owner) {
      this.owner = owner;
    }

    //
    // Public
    //

    internal void AddHandler(EventKind eventKind, Delegate handler) {
      // The lock stops two concurrent adds from each combining with the same old value and losing
      // one of the delegates.
      lock(this)
        switch(eventKind) {
        // The cast throws InvalidCastException when the delegate type does not fit the kind, for
        // example a LinkageEventHandler passed with Modified.
        case EventKind.Modified:     modified += (PersistentEventHandler) handler;     break;
        case EventKind.Deleted:      deleted += (PersistentEventHandler) handler;      break;
        case EventKind.Adopted:      adopted += (LinkageEventHandler) handler;         break;
        case EventKind.Associated:   associated += (LinkageEventHandler) handler;      break;
        case EventKind.Disowned:     disowned += (LinkageEventHandler) handler;        break;
        case EventKind.Dissociated:  dissociated += (LinkageEventHandler) handler;     break;
        default: throw new ArgumentOutOfRangeException("eventKind", "Cannot add delegates for this event to EventStorage object.");
      }
    }

    internal void RemoveHandler(EventKind eventKind, Delegate handler) {
      lock(this)
        switch(eventKind) {
        // Removing a delegate that was never added leaves the field unchanged; removing the last
        // one sets it to null, which OnEvent and GetInvocationList check for.
        case EventKind.Modified:     modified -= (PersistentEventHandler) handler;     break;
        case EventKind.Deleted:      deleted -= (PersistentEventHandler) handler;      break;
        case EventKind.Adopted:      adopted -= (LinkageEventHandler) handler;         break;
        case EventKind.Associated:   associated -= (LinkageEventHandler) handler;      break;
        case EventKind.Disowned:     disowned -= (LinkageEventHandler) handler;        break;
        case EventKind.Dissociated:  dissociated -= (LinkageEventHandler) handler;     break;
        default: throw new ArgumentOutOfRangeException("eventKind", "Cannot remove delegates for this event from EventStorage object.");
      }
    }

    internal void OnEvent(EventKind eventKind, EventArgs args) {
      PersistentEventHandler psh;
      LinkageEventHandler lsh;
      switch(eventKind) {
      // Copying to a local first means a concurrent remove cannot turn the field null between the
      // check and the call; if a handler is attached, args of the wrong type throw
      // InvalidCastException before any handler runs.
      case EventKind.Modified:     psh = modified;    if(psh != null)  psh(owner, (PersistentEventArgs) args); break;
      case EventKind.Deleted:      psh = deleted;     if(psh != null)  psh(owner, (PersistentEventArgs) args); break;
      case EventKind.Adopted:      lsh = adopted;     if(lsh != null)  lsh(owner, (LinkageEventArgs) args); break;
      case EventKind.Associated:   lsh = associated;  if(lsh != null)  lsh(owner, (LinkageEventArgs) args); break;
      case EventKind.Disowned:     lsh = disowned;    if(lsh != null)  lsh(owner, (LinkageEventArgs) args); break;
      case EventKind.Dissociated:  lsh = dissociated; if(lsh != null)  lsh(owner, (LinkageEventArgs) args); break;
      default: throw new ArgumentOutOfRangeException("eventKind", "Cannot trigger this event from EventStorage object.");
      }
    }

    internal Delegate[] GetInvocationList(EventKind eventKind) {
      Delegate[] result = null;
      lock(this)
      switch(eventKind) {
      // GetInvocationList returns a new array, so later adds or removes do not change the result.
      case EventKind.Modified:     if(modified != null)     result = modified.GetInvocationList();     break;
      case EventKind.Deleted:      if(deleted != null)      result = deleted.GetInvocationList();      break;
      case EventKind.Adopted:      if(adopted != null)      result = adopted.GetInvocationList();      break;
      case EventKind.Associated:   if(associated != null)   result = associated.GetInvocationList();   break;
      case EventKind.Disowned:     if(disowned != null)     result = disowned.GetInvocationList();     break;
      case EventKind.Dissociated:  if(dissociated != null)  result = dissociated.GetInvocationList();  break;
      default: throw new ArgumentOutOfRangeException("eventKind", "Cannot get invocation list for this event from EventStorage object.");
      }
      // The result is null, not an empty array, when no handler is attached to that kind.
      return result;
    }
  }
}
