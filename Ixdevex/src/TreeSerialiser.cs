/*
 * Writes a subtree of Persistent objects into a Message in two walks over the tree. The first walk
 * records each contained node that passes the filter and remembers it in nodeSet. The second
 * records each association, writing its target as a reference into the fragment, a meta-reference
 * or a plain reference. Because the second walk consults nodeSet, the node walk must finish before
 * any association is written. Finished messages can be GZip-compressed onto a stream or file, and
 * each AppendToMessage call uses a fresh instance, so walk state is never shared between calls.
 */
using System;
using System.IO;
using System.IO.Compression;
using Ixdevex.Util;

namespace Ixdevex
{
    public class TreeSerialiser
    {
        private Set<Persistent> nodeSet = null;
        private Message serialisedData = null;
        private SerialiserFilter filter = null;
        private Persistent root = null;

        /// <summary>
        /// Private, so instances exist only inside AppendToMessage, each holding the state of a
        /// single walk.
        /// </summary>
        private TreeSerialiser() 
        {}

        public static void Serialise(Persistent root, string filePath, SerialiserFilter filter)
        {
            FileStream fileStream = null;
            try {
                // FileMode.Create replaces any existing file at the path.
                fileStream = new FileStream(filePath, FileMode.Create);

                Message message = Serialise(root, filter);
                Write(new Message[] { message }, fileStream);
            }
            finally {
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        public static Message Serialise(Persistent root, SerialiserFilter filter)
        {
            Message message = new Message(MessageType.ObjectValue);
            AppendToMessage(message, root, filter);
            return message;
        }

        public static void Write(Message[] messages, string filePath)
        {
            FileStream fileStream = null;
            try {
                fileStream = new FileStream(filePath, FileMode.Create);
                Write(messages, fileStream);
            }
            finally {
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        public static void Write(Message[] messages, Stream stream)
        {
            GZipStream gzipStream = null;
            try {
                // The final argument leaves the underlying stream open. Closing the GZip stream
                // below flushes the compressed trailer, and the caller still owns the stream.
                gzipStream = new GZipStream(stream, CompressionMode.Compress, true);

                foreach(Message message in messages)
                    message.Write(gzipStream);
            }
            finally {
                if (gzipStream != null)
                    gzipStream.Close();
            }
        }

        /**
         * Serialises only the part of the tree starting at root.
         * The association from a serialised node to a node outside the 
         * serialised part is serialised as a reference.
         */
        internal static void AppendToMessage(Message message, Persistent root, SerialiserFilter filter)
        {
            TreeSerialiser treeSerialiser = new TreeSerialiser();
            treeSerialiser.SerialiseToMessage(message, root, filter);
        }

        private void SerialiseToMessage(Message message, Persistent root, SerialiserFilter filter)
        {
            // Null filter means no filters.
            this.filter = filter == null ? new SerialiserFilter(DefaultFilter) : filter;
            this.root = root;
            nodeSet = new Set<Persistent>();
            serialisedData = message;
            // Each pass gets its own CallTreeData. The first visits only contained nodes to fill
            // nodeSet. The second applies the same node filter while visiting associations, so
            // references can tell nodes inside the fragment from nodes outside it.
            root.CallTree(new CallTreeData(new TreeCallContained(SerialiseNode)));
            root.CallTree(new CallTreeData(new TreeCallContained(ApplyFilters), new TreeCallAssociated(SerialiseAssociation)));
        }

        private bool DefaultFilter(bool association, IClassified target, Persistent parent, Persistent root)
        {
            return true;
        }

        private bool SerialiseNode(IClassified target, int slot, CallTreeData callTreeData)
        {
            if(!filter(false, target, target.Parent, root))
                return false;

            if (target is Persistent)
            {
                Persistent persistent = (Persistent) target;

                // The thrown message calls object number 0 unnumbered. Such an object cannot be
                // written, and the whole serialisation fails here.
                if (persistent.ObjectNumber == 0)
                    throw new InvalidOperationException("Serialising unnumbered object");

                // A negative slot skips the parent lookup and records false. Otherwise the flag
                // tells whether the parent's member at that slot is a list.
                bool isParentAList = slot >= 0 && persistent.Parent.GetMemberValue(slot) is IIxdevexList;

                serialisedData.Append(slot);
                serialisedData.Append(false); // meaning not an association
                serialisedData.Append(false); // meaning valueIsSingleton - irrelevant
                serialisedData.Append(isParentAList);
                serialisedData.AppendObject(persistent);

                nodeSet.Add(persistent);
            }
            return true;
        }

        private bool ApplyFilters(IClassified target, int slot, CallTreeData callTreeData)
        {
            return filter(false, target, target.Parent, root);
        }

        private void SerialiseAssociation(IClassified target, Persistent associator, int slot, CallTreeData callTreeData)
        {
            if (!filter(true, target, associator, root))
                return;

            // Association record: slot, list flag, association flag, the associator as a
            // reference, then the target payload.
            bool targetIsList = target is IIxdevexList;

            serialisedData.Append(slot);
            serialisedData.Append(targetIsList);
            serialisedData.Append(true); // meaning association
            serialisedData.Append((IReference)associator);

            // A list target is written as a run of true-prefixed references ending in false. For
            // three elements with the middle one filtered out, this gives true, ref, true, ref,
            // false.
            if (targetIsList)
            {
                IIxdevexList list = (IIxdevexList)target;
                foreach(Persistent element in list)
                {
                    if (filter(true, element, associator, root))
                    {
                        serialisedData.Append(true); // meaning there's a next element in list
                        AppendReference(element);
                    }
                }
                serialisedData.Append(false); // meaning there isn't a next element in list
            }
            else
            {
                AppendReference((Persistent)target);
            }
        }

        /// <summary>
        /// Writes flags in order, each deciding whether the next one is present: empty, then
        /// inside-fragment, then meta-referable. An object outside the fragment that is not
        /// meta-referable comes out as false, false, false, reference; an empty or null one comes
        /// out as just true.
        /// </summary>
        private void AppendReference(Persistent obj)
        {
            // isEmpty tells us if we are dealing with an empty, or empty null reference.
            bool isEmpty = Persistent.IsEmptyOrNull(obj);
            serialisedData.Append(isEmpty);

            if (isEmpty)
                return;

            // isInsideFragment tells us if the object is inside the subtree being serialised.
            bool isInsideFragment = nodeSet.Contains(obj);

            serialisedData.Append(isInsideFragment);
            if (isInsideFragment)
            {
                serialisedData.Append((IReference)obj);
                return;
            }

            // An object outside the fragment that can turn itself into a meta-reference is written
            // that way instead of as a plain reference.
            bool isMetaReferable = obj is IMetaReferable;

            serialisedData.Append(isMetaReferable);

            if (isMetaReferable)
            {
                ((IMetaReferable)obj).ToMetaReference().SaveToMessage(serialisedData);
                return;
            }

            serialisedData.Append((IReference)obj);
        }
    }
}
