using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixdevex
{
  /// <summary>
  /// An one dimensional Array of Objects indexed by an integer field.
  /// </summary>
  public class IndexedList<T> : IIxdevexList, IClassified, IEquatable<IIxdevexList>, IList<T>, ICollection<T>,
                                IEnumerable<T>, IList, ICollection, IEnumerable where T : Persistent
  {
    Persistent parent;
    FlagSet flags;
    int slot;
    IReference elementClass;
    List<T> list;
    int keyCount;
    Dictionary<object, T>[] indexes;

    /// <summary>
    /// Create an empty collection. This is used for provisional lists.
    /// </summary>
    public IndexedList() : this((ObjectClass)null, null, FlagSet.Associated, 0, false, 0, -1) { }

    /// <summary>
    /// Saves information about this collection to a message.
    /// </summary>
    /// <param name="message">The message to add the collection data to</param>
    public void SaveToMessage(Message message) {
      message.Append(elementClass);
      message.Append((IReference)parent);
      message.Append((int)flags);
      message.Append(slot);
      message.Append(list.Count);
      message.Append(keyCount);
      message.Append(stringIndex);
    }
    int stringIndex = -1;

    /// <summary>
    /// Recreate a collection from a message
    /// </summary>
    /// <param name="message">Sending message</param>
    /// <param name="parent">Parent object for this collection</param>
    /// <param name="slot">Slot number in <i>parent</i> for this collection</param>
    public IndexedList(Message message, Persistent parent, int slot) {
      elementClass = (IReference)message.ReadIReference();
      IReference parentClassRef = (IReference)message.ReadIReference();  // unused: for info only
      flags = (FlagSet)message.ReadInt32();
      int sentSlot = message.ReadInt32();
      int count = message.ReadInt32();
      this.keyCount = message.ReadInt32();
      stringIndex = message.ReadInt32();
      list = new List<T>(count);
      this.parent = parent;
      this.slot = slot;
      this.syncRoot = new object();
    }

    /// <summary>
    /// Create a new IndexedList in memory
    /// </summary>
    /// <param name="elementClass">Dynamic class for the elements in the array</param>
    /// <param name="parent">Parent persistent on which this collection is created</param>
    /// <param name="flags">Associated, Ordered are the important flags</param>
    /// <param name="slot">Slot in <i>parent</i> for this collection</param>
    /// <param name="getData">True if the collection is to ba loaded with its saved elements</param>
    /// <param name="keyCount">Number of key fields (0, 1 or 2)</param>
    /// <param name="stringIndex">Key number of string index: ignored unless keyCount is 2</param>
    public IndexedList(ObjectClass elementClass, Persistent parent, FlagSet flags, int slot,
                 bool getData, int keyCount, int stringIndex) {
      this.parent = parent;
      this.flags = flags & FlagSet.CollectionFlags;
      this.slot = slot;
      this.elementClass = elementClass;
      this.list = new List<T>();
      this.keyCount = keyCount;
      this.stringIndex = stringIndex;
      this.syncRoot = new object();
      if (getData && parent.IsPersisted)
        Refresh();
    }

    /// <summary>
    /// The parent persistent
    /// </summary>
    public Persistent Parent { get { return parent; } }

    /// <summary>
    /// Flags for this collection
    /// </summary>
    public FlagSet Flags { get { return flags; } }

    /// <summary>
    /// The slot number of this collection in its parent
    /// </summary>
    public int Slot { get { return slot; } }

    /// <summary>
    /// Returns the <see cref="ObjectClass">dynamic class</see> for the elements in the collection
    /// </summary>
    public ObjectClass Class {
      get {
        // a list made before its element class was bound takes the class bound since
        if( elementClass==null )
          elementClass = (ObjectClass)typeof(T).GetProperty("ItsObjectClass", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).GetValue(null, null);
        return elementClass==null ? null : (ObjectClass)elementClass.DeReference(null);
      }
    }

    /// <summary>
    /// Returns the number of elements in the collection
    /// </summary>
    public int Count { get { lock (SyncRoot) { return list.Count; } } }

    /// <summary>
    /// True if the list is one in which the elements do not belong to this object and cannot
    /// be changed from it. Otherwise false. Determined by the <see cref="FlagSet.Associated">Associated</see> flag
    /// </summary>
    public bool IsAssociated { get { return flags.AllSet(FlagSet.Associated); } }
    /// <summary>
    /// Returns true if the collection is ordered so that an integer order number is
    /// maintained in the objects in the collection. Determined by the 
    /// <see cref="FlagSet.Ordered">Ordered</see> flag
    /// </summary>
    public bool IsOrdered { get { return flags.AllSet(FlagSet.Ordered); } }

    /// <summary>
    /// True if the list is a diverse collection. Determined by the 
    /// <see cref="FlagSet.Diverse">Diverse</see> flag
    /// </summary>
    public bool IsDiverse { get { return flags.AllSet(FlagSet.Diverse); } }

    private object syncRoot;
    /// <summary>
    /// Used by clients that access this collection in a multi thread situation to
    /// bracket or lock critical code
    /// </summary>
    public object SyncRoot { get { return syncRoot; } }

    /// <summary>
    /// Required for IList interface
    /// </summary>
    public bool IsSynchronized { get { return true; } }

    /// <summary>
    /// Required for IList interface
    /// </summary>
    public bool IsReadOnly { get { return false; } }
    /// <summary>
    /// Required for IList interface
    /// </summary>
    public bool IsFixedSize { get { return false; } }

    /// <summary>
    /// Strongly typed reference to the start of the collection.  Convenient for Collections
    /// when order number 0 is critical.
    /// </summary>
    public T First { get { return list.Count == 0 ? default(T) : list[0]; } }

    /// <summary>
    /// Strongly typed reference to the end of the collection.  Convenient for Collections
    /// when order number is critical and is Count() - 1.
    /// </summary>
    public T Last { get { return list.Count == 0 ? default(T) : list[list.Count - 1]; } }

    /// <summary>
    /// Internal use. Set the class of elements in the collection after the collection
    /// is retrieved from persistent.
    /// </summary>
    internal void SetClass(ObjectClass elementClass) {
      this.elementClass = elementClass;
    }

    #region Change and view notification

    LinkageEventHandler changedHandlers;

    /// <summary>
    /// Discards any cached in-memory elements of this persistent collection and
    /// loads elements from persistent store. The process opens the database if it
    /// not open.
    /// </summary>
    public void Refresh() {
      lock (SyncRoot) {
        if (Class == null)
          throw new InvalidOperationException("Attempt to refresh a provisional IndexedList");
        if (flags.AllSet(FlagSet.MultipleMany) || Class is ViewClass)
          return;
        Clear();
        ObjectRetriever.GetObjects<T>(this, Class, null, null);
      }
    }

    /// <summary>
    /// Discards any cached in-memory elements of this persistent collection and
    /// loads elements from persistent store. The process opens the database if it
    /// not open.
    /// </summary>
    public IIxdevexList RefreshMany() {
      lock (SyncRoot) {
        if (Class == null)
          throw new InvalidOperationException("Attempt to refresh a provisional IndexedList");
        if (flags.AllClear(FlagSet.MultipleMany))
          return this;
        Clear();
        ObjectRetriever.GetObjects<T>(this, Class, null, null);
        return this;
      }
    }

    /// <summary>
    /// The choices among the saved elements of this collection (of the search class, or else of
    /// the collection's class) whose members have the given values: keys are pairs of a member and
    /// a value. A choice has the reference of its element and the values of the element's
    /// discriminating members (a lookup's search).
    /// </summary>
    public IndexedList<Choice> Discriminate(ObjectClass searchClass, object[] keys) {
      IndexedList<Choice> choices = Choice.Collection();
      if (parent == null || !parent.IsPersisted)
        return choices;
      Database db = parent.Database;
      string query = new DatabaseObjectFactory(searchClass ?? Class, db).CreateDiscriminateQuery(this, keys);
      List<Choice> found = (List<Choice>)db.Execute(DbWorkItemType.Select, query, delegate(System.Data.IDataReader dr) {
        List<Choice> read = new List<Choice>();
        while (dr.Read())
          read.Add(Choice.CreateFromDatabase(db, dr, db.ReadIReference(dr, "id"), null));
        return read;
      });
      foreach (Choice choice in found)
        choices.Include(choice, false);
      return choices;
    }

    /// <summary>
    /// An event that clients can use to be notified when a collection is changed, a link is made or removed
    /// or when a view is refreshed due to a change of something in the database.
    /// </summary>
    public event LinkageEventHandler Changed {
      add {
        LinkageEventHandler prev, local = changedHandlers;
        do {
          prev = local;
          LinkageEventHandler next = (LinkageEventHandler)Delegate.Combine(prev, value);
          local = System.Threading.Interlocked.CompareExchange(ref changedHandlers, next, prev);
        } while ((object)local != (object)prev);
      }
      remove {
        LinkageEventHandler prev, local = changedHandlers;
        do {
          prev = local;
          LinkageEventHandler next = (LinkageEventHandler)Delegate.Remove(prev, value);
          local = System.Threading.Interlocked.CompareExchange(ref changedHandlers, next, prev);
        } while ((object)local != (object)prev);
      }
    }

    /// <summary>
    /// Raises the OnChanged event. Normally, not called by clients.
    /// </summary>        
    protected internal void OnChanged() {
      OnChanged(null, LinkageEventArgs.EventReason.LinkRefresh);
    }

    /// <summary>
    /// Raises the OnChanged event. Normally, not called by clients.
    /// </summary>
    /// <param name="containee">The contained Persistent in the event</param>
    /// <param name="reason">The reason object for the event in the changed collection.</param>
    protected internal void OnChanged(Persistent containee, LinkageEventArgs.EventReason reason) {
      LinkageEventHandler h = changedHandlers;
      if (h != null)
        h(this, new LinkageEventArgs(this, containee, reason));
    }
    #endregion

    /// <summary>
    /// Copies all the elements of the collection to a new Object[] array
    /// </summary>
    /// <returns>An Object[] array</returns>
    public T[] ToArray() {
      lock (SyncRoot) {
        T[] data = new T[Count];
        list.CopyTo(data);
        return data;
      }
    }
    #region IList Members

    /// <summary>
    /// Find the index number of an object in a collection
    /// </summary>
    /// <param name="obj">The object to locate</param>
    /// <returns>The zero based index of the object, or -1 if not found</returns>
    public int IndexOf(object obj) {
      lock (SyncRoot) {
        return IndexOf((T)obj);
      }
    }

    /// <summary>
    /// Determines if an object is contained in the collection
    /// </summary>
    /// <param name="obj">Object in question</param>
    /// <returns>True if found, false otherwise</returns>
    public bool Contains(object obj) {
      lock (SyncRoot) {
        return Contains((T)obj);
      }
    }

    /// <summary>
    /// Copy the contents of the collection into the specified array, starting
    /// pasting elements from the collection at the 'index' element of <i>array</i>
    /// </summary>
    /// <param name="array">The array of objects to copy into</param>
    /// <param name="index">The index in the new array to start pasting into</param>
    public void CopyTo(Array array, int index) {
      lock (SyncRoot) {
        list.CopyTo((T[])array, index);
      }
    }

    /// <summary>
    /// Get the object at a particular index in the collection
    /// </summary>
    /// <param name="index">The index of the desired member</param>
    /// <returns>The object at the index, or null</returns>
    object IList.this[int index] {
      get { lock (SyncRoot) { return list[index]; } }
      set { this[index] = (T)value; }
    }

    /// <summary>
    /// Get the object at a particular index in the collection
    /// </summary>
    /// <param name="index">The index of the desired member</param>
    /// <returns>The object at the index, or null</returns>
    public T this[int index] {
      get { lock (SyncRoot) { return list[index]; } }
      set {
        T obj;
        lock (SyncRoot) {
          obj = list[index];
          if (value == null)
            list[index] = default(T);
          else {
            if (value.IsInvalid)
              throw new InvalidOperationException("Attempt to add an invalid object to a collection");
            list[index] = value;
            if (IsOrdered)
              ((IOrderable)value).Order = index;
          }
          RemoveFromIndexes(obj);
          AddToIndexes(value);
        }
        RemovalMaintenance(obj);
        AdditionMaintenance(value);
      }
    }

    /// <summary>
    /// Retrieve an object from the collection by its string key.  Returns the
    /// first object if there are duplicate keys.
    /// </summary>
    /// <param name="key">The string for which to search</param>
    /// <returns>An object from the list or null</returns>
    public T this[string key] {
      get {
        lock (SyncRoot) {
          if (stringIndex < 0)
            throw new ArgumentException("No string index has been defined for the collection");
          Dictionary<object, T> ix = EnsureIndex(stringIndex);
          T obj;
          return ix.TryGetValue(key, out obj) ? obj : default(T);
        }
      }
    }

    /// <summary>
    /// Finds an object in the collection given the number of the key used to
    /// access the object. Requires that the index was pre-built or use EnsureIndex
    /// or EnsureIndexes.
    /// </summary>
    /// <param name="keyNum">The key number as specified during construction</param>
    /// <param name="key">The key object to find</param>
    /// <returns>The object, or null</returns>
    public T this[int keyNum, object key] {
      get {
        lock (SyncRoot) {
          if (keyNum < 0 || keyNum >= keyCount)
            throw new ArgumentOutOfRangeException("keyNum", keyNum, "key number not valid");
          Dictionary<object, T> ix = EnsureIndex(keyNum);
          T obj;
          return ix.TryGetValue(key, out obj) ? obj : default(T);
        }
      }
    }

    private void AddToIndexes(T obj) {
      if (indexes != null && obj != null) {
        for (int i = 0; i < keyCount; i++) {
          if (indexes[i] != null)
            indexes[i].Add(obj.GetKey(i), obj);
        }
      }
    }

    private void RemoveFromIndexes(T obj) {
      if (indexes != null && obj != null) {
        for (int i = 0; i < keyCount; i++) {
          if (indexes[i] != null)
            indexes[i].Remove(obj.GetKey(i));
        }
      }
    }


    /// <summary>
    /// An internal method to make sure that an index for a key (array of defined field ordinals)
    /// is constructed. The key is defined as part of the referenced class for a collection,
    /// so in this case <i>keyNum</i> is an index into the class's Keys member.  If an index has not
    /// previously been created, one will built from the objects in the collection.
    /// </summary>
    /// <param name="keyNum">Key number as found in Keys</param>
    /// <returns>The built index</returns>
    private Dictionary<object, T> EnsureIndex(int keyNum) {
      if (indexes == null)
        indexes = new Dictionary<object, T>[keyCount];
      Dictionary<object, T> ix = indexes[keyNum];
      if (ix == null) {
        ix = new Dictionary<object, T>(Count * 2);
        indexes[keyNum] = ix;
        foreach (T obj in list)
          if (obj != null)
            ix.Add(obj.GetKey(keyNum), obj);
      }
      return ix;
    }

    /// <summary>
    /// Makes certain that all indexes implied by the <i>id</i> attribute on fields are
    /// created.  If indexes already exist they are not recreated.
    /// </summary>
    public void EnsureIndexes() {
      lock (SyncRoot) {
        for (int i = 0; i < keyCount; i++)
          EnsureIndex(i);
      }
    }

    /// <summary>
    /// Causes the index for a particular key, identified by its field ordinal, to be reset 
    /// the next time it is referenced by the <see cref="EnsureIndex">EnsureIndex</see> method,
    /// the <see cref="Reindex">Reindex</see> method or the indexer itself. This is useful if
    /// the key field has been modified.
    /// </summary>
    /// <param name="keyNum">Zero based ordinal of the key</param>
    public void ResetIndex(int keyNum) {
      lock (SyncRoot) {
        if (indexes != null)
          indexes[keyNum] = null;
      }
    }

    /// <summary>
    /// Updates an object within all indexes constructed with this collection.  Normally
    /// called only by internal code to keep things up to data.
    /// </summary>
    /// <param name="obj">The object to reindex</param>
    /// <returns>True for success, false if there is a conflicting index</returns>
    public bool Reindex(T obj) {
      lock (SyncRoot) {
        if (!list.Contains(obj))
          throw new ArgumentException("Object is not contained in list", "obj");
        if (indexes != null) {
          for (int i = 0; i < keyCount; i++) {
            var ix = indexes[i];
            if (ix == null)
              continue;
            object key = null;
            foreach (var kvp in ix) {
              if (ReferenceEquals(kvp.Value, obj)) {
                key = kvp.Key;
                break;
              }
            }
            if (key != null) {
              ix.Remove(key);
              try {
                ix.Add(obj.GetKey(i), obj);
              } catch (ArgumentException) {
                return false;
              }
            }
          }
        }
        return true;
      }
    }

    /// <summary>
    /// Add an object to a collection. If the collection is ordered it will be added at the
    /// end by default.  If the collection is a view, it is not added to the database, but until a
    /// user takes action it only exists in memory,
    /// </summary>
    /// <param name="obj">The object to add</param>
    /// <returns>The index of the object in the collection</returns>
    public int Add(object obj) => DoAdd((T)obj, false);

    public void Add(T obj) => DoAdd(obj, false);
    private int DoAdd(T obj, bool ifAbsent) {
      int pos;
      lock (SyncRoot) {
        if (ifAbsent && list.Contains(obj))
          return -1;
        if (obj.IsInvalid)
          throw new InvalidOperationException("Attempt to add an invalid object to a collection");
        pos = list.Count;
        list.Add(obj);
        if (IsOrdered)
          ((IOrderable)obj).Order = pos;
        AddToIndexes(obj);
      }
      AdditionMaintenance(obj);
      return pos;
    }

    /// <summary>
    /// Adds an object to a collection only if it does not already exist in the collection. This
    /// is safe in a multi-threaded application. Normally called only by internal code.
    /// </summary>
    /// <param name="obj">The object to add</param>
    /// <returns>True if the object was added, false if it already exists or if the collection could not be updated</returns>
    public bool AddIfAbsent(T obj) => DoAdd(obj, true) >= 0;

    /// <summary>
    /// Add a range of objects to the collection. Called only by the container assembler code.
    /// </summary>
    /// <param name="collection">Enumerable collection to add from</param>
    public void AddRange(IEnumerable<T> collection) {
      foreach(var elem in collection)
        Add(elem);
    }

    private void AdditionMaintenance(T obj) {
      if (parent != null && obj != null) {
        if (!Session.ActiveSessionUndoing) {
          if (flags.AllClear(FlagSet.Distributed)
              && obj.IsDistributedFrom(parent))
            throw new InvalidOperationException(
              "Cannot add an object from another database to a non-distributed collection");

          if (parent.IsAttached && obj.IsAttached)
            LinkAction.Create(this, obj, LinkActionType.AddCollectionLink);

          if (flags.AllClear(FlagSet.Associated)) {
            parent.Adopt(obj, this, slot);
          }
          else
            obj.OnAssociated(parent, this, slot);
        }
        OnChanged(obj, LinkageEventArgs.EventReason.LinkCreation);
      }
    }
    /// <summary>
    /// Includes an object to a collection for read-only loading. Intended for internal use only.
    /// </summary>
    /// <param name="obj">The object to add</param>
    /// <param name="raiseChanged">True to raise the OnChanged event, false to ignore</param>
    /// <returns>The index of the object in the collection</returns>
    public int Include(Persistent obj, bool raiseChanged) {
      int pos;
      T obj2;
      lock (SyncRoot) {
        obj2 = (T)(object)obj;
        if (IsOrdered) {
          pos = ((IOrderable)obj).Order;
          if (pos >= Count)
            for (int i = Count; i <= pos; i++)
              list.Add(default(T));
          else if (list[pos] != null)
            throw new InvalidOperationException("Position already taken on collection include");
          list[pos] = obj2;
        }
        else {
          pos = list.Count;
          list.Add(obj2);
        }
      }
      if (obj2 != null) 
        AddToIndexes(obj2);
      if (raiseChanged)
        OnChanged(obj, LinkageEventArgs.EventReason.LinkCreation);
      return pos;
    }

    /// <summary>
    /// Removes an object from the collection.
    /// </summary>
    /// <param name="obj">The object to remove</param>
    public void Remove(Object obj) => Remove((T)(Object)obj);

    public bool Remove(T obj) {
      bool ret = false;
      int check;
      lock (SyncRoot) {
        if (obj == null) throw new ArgumentNullException("obj");
        if (!IsOrdered) {
          ret = list.Remove(obj);
          if (!ret && obj.Parent == Parent && Flags.AllSet(FlagSet.MultipleMany)
                  && (obj.Class == Class || (IsDiverse && obj.Class.IsTypeOf(Class)))) {
            ret = true;
          }
        }
        else {
          check = ((IOrderable)obj).Order;
          if (!ReferenceEquals(list[check], obj))
            throw new ArgumentException("Object to remove was not in list at ordered position");
          list.RemoveAt(check);
          ReorderFrom(check);
          ret = true;
        }
        if (ret)
          RemoveFromIndexes(obj);
      }
      if (ret)
        RemovalMaintenance(obj);
      return ret;
    }

    public void RemoveAt(int index) {
      T obj;
      lock (SyncRoot) {
        obj = list[index];
        list.RemoveAt(index);
        if (IsOrdered)
          ReorderFrom(index);
        RemoveFromIndexes(obj);
      }
      RemovalMaintenance(obj);
    }

    void ReorderFrom(int index) {
      // since we have removed the element at index, now adjust all subsequent
      // order numbers
      for (int i = index; i < Count; i++) {
        IOrderable obj = list[i] as IOrderable;
        if (obj != null)
          obj.Order = i;
      }
    }

    private void RemovalMaintenance(T obj) {
      if (obj != null && parent != null) {
        if (!Session.ActiveSessionUndoing) {
          Choice ch = obj as Choice;
          Persistent cobj = ch == null ? obj : ch.Target;
          if (flags.AllClear(FlagSet.Associated))
            cobj.Delete(this, slot);
          else
            cobj.OnDissociated(parent, this, slot);
          if (parent.IsAttached && cobj.IsAttached)
            LinkAction.Create(this, cobj, LinkActionType.RemoveCollectionLink);
        }
        OnChanged(obj, LinkageEventArgs.EventReason.LinkDeletion);
      }
    }

    /// <summary>
    /// Removes all of the objects from the collection.
    /// </summary>
    public void RemoveAll() {
      List<T> save;
      lock (SyncRoot) {
        if (indexes != null) {
          for (int i = 0; i < keyCount; i++) {
            if (indexes[i] != null)
              indexes[i].Clear();
          }
        }
        save = list;
        list = new List<T>();
      }
      foreach (T obj in save)
        RemovalMaintenance(obj);
    }

    /// <summary>
    /// Fully exclude an object and its indexes from an IndexedList. This is used internally when
    /// an object is deleted. Use <see cref="Remove">instead</see> to move or delete an object.
    /// </summary>
    /// <param name="obj">The object to exclude</param>
    /// <param name="raiseChanged">Should an OnChanged event be raised</param>
    public void Exclude(Persistent obj, bool raiseChanged) {
      T obj2;
      lock (SyncRoot) {
        if (obj == null)
          throw new ArgumentNullException("obj");
        obj2 = (T)(Object)obj;
        int index = this.list.IndexOf(obj2);
        if (index >= 0) {
          this.list.RemoveAt(index);
          if (IsOrdered)
            ReorderFrom(index);
        }
      }
      RemoveFromIndexes(obj2);
      if (raiseChanged)
        OnChanged(obj, LinkageEventArgs.EventReason.LinkDeletion);
    }

    /// <summary>
    /// Removes all objects from a collection and calls the OnChanged function
    /// to notify updateable clients.
    /// </summary>
    public void Clear() {
      lock (SyncRoot) {
        indexes = null;
        list.Clear();
      }
      OnChanged();
    }

    /// <summary>
    /// Find the index number of an object in a collection
    /// </summary>
    /// <param name="obj">The object to locate</param>
    /// <returns>The zero based index of the object, or -1 if not found</returns>
    public int IndexOf(T obj) {
      lock (SyncRoot) {
        if (IsOrdered && obj != null) {
          int pos = ((IOrderable)obj).Order;
          return pos >= 0 && pos < list.Count && (object)list[pos] == (object)obj ? pos : -1;
        }
        else
          return list.IndexOf(obj);
      }
    }

    /// <summary>
    /// Determines if an object is contained in the collection
    /// </summary>
    /// <param name="obj">Object in question</param>
    /// <returns>True if found, false otherwise</returns>
    public bool Contains(T obj) {
      lock (SyncRoot) {
        return list.Contains(obj);
      }
    }

    /// <summary>
    /// Change the position in an ordered collection by moving the specified object
    /// and its neighbor (if there is one) up one position in the collection.
    /// </summary>
    /// <param name="toMoveUp">Object to be moved(must be member of this collection)</param>
    /// <returns>True if the object was moved, false if it was first in the collection</returns>
    public bool MoveUp(IOrderable toMoveUp) {
      if (toMoveUp == null)
        throw new ArgumentNullException("toMoveUp");
      if (!IsOrdered)
        throw new InvalidOperationException("Cannot MoveUp on a non ordered collection");
      int my, your;
      T temp;
      lock (SyncRoot) {
        my = toMoveUp.Order;
        if (my < 0 || my >= Count || !ReferenceEquals(list[my], toMoveUp))
          throw new ArgumentException("Object is null or not at correct index in collection");
        if (my == 0)
          return false;
        your = my - 1;
        temp = list[your];
        list[your] = (T)(Object)toMoveUp;
        list[my] = temp;
        toMoveUp.Order = your;
        if (temp != null)
          ((IOrderable)temp).Order = my;
        OnChanged();
        return true;
      }
    }

    /// <summary>
    /// Change the position in an ordered collection by moving the specified object
    /// and it's neighbor (if there is one) down one position in the collection
    /// </summary>
    /// <param name="toMoveDown">Object to be moved(must be member of this collection)</param>
    /// <returns>True on success, false if it is the last object in the collection</returns>
    public bool MoveDown(IOrderable toMoveDown) {
      if (toMoveDown == null)
        throw new ArgumentNullException("toMoveDown");
      if (!IsOrdered)
        throw new InvalidOperationException("Cannot MoveUp on a non ordered collection");
      int my, your;
      T temp;
      lock (SyncRoot) {
        my = toMoveDown.Order;
        if (my < 0 || my >= Count || !ReferenceEquals(list[my], toMoveDown))
          throw new ArgumentException("Object is null or not at correct index in collection");
        if (my == list.Count - 1)
          return false;
        your = my + 1;
        temp = list[your];
        list[your] = (T)(Object)toMoveDown;
        list[my] = temp;
        toMoveDown.Order = your;
        if (temp != null)
          ((IOrderable)temp).Order = my;
        OnChanged();
        return true;
      }
    }

    /// <summary>
    /// Load a strongly typed array with the collection contents.
    /// </summary>
    /// <param name="array">To destination aray (must be of size Count or greater)</param>
    /// <param name="startIndex">The index in the array to start copying</param>
    public void CopyTo(T[] array, int startIndex) {
      lock (SyncRoot) {
        list.CopyTo(array, startIndex);
      }
    }

    /// <summary>
    /// Insert an object into a collection at a specified index.
    /// </summary>
    /// <param name="index">The index where the object is to be inserted</param>
    /// <param name="obj">The object to insert</param>
    public void Insert(int index, Object obj) => Insert(index, (T)obj);
    public void Insert(int index, T obj) {
      lock (SyncRoot) {
        if (obj.IsInvalid)
          throw new InvalidOperationException("Attempt to add an invalid object to a collection");
        list.Insert(index, obj);
        if (IsOrdered)
          ReorderFrom(index);
        AddToIndexes(obj);
      }
      AdditionMaintenance(obj);
    }
    #endregion

    /// <summary>
    /// A convenience function to get a human readable string to describe the collection.
    /// When it has no parent, returns a plural title case of the element class.
    /// </summary>
    public string TitleText {
      get {
        if (parent == null) {
          // no title possible, just use title case of dynamic class name
          return Utl.TitleCase(Class.Plural);
        }
        else {
          var m = (Member)parent.Class.FindMember(slot);
          return String.Format("{0} in {1}", Utl.TitleCase(m.FriendlyName), parent.TitleText);
        }
      }
    }

    /// <summary>
    /// A convenience function to get a a phrase to describe the collection. Intended for use in auto generated error messages
    /// or descriptions.
    /// </summary>
    /// <returns>A human readable nominative description of the collection. For example "Employees in Department 5" or "Departments"</returns>
    public string NominativeText {
      get {
        if (parent == null) {
          // no title possible, just use title case of dynamic class name
          return Utl.TitleCase(Class.Plural);
        }
        else {
          var m = (Member)parent.Class.FindMember(slot);
          return parent.NominativeText + " " + m.FriendlyName;
        }
      }
    }
    public bool CallTree(CallTreeData callTreeData, int slot) {
      if (!callTreeData.TreeCallContained(this, slot, callTreeData))
        return false;
      foreach (T obj in list) {
        Persistent _obj = obj;
        if (_obj != null)
          _obj.CallTree(callTreeData, slot);
      }
      return true;
    }
    /// <summary>
    /// Return the default <see cref="Layout">Layout</see> to use when no other guidance is
    /// given. The layout depends on what type of list and what dynamic type are used.
    /// </summary>
    public Layout GetDefaultLayout() {
      if (Flags.AllSet(FlagSet.Diverse | FlagSet.MultipleMany))
        return Layout.DiverseLookup;
      LayoutType type = Flags.AllSet(FlagSet.MultipleMany) ? LayoutType.Form : LayoutType.Grid;
      return Class.GetDefaultLayout(type);
    }
    public override string ToString() {
      return NominativeText;
    }
    #region IEnumerable Members
    /// <summary>
    /// Enumerates the non-null elements of the collection
    /// </summary>
    /// <returns>The enumerator</returns>
    public IEnumerator<T> GetEnumerator() {
      int i;
      for (i = 0; i < list.Count; ++i)
        if (list[i] != null)
          yield return list[i];
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
    #endregion

    public bool Equals(IIxdevexList other) {
      return ReferenceEquals(this, other);
    }
  }
}
