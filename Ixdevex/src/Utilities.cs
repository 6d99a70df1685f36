/*
 * Holds general-purpose helpers. SessionSpecific<T> stores one value per session in an array
 * indexed by the active session's number, growing it when needed. CallTreeData bundles two tree
 * callbacks, a root-first flag and extra parameters, filling in do-nothing defaults. AppDomainWork
 * runs a piece of work in a separate AppDomain with its own session, then unloads the domain.
 * TreeDeserialiser reads gzip-compressed Message sequences and rebuilds an object tree,
 * registering each node by Reference so that later nodes can find their parents and referenced
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

namespace Ixdevex
{
    /// <summary>
    /// Each session reads and writes its own element, chosen by
    /// Session.ActiveSession.SessionNumber, so one shared field can carry a separate value per
    /// session.
    /// </summary>
    public struct SessionSpecific<T>
    {
        /// <summary>
        /// Static fields of a generic struct are per closed type, so every SessionSpecific&lt;T&gt;
        /// with the same T shares this lock for the first allocation.
        /// </summary>
        private static object locker = new object();
        private T[] storage;

        public T Value
        {
            get
            {
                int n = CheckCapacity();
                return storage[n];
            }
            set
            {
                int n = CheckCapacity();
                storage[n] = value;
            }
        }

        private int CheckCapacity()
        {
            int n = Session.ActiveSession.SessionNumber;
            // Double-checked locking: storage is re-tested inside the lock so that two threads
            // arriving together allocate only one array.
            if (storage == null)
            {
                lock (locker)
                {
                    if (storage == null)
                        storage = new T[Session.SessionCapacity];
                }
            }
            else if (n >= storage.Length)
            {
                // Growth locks on the current array itself and re-tests the length inside the
                // lock, so only one thread replaces a given array.
                lock (storage)
                {
                    if (n >= storage.Length)
                    {
                        // The array is reallocated at the current SessionCapacity and the old
                        // slots are kept. For example, with a length of 4, a capacity now of 16
                        // and n = 10, a 16-slot array receives entries 0 to 3 and slot 10 is then
                        // used.
                        T[] previousStorage = storage;
                        T[] newStorage = new T[Session.SessionCapacity];
                        previousStorage.CopyTo(newStorage,0);
                        storage = newStorage;
                    }
                }
            }
            return n;
        }
    }


    /// <summary>
    /// Carries the callbacks and options for a tree traversal: one callback for contained members,
    /// one for associated members, whether the root is handled first, and extra caller parameters.
    /// </summary>
    public class CallTreeData
    {
        private TreeCallContained treeCallContained;
        private TreeCallAssociated treeCallAssociated;
        private bool rootFirst;
        object[] parameters;

        public CallTreeData(TreeCallContained treeCallContained, params object[] parameters)
             : this(treeCallContained, new TreeCallAssociated(DefaultTreeCallAssociated), true, parameters)
        {
        }

        public CallTreeData(TreeCallContained treeCallContained, TreeCallAssociated treeCallAssociated,
                 params object[] parameters)
            : this(treeCallContained, treeCallAssociated, true, parameters)
        {
        }

        public CallTreeData(TreeCallContained treeCallContained, bool rootFirst, params object[] parameters)
            : this(treeCallContained, new TreeCallAssociated(DefaultTreeCallAssociated), rootFirst, parameters)
        {
        }

        public CallTreeData(TreeCallContained treeCallContained, TreeCallAssociated treeCallAssociated,
                 bool rootFirst, params object[] parameters)
        {
            // Null callbacks are replaced by the defaults, so both delegates are always callable.
            // rootFirst defaults to true in every constructor that omits it.
            this.treeCallContained = treeCallContained == null
                                   ? new TreeCallContained(DefaultTreeCallContained) : treeCallContained;
            this.treeCallAssociated = treeCallAssociated == null
                                    ? new TreeCallAssociated(DefaultTreeCallAssociated) : treeCallAssociated;
            this.rootFirst = rootFirst;
            this.parameters = parameters;
        }

        /// <summary>
        /// The default contained callback returns true for every node and slot.
        /// </summary>
        private static bool DefaultTreeCallContained(IClassified target, int slot, CallTreeData callTreeData)
        {
            return true;
        }

        /// <summary>
        /// The default associated callback does nothing.
        /// </summary>
        private static void DefaultTreeCallAssociated
                 (IClassified target, Persistent associator, int slot, CallTreeData callTreeData)
        { }

        public bool RootFirst
        {
            get
            {
                return rootFirst;
            }
        }
        public object[] Parameters
        {
            get
            {
                return parameters;
            }
        }
        public TreeCallContained TreeCallContained
        {
            get
            {
                return treeCallContained;
            }
        }
        public TreeCallAssociated TreeCallAssociated
        {
            get
            {
                return treeCallAssociated;
            }
        }
    }

    class AppDomainWork
    {
        /// <summary>
        /// Runs work(parameter) in a new AppDomain whose base directory is the folder of the
        /// executing assembly. Each call creates its own domain and unloads it afterwards.
        /// </summary>
        internal static void CallInAppDomain(Work<object> work, object parameter)
        {
            string domainName = "WorkerDomain";
            string ixdevexFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = ixdevexFolder;
            AppDomain domain = AppDomain.CreateDomain(domainName, null, setup);

            // The caller's development environment, folder and current environment reference are
            // captured here, because static state does not cross into the new AppDomain.
            WorkStarter ws = new WorkStarter(work, ExecutionContext.DevelopmentEnvironment
                                           , ixdevexFolder, The.Environment.ToReference(), parameter);

            try
            {
                // The callback targets an instance method of a [Serializable] class, so the
                // WorkStarter with its captured fields is copied into the new domain and StartWork
                // runs there.
                domain.DoCallBack(new CrossAppDomainDelegate(ws.StartWork));
            }
            finally
            {
                // The domain is unloaded in finally, so it is released even when the work throws.
                AppDomain.Unload(domain);
            }
        }

        [Serializable]
        class WorkStarter
        {
            Work<object> work;
            IDevelopmentEnvironment developmentEnvironment;
            string ixdevexFolder;
            object parameter;
            Reference environmentRef;
            /// <summary>
            /// Initialised when the WorkStarter is constructed, so the caller's
            /// Internet.SettingsName travels with the serialised object.
            /// </summary>
            string settingsName = Internet.SettingsName;

            internal WorkStarter(Work<object> work, IDevelopmentEnvironment developmentEnvironment,
                     string ixdevexFolder, Reference environmentRef, object parameter)
            {
                this.work = work;
                this.developmentEnvironment = developmentEnvironment;
                this.ixdevexFolder = ixdevexFolder;
                this.environmentRef = environmentRef;
                this.parameter = parameter;
            }

            /// <summary>
            /// Runs inside the new domain. It restores the static execution context (environment,
            /// folder, stand-alone location, verbose logging) before a session is started. The
            /// session logs to a LoggingUserInterface, its current environment is set from the
            /// passed reference, and an execution is open while the work runs. Afterwards
            /// EndSession is called before EndExecution.
            /// </summary>
            internal void StartWork()
            {
                ExecutionContext.DevelopmentEnvironment = developmentEnvironment;
                ExecutionContext.IxdevexFolder = ixdevexFolder;
                ExecutionContext.Location = ExecutionContext.Locations.StandAlone;
                Logger.LoggerLevel = TraceLevel.Verbose;
                Assembly metaAssembly = typeof(Persistent).Assembly;
                LoggingUserInterface loggingUi = new LoggingUserInterface();
                Session session = DbaSession.StartNewSession((UserInterface)loggingUi, metaAssembly, settingsName);
                session.CurrentEnvironment = (Environment)environmentRef.DeReference(null);
                Execution execution = session.StartExecution();
                work(parameter);
                session.EndSession();
                session.EndExecution(execution);
            }
        }
    }


    /// <summary>
    /// Rebuilds Persistent object trees from serialised Messages. An instance lives for one
    /// Deserialise call. The static previousNodeMap keeps the last completed map so that a
    /// following message can resolve references into the tree already read.
    /// </summary>
    public class TreeDeserialiser
    {
        private Dictionary<Reference, Persistent> nodeMap;
        private bool toProvisional;
        /// <summary>
        /// Assigned at the end of each successful DeserialiseFromMessage. Deserialise with
        /// usePreviousNodeMap reuses this same dictionary, so new nodes are added to it.
        /// </summary>
        private static Dictionary<Reference, Persistent> previousNodeMap;

        private TreeDeserialiser()
        { }

        public static Persistent Deserialise(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return Deserialise(fs);
            }
        }

        public static List<Message> Read(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                return Read(fs);
            }
        }

        public static Persistent Deserialise(Stream stream)
        {
            // The stream is fully decompressed into messages, but only the first one is
            // deserialised as the tree.
            Message serialised = Read(stream)[0]; // messages[0] is the root
            return Deserialise(serialised);
        }

        public static List<Message> Read(Stream stream)
        {
            List<Message> result = new List<Message>();
            Message message;
            // The GZipStream leaves the underlying stream open; the caller, or the using block in
            // the file-path overloads, disposes it. Reading stops at the first null returned by
            // Message.Read.
            using (GZipStream gzip = new GZipStream(stream, CompressionMode.Decompress, true))
            {
                do
                {
                    message = Message.Read(gzip);
                    if (message != null)
                        result.Add(message);
                } while (message != null);
            }
            return result;
        }

        public static Persistent Deserialise(Message message)
        {
            return Deserialise(message, true, false);
        }

        internal static Persistent Deserialise(Message message, bool toProvisional)
        {
            return Deserialise(message, toProvisional, false);
        }

        internal static Persistent Deserialise(Message message, bool toProvisional, bool usePreviousNodeMap)
        {
            TreeDeserialiser deserialiser = new TreeDeserialiser();
            deserialiser.toProvisional = toProvisional;
            if (usePreviousNodeMap) deserialiser.nodeMap = previousNodeMap;
            return deserialiser.DeserialiseFromMessage(message);
        }

        /// <summary>
        /// Returns null for an empty message, leaving previousNodeMap unchanged. Otherwise it reads
        /// the root node, then every remaining node until the message is exhausted, and returns the
        /// root.
        /// </summary>
        private Persistent DeserialiseFromMessage(Message message)
        {
            if (!message.HasAvailable)
                return null;

            if (nodeMap == null)
                nodeMap = new Dictionary<Reference, Persistent>();

            // message at this point is a sequence of containment serialisations
            // hence we need to reconstruct the original object tree

            Persistent root = DeserialiseNode(message);
            // A provisional root forces provisional handling for the rest of the tree, even when
            // the caller passed false.
            if (root.IsProvisional) toProvisional = true;
            while (message.HasAvailable)
                DeserialiseNode(message);

            // the root of the serialised tree does not automatically have the
            // provisional flag set as a result of being created; at this point all nodes
            // can be reached by containment so setting toProvisional on this root object will
            // correctly set the whole transaction tree to provisional.

            if (toProvisional)
                root.SetTreeProvisional(true);

            previousNodeMap = nodeMap;
            return root;
        }

        /// <summary>
        /// Each record begins with a slot, a collection flag and a reference flag. An object record
        /// adds a within flag and the serialised object, and returns the object. A reference record
        /// adds the owning object's Reference and one or more referenced values, and returns null.
        /// </summary>
        private Persistent DeserialiseNode(Message serialisedData)
        {
            int slot = serialisedData.ReadInt32();
            bool collection = serialisedData.ReadBoolean();
            bool reference = serialisedData.ReadBoolean();

            if (!reference)
            {
                bool within = serialisedData.ReadBoolean();

                Persistent deserialisedObject = serialisedData.ReadObject(!toProvisional, null, null, nodeMap, false);
                deserialisedObject.InitialiseMembers(false, true);

                // Every object is registered under its Reference before later records are read, so
                // children and references that follow can find it.
                nodeMap[deserialisedObject.ToReference()] = deserialisedObject;

                // A negative slot marks the root, which has no parent to attach to. Any other
                // node's parent must already be in nodeMap, or the dictionary lookup throws.
                if (slot >= 0) // if not at root, we set the node's parameters onto parent and vice versa
                {
                    Persistent parent = nodeMap[deserialisedObject.ParentReference];
                    deserialisedObject.Parent = parent;

                    // A within node is included in the parent's list member at the slot; otherwise
                    // the node is stored directly in the parent's field.
                    if (within)
                    {
                        IIxdevexList list = (IIxdevexList)parent.GetMemberValue(slot);
                        list.Include(deserialisedObject, false);
                    }
                    else
                    {
                        parent.SetFieldValue(slot, deserialisedObject);
                    }
                }
                return deserialisedObject;
            }
            else
            {
                Reference reference2 = serialisedData.ReadIReference();
                Persistent parent = nodeMap[reference2];
                if (collection)
                {
                    Persistent deserialisedObject;
                    IIxdevexList list = (IIxdevexList)parent.GetMemberValue(slot);
                    // Each element is preceded by a true flag, and a false flag ends the list.
                    // Null elements are skipped rather than included.
                    while (serialisedData.ReadBoolean())
                    {
                        deserialisedObject = ReadReferencedObject(serialisedData);
                        if (deserialisedObject != null)
                            list.Include(deserialisedObject, false);
                    }
                }
                else
                {
                    Persistent child = ReadReferencedObject(serialisedData);
                    parent.SetFieldValue(slot, child);
                }
                return null;
            }
        }

        /// <summary>
        /// A null flag comes first and ends the value when true. Otherwise a local flag selects a
        /// Reference into the current tree's nodeMap. Failing that, a meta flag chooses between a
        /// MetaReference and a full Reference, and either is dereferenced with null.
        /// </summary>
        private Persistent ReadReferencedObject(Message serialisedData)
        {
            bool isNull = serialisedData.ReadBoolean();
            if (isNull)              // not following Boolean byte
                return null;
            bool isLocal = serialisedData.ReadBoolean();
            if (isLocal)
                return nodeMap[ serialisedData.ReadIReference()];  // following reference is into current tree
            else
            {
                bool isMetaReferable = serialisedData.ReadBoolean();  // following byte tells whether a meta reference follows
                return isMetaReferable ? MetaReference.ReadFromMessage(serialisedData).DeReference(null)  // following is meta reference
                       : serialisedData.ReadIReference().DeReference(null);                              // following is full reference
            }
        }
    }
}
