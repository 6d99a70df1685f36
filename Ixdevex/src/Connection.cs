/*
 * Pairs outgoing requests with their responses and removes repeats of incoming requests, for a
 * transport that subclasses supply through DoSend. Send registers a RequestState under the
 * message's index, hands the message to DoSend on another thread, and blocks until ReceiveResponse
 * wakes it, the timeout passes, or Close releases it. ReceiveRequest keeps one RequestState per
 * incoming index, so the receive handler runs once and a repeated request either gets nothing or
 * the stored response again. A background thread removes completed entries once they age past
 * Settings.RequestStateExpiry. Close stops that thread, wakes every blocked sender with an
 * ExitSession response and empties both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdevex
{
    public abstract class Connection
    {
        protected enum ConnectionState
        {
            Unconnected,
            Connected,    // Ready to send/receive
            Disconnecting, // Sending ExitSession, awaiting response
            Disconnected,  // Connection inactive 
        }

        private string address;
        private Receive receive;
        private SessionThreadContext sessionThreadContext;

        /// <summary>
        /// Volatile because the prune thread and sending threads read it without taking a lock.
        /// </summary>
        private volatile ConnectionState state;
        private Thread pruneThread;
        /// <summary>
        /// Starts at 1 and NextRequestNumber increments before returning, so the first request
        /// number handed out is 2.
        /// </summary>
        private int nextRequestNumber = 1;

        /// <summary>
        /// Outgoing requests still waiting for, or recently given, a response, keyed by
        /// MessageIndex. Each dictionary is also its own lock object.
        /// </summary>
        private Dictionary<long, RequestState> requestsSent;
        /// <summary>
        /// Incoming requests keyed by MessageIndex, kept after handling so that repeats can be
        /// recognised and answered from the stored response.
        /// </summary>
        private Dictionary<long, RequestState> requestsReceived;

        internal Connection(string address, Receive receive, SessionThreadContext threadContext)
        {
            this.address = address;
            this.receive = receive;
            sessionThreadContext = threadContext; // Use flag to enable pruning which requies a running session
            state = ConnectionState.Unconnected;
            requestsReceived = new Dictionary<long, Connection.RequestState>();
            requestsSent = new Dictionary<long, Connection.RequestState>();

            // Without a context there is no session to name the thread after, so pruning waits
            // until the SessionThreadContext setter supplies one.
            if (threadContext != null)
                StartPruneThread();
        }

        internal abstract void DoSend(Message message);

        private void StartPruneThread()
        {
            pruneThread = new Thread(PruneRequests);
            // Reads ActiveSession, so the context must already have a session when pruning starts.
            pruneThread.Name = sessionThreadContext.ActiveSession.ShortName + "Prune";
            pruneThread.IsBackground = true;
            pruneThread.Start();
        }

        /// <summary>
        /// Sleeps first and prunes afterwards, so the first prune happens one expiry period after
        /// the thread starts. The state check runs only once per cycle, so the loop can take up to
        /// one more sleep to notice Disconnected.
        /// </summary>
        private void PruneRequests()
        {
            while (state != ConnectionState.Disconnected)
            {
                Thread.Sleep(Settings.RequestStateExpiry);
                try
                {
                    long count = PruneDictionary(requestsReceived);
                    if (count > 0)  // No locking as informational.
                        Logger.LogVerbose("Pruned {0} received requests", count);
                    
                    count = PruneDictionary(requestsSent);
                    if (count > 0)  // No locking as informational.
                        Logger.LogVerbose("Pruned {0} sent requests", count);
                }
                catch (ThreadAbortException) // Typically session closing.
                {
                    // Close aborts this thread, and the abort may land in the sleep or in the
                    // prune itself.
                    return;
                }
                catch (Exception ex)
                {
                    // Any other error is logged and the loop goes on, so one failed prune does not
                    // stop later ones.
                    Logger.LogError("Error pruning expired requests.\n\n {0}", Utl.ExceptionText(ex, true));
                }
            }
        }

        /// <summary>
        /// Expired keys are gathered first and removed afterwards, because removing entries from a
        /// Dictionary while enumerating it throws. The lock keeps Send, ReceiveResponse and
        /// ReceiveRequest out during the scan.
        /// </summary>
        private static int PruneDictionary (Dictionary<long, RequestState> requests)
        {
            lock (requests)
            {
                List<long> expired = new List<long>();
                foreach (KeyValuePair<long, RequestState> kvp in requests)
                    if (kvp.Value.IsExpired)
                        expired.Add(kvp.Key);

                foreach (long key in expired)
                    requests.Remove(key);

                return expired.Count;
            }
        }

        internal SessionThreadContext SessionThreadContext
        {
            get { return sessionThreadContext; }
            set
            {
                // Assigning a non-null context starts pruning, the same as passing one to the
                // constructor.
                sessionThreadContext = value;
                if (sessionThreadContext != null)
                    StartPruneThread();
            }
        }

        internal string Name
        {
            get 
            {
                int at = address.IndexOf("//");
                if (at < 0)
                    return string.Empty;
                at = address.IndexOf('/', at + 2);
                return at < 0 ? string.Empty : address.Substring(at + 1).Replace("/", ""); 
            }
        }

        protected ConnectionState State
        {
            get { return state; }
            set { state = value; }
        }

        internal Session Session
        {
            get 
            {
                SessionThreadContext stc = sessionThreadContext;
                return stc == null ? null : stc.ActiveSession; 
            }
        }

        internal string Address { get { return address; } }

        /// <summary>
        /// Interlocked keeps numbers distinct when several threads send at once.
        /// </summary>
        internal int NextRequestNumber { get { return Interlocked.Increment(ref nextRequestNumber); } }

        protected Uri Uri { get { return new Uri(address); } }

        protected Receive Receive { get { return receive; } }
        
       
        #region Error Messages
        internal Message ErrorMessage(Exception ex, ErrorLocation location)
        {
            // The false and true arguments yield a short and a detailed text for the same
            // exception.
            return ErrorMessage(Utl.ExceptionText(ex, false), Utl.ExceptionText(ex, true), location);
        }

        internal Message ErrorMessage(string simpleMessage, ErrorLocation location)
        {
            return ErrorMessage(simpleMessage, null, location);
        }

        internal Message ErrorMessage(string simpleMessage, string detailMessage, ErrorLocation location)
        {
            // The payload is written as location, simple text, then detail text, which is the
            // exact order CheckForError reads it back.
            Logger.LogError("Error From: {0}\n    {1}", location, simpleMessage);
            Message result = new Message(MessageType.ErrorReturn);
            result.Append((int)location);
            result.Append(simpleMessage);
            result.Append(detailMessage);
            return result;
        }

       

        /// <summary>
        /// Messages of any other type pass through unchanged. An ErrorReturn is always turned into
        /// an exception, so callers only need to handle the normal reply.
        /// </summary>
        internal void CheckForError(string caller, Message message)
        {
            if (message.MessageType == MessageType.ErrorReturn)
            {
                message.Readable = true;
                ErrorLocation location = (ErrorLocation)message.ReadInt32();
                string simpleMessage = message.ReadString();
                string detailMessage = message.ReadString();
                // A missing or empty detail, as the two-argument ErrorMessage produces, gives a
                // user exception holding only the simple text. Otherwise the exception text also
                // names the caller and the remote location.
                if (string.IsNullOrEmpty(detailMessage))
                    throw new IxdevexUserException(simpleMessage);
                else
                {
                    string text = string.Format("{0}\n\n{1}\n\n(Returned to {2} from {3})", simpleMessage, detailMessage, caller, location);
                    throw new IxdevexNetException(text);
                }
            }
        }
        #endregion

        #region Message handling

        /// <summary>
        /// Blocks the calling thread until the matching response arrives, the timeout passes, or
        /// Close releases it. It always returns a message and never null.
        /// </summary>
        internal virtual Message Send(Message message)
        {
            if (state == ConnectionState.Disconnected)  // May occur if here is a wait at close connection time.
                return ExitSessionResponse();  // Simulate a response from the connection.

            message.IsResponse = false;
            int index = NextRequestNumber;
            message.RequestNumber = index;
            RequestState request = new RequestState();
            // The entry is moved to Waiting and added to requestsSent before DoSend runs. A reply
            // that arrives very quickly then still finds it, instead of being dropped by
            // ReceiveResponse.
            request.SendRequest();

            lock (requestsSent)
            {
                requestsSent.Add(message.MessageIndex, request);
            }

            // DoSend runs through the session's CallConcurrent rather than directly on this
            // thread.
            Session.ActiveSession.CallConcurrent(DoSend, message);

            Message result;
            if (message.MessageType == MessageType.ExitSession || message.MessageType == MessageType.Exit)
            {
                // Exit messages get a local response, none is awaited from the other side.
                result = new Message(MessageType.ExitSession);
                request.ReceiveResponse(result);
            }
            else
            {
                int timeout = Settings.RequestResponseTimeout;
                // Once the session is ending, the shorter or longer ServerStoppingTimeout applies
                // instead of the normal request timeout.
                if (this.Session != null && this.Session.SessionIsEnding)
                    timeout = Settings.ServerStoppingTimeout;
                result = request.WaitOnResponse(timeout);
                // Null here can only mean the wait timed out, because Close supplies an
                // ExitSession message rather than null. Turning it into an ErrorReturn lets
                // CheckForError raise it like any remote error.
                if (result == null)
                    result = ErrorMessage("Timed Out, Request Number: " + index, ExecutionContext.IsServer ? ErrorLocation.ServerWaiting : ErrorLocation.ViewerWaiting);
            }
            return result;
        }

        /// <summary>
        /// Routes a reply to the waiting Send by MessageIndex. A reply whose index is unknown is
        /// ignored without a trace, for example after pruning or Close removed the entry.
        /// </summary>
        internal void ReceiveResponse(Message message)
        {
            RequestState rs;
            lock (requestsSent)
            {
                if (!requestsSent.TryGetValue(message.MessageIndex, out rs))
                    return;
            }
            // Called after the dictionary lock is released. RequestState has its own lock, so
            // waking the sender never holds up the dictionary.
            rs.ReceiveResponse(message);
        }

        /// <summary>
        /// A new index gets a fresh RequestState in Base. A repeated index reuses the existing one,
        /// and its state decides what happens next.
        /// </summary>
        protected void ReceiveRequest(Message request)
        {
            long index = request.MessageIndex;
            RequestState rs;
            lock (requestsReceived)
            {
                if (!requestsReceived.TryGetValue(index, out rs))
                {
                    rs = new RequestState();
                    requestsReceived.Add(index, rs);
                }
            }

            Message response;
            // True only on the first arrival. A repeat that comes while the original is still
            // being handled returns false with a null response. A repeat that comes after
            // completion returns false with the stored response.
            bool wasReceived = rs.ReceiveRequest(out response);
            if (wasReceived)
            {
                // The handler runs outside both locks, so a slow request does not block other
                // incoming requests. The response is stored before it is sent, so any later repeat
                // can be answered from it.
                response = receive(request);
                response.SetAsResponseTo(request);
                rs.SendResponse(response);
            }

            // Null only for a repeat whose original is still in progress, and nothing is sent for
            // it.
            if (response != null)
                DoSend(response);
        }


        #endregion

        #region Close 
        internal virtual void Close()
        {
            if (pruneThread != null)
            {
                // Pruning ends first, so it cannot run against the dictionaries while they are
                // cleared below.
                pruneThread.Abort(); // Ending the session so no point pruning
                pruneThread = null;
            }

            Message exitSessionResponse = ExitSessionResponse();
            // Unblock any waits for request responses
            lock (requestsSent)
            {
                // Only Waiting entries are given the response. Calling ReceiveResponse on a Base
                // entry would throw, and on a Complete entry it would only log a repeated
                // response.
                foreach (RequestState rs in requestsSent.Values)
                    if (rs.IsWaiting)
                        rs.ReceiveResponse(exitSessionResponse);
                requestsSent.Clear();
            }

            // Entries for incoming requests are dropped without any reply.
            lock (requestsReceived)
                requestsReceived.Clear(); // Let the sessions terminate normally
        }

        private Message ExitSessionResponse()
        {
             // May be more response types in the future, must set as if its a response
            return new Message(MessageType.ExitSession) { Session = this.Session, IsResponse = true };
        }
        #endregion

        #region Request state
        /// <summary>
        /// Tracks one request on either side through Base, then Waiting, then Complete. A sender
        /// calls SendRequest, then WaitOnResponse, and ReceiveResponse completes it. A receiver
        /// calls ReceiveRequest, then SendResponse. Every transition happens under lock(this), and
        /// any call made in the wrong state is logged and throws.
        /// </summary>
        private class RequestState
        {
            private enum State
            {
                Base,
                Waiting,
                Complete,
            }

            private Message response;
            private State state;
            private DateTime responseTime;

            internal RequestState()
            {
                state = State.Base;
                responseTime = default(DateTime);
            }

            internal bool IsExpired
            {
                get
                {
                    // Only completed entries with a recorded time can expire. For example, with an
                    // expiry of 60000 ms an entry answered 61 s ago is expired, while a Waiting
                    // entry never is.
                    if (state == State.Complete && responseTime != default(DateTime))
                        return (int)(DateTime.Now - responseTime).TotalMilliseconds > Settings.RequestStateExpiry;
                    return false;
                }
            }

            internal bool IsWaiting { get { return state == State.Waiting; } }

            internal void SendRequest()
            {
                lock (this)
                {
                    if (state != State.Base)
                    {
                        string text = "State " + state + " on SendRequest";
                        Logger.LogWarning(text);
                        throw new InvalidOperationException(text);
                    }
                    state = State.Waiting;
                }
            }

            /// <summary>
            /// Monitor.Wait releases the lock while it sleeps, so ReceiveResponse can take the
            /// lock, store the response and pulse. If the reply came before this call, the state is
            /// already Complete and the method returns at once.
            /// </summary>
            internal Message WaitOnResponse(int timeoutMillis)
            {
                lock (this)
                {
                    switch (state)
                    {
                        case State.Waiting:
                            Monitor.Wait(this, timeoutMillis);
                            // Reached both on a pulse and on a timeout. After a timeout the
                            // response is still null and the entry is marked Complete, so a reply
                            // arriving later is only logged as a repeat.
                            state = State.Complete;
                            if (responseTime == default(DateTime))
                                responseTime = DateTime.Now;
                            return response;
                        case State.Complete:
                            return response;
                        default:
                            string text = "State " + state + " on WaitOnResponse";
                            Logger.LogWarning(text);
                            throw new InvalidOperationException(text);
                    }
                }
            }

            internal void ReceiveResponse(Message response)
            {
                lock (this)
                {
                    switch (state)
                    {
                        case State.Waiting:
                            this.response = response;
                            state = State.Complete;
                            Monitor.Pulse(this);
                            break;
                        case State.Complete:
                            Logger.LogInfo("Duplicated response received. Session {0}, #{1}", response.SessionObjectNumber, response.RequestNumber);
                            break;
                        default:
                            string text = "State " + state + " on ReceiveResponse";
                            Logger.LogWarning(text);
                            throw new InvalidOperationException(text);
                    }
                    // Also set when a repeat arrives, which restarts the expiry period for this
                    // entry.
                    responseTime = DateTime.Now;
                }
            }

            internal bool ReceiveRequest(out Message response)
            {
                lock (this)
                {
                    response = null;
                    switch (state)
                    {
                        case State.Base:
                            state = State.Waiting;
                            return true;
                        case State.Waiting:
                            Logger.LogInfo("Duplicated Request - original being handled.");
                            return false;
                        case State.Complete:
                            response = this.response;
                            Logger.LogInfo("Duplicated Request - response resent. Session {0}, #{1}", response.SessionObjectNumber, response.RequestNumber);
                            return false;
                        default:
                            string text = "State " + state + " on ReceiveRequest";
                            Logger.LogWarning(text);
                            throw new InvalidOperationException(text);
                    }
                }
            }

            /// <summary>
            /// Only valid after ReceiveRequest has moved the state to Waiting. Storing the response
            /// here is what allows a later repeat to have it resent.
            /// </summary>
            internal void SendResponse(Message response)
            {
                lock (this)
                {
                    if (state != State.Waiting)
                    {
                        string text = "State " + state + " on SendResponse";
                        Logger.LogWarning(text);
                        throw new InvalidOperationException(text);
                    }
                    this.response = response;
                    state = State.Complete;
                    responseTime = DateTime.Now;
                }
            }
        }
        #endregion
    }
}
