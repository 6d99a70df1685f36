/*
 * Tracks which persistent objects and lists a peer is viewing, listens for their changes, and
 * batches those changes into Propagation messages. ExtractVisiblesFrom rebuilds the subscription
 * sets from a message that lists what the peer views, and ViewerRequested adds single
 * subscriptions. The Modified and Changed handlers record pending mutations and start a one-shot
 * timer. When the timer fires, Propagate serializes the pending state through AddMutationsTo,
 * which clears it, and sends the message on the session's connection. The shared collections are
 * guarded by locking objectMutations.
 */
using System;
using System.Text; 
using System.Threading; 
using System.Collections.Generic;
using Ixdevex.Util;
 
namespace Ixdevex  
{ 
    internal class MutationPropagator : IDisposable  
    { 
        private const int DefaultCollectionCapacity = 100;
        private SessionThreadContext sessionThreadContext;
        /// <summary>
        /// Deadline in Environment.TickCount milliseconds, set when the first mutation of a batch
        /// arrives; once it has passed, later mutations no longer push the timer back.
        /// </summary>
        private int nextPropagationTicks;
        private Timer propagationTimer;
        /// <summary>
        /// True from the first recorded mutation of a batch until AddMutationsTo clears the batch.
        /// </summary>
        private bool propagationOutstanding;
        private Dictionary<Reference,Persistent> objectSubscriptions;
        private Set<IIxdevexList> listSubscriptions;
        private Set<Persistent> objectMutations;
        private Dictionary<IIxdevexList,List<LinkageEventArgs>> listMutations;
        /// <summary>
        /// Flat list of pairs: each provisional reference is followed by the persistent reference
        /// that replaced it, so the pair count is Count / 2.
        /// </summary>
        private List<Reference> referenceMutations;   // sequence is (from, to)
        /// <summary>
        /// Built once in the constructor and reused for every attach and detach of the handlers.
        /// </summary>
        private PersistentEventHandler objectModified;
        private LinkageEventHandler listChanged;

        internal MutationPropagator(SessionThreadContext sessionThreadContext)
        {
            this.sessionThreadContext = sessionThreadContext;
            this.objectSubscriptions = new Dictionary<Reference, Persistent>(DefaultCollectionCapacity);
            this.listSubscriptions = new Set<IIxdevexList>(200);
            this.objectMutations = new Set<Persistent>(200);
            this.listMutations = new Dictionary<IIxdevexList,List<LinkageEventArgs>>(DefaultCollectionCapacity);
            this.referenceMutations = new List<Reference>();
            this.objectModified = new PersistentEventHandler(obj_Modified);
            this.listChanged = new LinkageEventHandler(list_Changed);
            // Created with both due time and period infinite, so it stays dormant until
            // StartPropagationTimer schedules a single firing.
            this.propagationTimer = new Timer(Propagate, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Moves a subscription carried over from the old set into the new one so its handler stays
        /// attached, reuses one already added earlier in the same message, or else dereferences and
        /// attaches a handler. It then compares the peer's version with the local one: peer 3 and
        /// local 5 queues the object as a mutation, while peer 5 and local 5 drops any pending
        /// mutation for it.
        /// </summary>
        private void EnsureSubscription(Reference reference, Persistent obj, int version, Dictionary<Reference,Persistent> newObjectSubscriptions)
        {
            Persistent replacement;
            if (objectSubscriptions.TryGetValue(reference, out replacement))
            {
                newObjectSubscriptions[reference] = replacement;
                // Removing it from the old set stops the sweep at the end of ExtractVisiblesFrom
                // from detaching its handler.
                objectSubscriptions.Remove(reference);
                obj = replacement;
            }
            else if (newObjectSubscriptions.TryGetValue(reference, out replacement))
                obj = replacement;
            else
            {
                // obj is null when the caller only has a reference read from a message.
                if (obj == null) obj = reference.DeReference(null);
                newObjectSubscriptions[reference] = obj;
                obj.Modified += objectModified;
            }
            if (obj.VersionNumber > version) objectMutations.Add(obj); else objectMutations.Remove(obj);
        }

        /// <summary>
        /// Returns true only for a list that was not subscribed before this message. Such a list
        /// gets a handler and a queued LinkRefresh so its whole contents go to the peer. Duplicates
        /// within the message and lists carried over from the old set return false.
        /// </summary>
        private bool EnsureSubscription(IIxdevexList list, Set<IIxdevexList> newListSubscriptions)
        {
            if (newListSubscriptions.Contains(list)) return false;
            newListSubscriptions.Add(list);
            if (listSubscriptions.Contains(list))
            {
                listSubscriptions.Remove(list);
                return false;
            }
            else
            {
                list.Changed += listChanged;
                List<LinkageEventArgs> mutations = new List<LinkageEventArgs>();
                mutations.Add(new LinkageEventArgs(list, null, LinkageEventArgs.EventReason.LinkRefresh));
                listMutations[list] = mutations;
                return true;
            }
        }

        /// <summary>
        /// Subscribes to the object if its reference is not already subscribed, and drops any
        /// pending mutation queued for it.
        /// </summary>
        internal void ViewerRequested(Persistent obj)
        {
            lock (objectMutations)
            {
                Reference subscribeReference = obj.ToReference();
                if (!objectSubscriptions.ContainsKey(subscribeReference))
                {
                    objectSubscriptions.Add(subscribeReference, obj);
                    obj.Modified += objectModified;
                }
                objectMutations.Remove(obj);
            }
        }

        internal void ViewerRequested(IIxdevexList list)
        {
            lock (objectMutations)
            {
                // Throws before any subscription is changed.
                if (list.Parent == null) throw new ArgumentException("Cannot propagate mutations to list with null parent.");
                if (!listSubscriptions.Contains(list))
                {
                    listSubscriptions.Add(list);
                    list.Changed += listChanged;
                }
                // For lists whose class is not a ViewClass, every member is subscribed as well.
                // The nested call takes the same lock again, which Monitor allows on the same
                // thread.
                if (!(list.Class is ViewClass))
                {
                    foreach (Persistent obj in list)
                        ViewerRequested(obj);
                }
                // Any queued change for the list, including a pending refresh, is discarded.
                listMutations.Remove(list);
            }
        }

        /// <summary>
        /// Only a subscribed provisional object is rekeyed under its persistent reference and
        /// recorded as a (from, to) pair. Its Modified handler stays attached because the object
        /// instance is unchanged.
        /// </summary>
        internal void ProvisionalPersisted(Reference provisionalRef, Reference persistentRef, Persistent obj)
        {
            lock (objectMutations)
            {
                if (objectSubscriptions.Remove(provisionalRef))     // it's important this goes while we have the lock, to avoid a race with Viewer_Requested
                {
                    objectSubscriptions[persistentRef] = obj;
                    referenceMutations.Add(provisionalRef);
                    referenceMutations.Add(persistentRef);
                }
            }
        }
        
        /// <summary>
        /// Detaches every handler and stops the timer. Pending mutations are left in place.
        /// </summary>
        public void Dispose()
        {
            foreach (Persistent obj in objectSubscriptions.Values)
                obj.Modified -= objectModified;
            foreach (IIxdevexList list in listSubscriptions)
                list.Changed -= listChanged;
            objectSubscriptions.Clear();
            listSubscriptions.Clear();
            propagationTimer.Dispose();
        }

        /// <summary>
        /// The message holds requestCount groups, each with a count of entries. Each entry is a
        /// boolean, then either a parent reference, slot number and parent version for a list, or a
        /// reference and version for an object. Entries already subscribed are moved into the fresh
        /// sets, so whatever remains in the old sets afterwards is no longer viewed.
        /// </summary>
        internal void ExtractVisiblesFrom(Message message)
        {
            lock (objectMutations)
            {
                Dictionary<Reference,Persistent> newObjectSubscriptions = new Dictionary<Reference,Persistent>();
                Set<IIxdevexList> newListSubscriptions = new Set<IIxdevexList>();
                int requestCount = message.ReadInt32();
                for (int i = 0; i < requestCount; i++)
                {
                    int count = message.ReadInt32();
                    for (int j = 0; j < count; j++)
                    {
                        bool isListRequest = message.ReadBoolean();
                        if (isListRequest)
                        {
                            Reference parentReference = message.ReadIReference();
                            int slotNumber = message.ReadInt32();
                            int parentVersion = message.ReadInt32();
                            EnsureSubscription(parentReference, null, parentVersion, newObjectSubscriptions);
                            // The list is the member value at slotNumber of the dereferenced
                            // parent.
                            IIxdevexList list = (IIxdevexList)parentReference.DeReference(null).GetMemberValue(slotNumber);
                            if (EnsureSubscription(list, newListSubscriptions) && !(list.Class is ViewClass))
                            {
                                foreach (object obj in list)
                                {
                                    Persistent child = (Persistent)obj;
                                    // Passing the child's own version means it is not queued as a
                                    // mutation, and any pending mutation for it is dropped.
                                    EnsureSubscription(child.ToReference(), child, child.VersionNumber, newObjectSubscriptions);
                                }
                            }
                        }
                        else
                        {
                            Reference reference = message.ReadIReference();
                            int version = message.ReadInt32();
                            EnsureSubscription(reference, null, version, newObjectSubscriptions);
                        }
                    }
                }
                // At this point the old sets hold only entries absent from this message, so their
                // handlers are detached before the sets are replaced.
                foreach (Persistent obj in objectSubscriptions.Values)
                    obj.Modified -= objectModified;
                objectSubscriptions.Clear();
                objectSubscriptions = newObjectSubscriptions;
                foreach (IIxdevexList list in listSubscriptions)
                    list.Changed -= listChanged;
                listSubscriptions.Clear();
                listSubscriptions = newListSubscriptions;
            }
        }
 
        private void obj_Modified(object sender, PersistentEventArgs args) 
        {
            lock (objectMutations)
            {
                Persistent obj = args.Target;
                // objectMutations is a set, so repeated modifications of one object produce a
                // single entry.
                objectMutations.Add(obj);
                StartPropagationTimer();
            }
        }
 
        /// <summary>
        /// A LinkCreation event always queues the new member object. The list change itself is
        /// skipped when a refresh is already pending, because the refresh resends the whole list,
        /// or when the list is flagged Volatile.
        /// </summary>
        private void list_Changed(object sender, LinkageEventArgs args)  
        {
            lock (objectMutations)
            {
                IIxdevexList list = args.Collection;
                List<LinkageEventArgs> mutationList;
                bool mListChanged = listMutations.TryGetValue(list, out mutationList);
                // Only the first queued entry is checked, which is where EnsureSubscription places
                // its LinkRefresh.
                bool pendingRefresh = mListChanged && mutationList[0].Reason == LinkageEventArgs.EventReason.LinkRefresh;
                if (args.Reason == LinkageEventArgs.EventReason.LinkCreation) objectMutations.Add(args.Containee);
                if (pendingRefresh || list.Flags.AllSet(FlagSet.Volatile)) return;  // no change needed if there's an outstanding refresh
                if (!mListChanged)
                {
                    mutationList = new List<LinkageEventArgs>();
                    listMutations[list] = mutationList;
                }
                mutationList.Add(args);
                // A refresh also queues every current member as an object mutation.
                if (args.Reason == LinkageEventArgs.EventReason.LinkRefresh)
                    foreach (Persistent obj in list)
                        objectMutations.Add(obj);
                StartPropagationTimer();
            }
        }
        
        /// <summary>
        /// Each call before the deadline reschedules the timer PropagatorDelay from now, so a burst
        /// keeps deferring it. Once the deadline passes, the last scheduled firing stands. For
        /// example, with an interval of 1000 and a delay of 100, mutations every 50 ms keep
        /// deferring the send until about 1000 ms after the first one.
        /// </summary>
        private void StartPropagationTimer() 
        {
            if (!propagationOutstanding)    // if the propagation timer isn't already going, we need to start it
            {
                propagationOutstanding = true;
                nextPropagationTicks = System.Environment.TickCount + Settings.PropagatorInterval;
            }
            if (System.Environment.TickCount < nextPropagationTicks)
                 propagationTimer.Change(Settings.PropagatorDelay, Timeout.Infinite);
        } 
 
        /// <summary>
        /// Runs on a timer thread, so it installs the session thread context first. The message is
        /// built under the lock but sent after the lock is released, so the handlers are not
        /// blocked during the send.
        /// </summary>
        private void Propagate(object state) 
        {
            Session.SessionThreadContext = sessionThreadContext;
            Message message;
            lock (objectMutations)
            {
                // With nothing pending, no message is sent.
                if (referenceMutations.Count + objectMutations.Count + listMutations.Count == 0) return;
                message = new Message(MessageType.Propagation);
                AddMutationsTo(message);
            }
            try
            {
                Connection connection = sessionThreadContext.ActiveSession.Connection;
                Message response = connection.Send(message);
                connection.CheckForError("Propagation", response);            
            }
            catch (Exception exception)
            {
                // Failures are logged and not retried. The pending mutations were already cleared
                // while the message was built.
                Logger.LogError("Error return from Propagation message:\n{0}", Utl.ExceptionText(exception, true));
            }
        }

        /// <summary>
        /// Writes three sections in order: the reference pairs, the full modified objects, and the
        /// list events. A refresh event is followed by the list's count and member references. It
        /// then clears everything and cancels the timer, so the next mutation starts a new batch.
        /// </summary>
        internal void AddMutationsTo(Message message)
        {
            lock(objectMutations)
            {
                // For example, two persisted provisional objects give four stored references and a
                // count of 2.
                int referenceMutationCount = referenceMutations.Count / 2;
                int objectMutationCount = objectMutations.Count;
                // This counts events rather than lists: list A with two events and list B with one
                // give 3.
                int listMutationCount = 0;
                foreach (List<LinkageEventArgs> mutations in listMutations.Values)
                    listMutationCount += mutations.Count;
                message.Append(referenceMutationCount);
                foreach (Reference reference in referenceMutations)
                    message.Append(reference);
                message.Append(objectMutationCount);
                foreach (Persistent obj in objectMutations)
                    message.AppendObject(obj);
                message.Append(listMutationCount);
                foreach (KeyValuePair<IIxdevexList,List<LinkageEventArgs>> kvp in listMutations)
                {       // in general each list will have no more than one change, but can contain multiple changes in rare situations (requested refresh, subscription set bug) and it can't hurt anything to send the changes individually (the peer simply does them one after another) 
                    foreach (LinkageEventArgs args in kvp.Value)    // comparatively rare, so not worth a GetEnumerator kind of implementation like Set<Persistent> has to atypically (see Set<Persistent>.GetEnumerator)
                    {
                        args.AppendToMessage(message);
                        if (args.Reason == LinkageEventArgs.EventReason.LinkRefresh)
                        {
                            IIxdevexList list = kvp.Key;
                            message.Append(list.Count);
                            foreach (object item in list)
                            {
                                Persistent obj = (Persistent)item;
                                message.Append(obj);
                            }
                        }
                    }
                }
                referenceMutations.Clear();
                objectMutations.Clear();
                listMutations.Clear();
                propagationOutstanding = false;
                propagationTimer.Change(Timeout.Infinite, Timeout.Infinite);  // cancel it
            }
        }

        /// <summary>
        /// Builds diagnostic text of the pending state. Its list section reports the number of
        /// lists, not the number of events.
        /// </summary>
        private string DumpMutations() 
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(String.Format("MutationPropagator:\n{0} reference mutations", referenceMutations.Count));
            for (int i = 0; i < referenceMutations.Count; i += 2)
                sb.AppendLine(String.Format("  From:{0} To:{1}", referenceMutations[i], referenceMutations[i+1]));
            sb.AppendLine(String.Format("\n{0} object mutations", objectMutations.Count));
            foreach (Persistent obj in objectMutations)
                sb.AppendLine(String.Format("  Ref:{0} Obj:{1}", obj.ToReference(), obj));
            sb.AppendLine(String.Format("\n{0} list mutations", listMutations.Count));
            // in general each list will have no more than one change, but can contain multiple changes in rare situations (requested refresh, subscription set bug) and it can't hurt anything to send the changes individually (the peer simply does them one after another) 
            foreach (KeyValuePair<IIxdevexList,List<LinkageEventArgs>> kvp in listMutations)
            {
                IIxdevexList list = kvp.Key;
                foreach (LinkageEventArgs args in kvp.Value)    // comparatively rare, so not worth a GetEnumerator kind of implementation like Set<Persistent> has to atypically (see Set<Persistent>.GetEnumerator)
                    sb.AppendLine(String.Format("  Parent:{0} Slot:{1} Count:{2} Mutation:{3}", list.Parent, list.Slot, list.Count, args));
             }
            return sb.ToString();
        }
    } 
} 
