using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdevex.Util {
    public class Sync {

        enum State { Ready, Waiting, Signalled, TimedOut, Complete };

        private State state;
        private object syncRoot;
        private object toPass;

        public Sync() {
            state = State.Ready;
            syncRoot = new object();
            toPass = null;
        }

        public bool TimedOut {
            get { return state == State.TimedOut; }
        }

        public void Signal() {
            Signal(null);
        }

        public void Signal(object toPass) {
            lock (syncRoot) {
            switch (state) {
            case State.Ready:
                //the waiting thread hasn't even wait()ed() yet, so 
                //forget about waking them up
                state = State.Signalled;
                this.toPass = toPass;
                break;
            case State.Waiting:
                //wait has been called and is waiting on this sync, so wake
                //them up and tell them they're allowed to go
                state = State.Complete;
                this.toPass = toPass;
                Monitor.Pulse(syncRoot);
                break;
            case State.TimedOut:
                //whoever was wait()ing() already gave up on this sync by
                //timing out, so don't bother doing anything
                break;
            default:
                throw new InvalidOperationException("Repeated Sync.Signal");
            }
            }
        }

        public object Wait() {
            return Wait(-1);
        }

        // returns the object passed to Signal, or null on timeout
        public object Wait(int timeoutMillis) {
            lock (syncRoot) {
            switch (state) {
            case State.Signalled:
                //someone has already finished signal()ing() by the time we
                //get around to wait()ing, so we're done.
                state = State.Complete;
                break;
            case State.Ready:
                //we haven't been either signal()ed or timedout()
                state = State.Waiting;
                bool gotSignal = Monitor.Wait(syncRoot, timeoutMillis);
                if (!gotSignal && state != State.Complete) {
                    //we got a timeout before the sync could be signal()ed(),
                    //so let the parent know about the timeout through
                    //the TimedOut property
                    state = State.TimedOut;
                }
                break;
            default:
                throw new InvalidOperationException("Repeated Sync.Wait");
            }
            return toPass;
            }
        }

        public static void Wait(IEnumerable<Sync> syncs) {
            foreach (Sync s in syncs) if (s.state == State.Waiting) {
                throw new InvalidOperationException("Repeated Sync.Wait");
            }
            foreach (Sync s in syncs) {
                s.Wait();
            }
        }

        public void Reset() {
            lock(syncRoot) switch(state) {
            case State.TimedOut:
            case State.Complete:
                state = State.Ready;
                toPass = null;
                break;
            case State.Ready: //== no-op
                break;
            case State.Waiting:
            case State.Signalled:
            default:
                throw new InvalidOperationException("Reset before completion or timeout");
            }
        }
    }
}
