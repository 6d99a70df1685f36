using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdevex
{
  /// <summary>
  /// A central repository for all provisional objects (ie those which have not been made persistent).
  /// Getting the identity right is important. Reference.Empty represents null, so it does not refer to a true object.
  /// </summary>
  internal static class ProvisionalPool
  {
    private static Dictionary<Reference, Persistent> entries;
    private static long nextObjectNumber;
    private const int MAX_OBJECT_NUMBER = 10000000;


    static ProvisionalPool()
    {
      nextObjectNumber = 0;
      entries = new Dictionary<Reference, Persistent>(100);
    }


    // Adds a Persistent object to the collection of provisional objects, giving it a new Reference, which is created by manufacturing an id (incrementing the nextObjectNumber counter)
    internal static Reference Add(Persistent obj, int classNumber)
    {
      Reference id;
      long objectNumber;
      lock (entries)
      {
        do
        {
          objectNumber = (nextObjectNumber += 1) % MAX_OBJECT_NUMBER;   // wrap it when it gets too large
          id = new Reference(0, classNumber, objectNumber);
        } while (entries.ContainsKey(id));      // skip numbers still in use, so we never have a clash in the provisional keyspace
        entries[id] = obj;
        return id;
      }
    }


    // Include an object in the pool. This is used in clairvoyant Viewer to mirror Clairvoyant's own provisional pool
    internal static void Include(Persistent obj)
    {
      if (!ExecutionContext.IsViewer)
        throw new InvalidOperationException("Only allowed in Viewer");
      lock (entries)
        entries[obj.ToReference()] = obj;
    }


    // Remove the given reference from the provisional pool
    internal static void Remove(Reference reference)
    {
      lock (entries)
      {
        if (!entries.ContainsKey(reference) && reference != Reference.Empty)
          throw new ArgumentException("Provisional reference does not refer to provisional object");
        entries.Remove(reference);
      }
    }

    //The removal is now typically used in Snapshot, when session state may be reused later
    internal static void RemoveIfPresent(Persistent obj)
    {
      lock (entries)
      {
        Reference id = obj.ToReference();
        Persistent p;
        if (entries.TryGetValue(id, out p))
        {
          if (!object.ReferenceEquals(obj, p))
            throw new ArgumentException("Object reference does not refer to object");
          entries.Remove(id);
        }
      }
    }

    // Given any reference, try to look it up in the provisional pool. Return the object, but if it is not found we either throw or return null depending on the second flag
    internal static Persistent DeReference(Reference reference, bool throwOnFail)
    {
      Persistent obj;
      lock (entries)
      {
        if (entries.TryGetValue(reference, out obj))
          return obj;

        if (throwOnFail)
          throw new IxdevexDeReferenceException(reference, "Provisional", reference);
        else
          return null;
      }
    }


    internal static void Clear()
    {
      lock (entries)
      {
        entries.Clear();
        nextObjectNumber = 0;
      }
    }


    // Used for debugging
    internal static string DumpPool()
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      lock (entries)
      {
        sb.AppendFormat("Provisional Pool: count:{0}\n", entries.Count);
        foreach (KeyValuePair<Reference, Persistent> kvp in entries)
          sb.AppendFormat("  Ref:{0,25} Obj:{1}\n", kvp.Key, kvp.Value);
      }
      return sb.ToString();
    }
  }
}
