using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Ixdevex
{
	/// <summary>Deals with HttpListener contexts, associating them with Sessions, allocating an idle one to a session requesting a client port.
	/// A slight hack.
	/// There is a one-to-one association with HttpListenerContext (kept in an ordered list)
	/// so that sessions can efficiently free up his context when there are more clients than o.k. contexts.
	/// When a session frees up his context he will close the connection by aborting the response.
	/// </summary>
	class OpenContext
	{
		static Dictionary<Session, OpenContext> sessionContexts = new Dictionary<Session, OpenContext>();

		HttpListenerContext context;
		Session session;
		OpenContext nextContext;				//Contexts are in a linked-list so that the session with the most recent one can be tested against it.
		DateTime expiryTime;

		private OpenContext(HttpListenerContext context, Session session)
		{
			this.context = context;										//The description of the link over which messages will be sent/received from the client.
			this.session = session;										//The descriptionof the session containing the links.
		}

		internal HttpListenerContext Context
		{
			get { return context; }
		}

		internal bool IsExpired											//Only consider a context for reuse after some idle time. HTTP/1.1 idle keepalive time
		{
			get
			{
				return expiryTime < DateTime.Now;
			}
		}

		/// <summary>
		/// Construct and add an Open context.
		/// </summary>
		internal static void CreateContext(HttpListenerContext context, Session session)
		{
			OpenContext openContext = new OpenContext(context, session);
			openContext.expiryTime = DateTime.Now + TimeSpan.FromMilliseconds(Settings.OpenContextLifetime);
			openContext.AddContext();									//Avoid race condition by using a method to assign to the list head.
		}

		/// <summary>Find an Open HttpListenerContext</summary>
		/// <param name="session">Find a context that belongs to this session.</param>
		/// <param name="timeout">Timeout in ms. Use -1 to wait for ever. If (apparently) success you must handle a null retuned context anyway.</param>
		/// <remarks>
		/// Unused OpenContexts are in a linked list, on a per-sessionn basis.
		/// In association with other code this algorithm means that
		/// a session with an unused port will not make a new connection.
		/// But in other cses a session's Open connection will be used.
		/// </remarks>
		internal static HttpListenerContext FindContext(Session session, int timeout)
		{
			OpenContext head = GetHead(session);
			if (head == null)
				return null;

			lock (head)
			{
				while (head.nextContext == null && head.session != null)	//Wait for the head to be allocated if the list is initially empty.
					if (!Monitor.Wait(head, timeout))						//Wait, monitor pulsed, then look for head.related to allocate.
						return null;									//FindContext timed out waiting.

				if (head.session == null)								//The session has been discarded.
					return null;

				OpenContext remove = head.nextContext;				//Remove, and return the first context in the list.
				head.nextContext = remove.nextContext;
				return remove.context;
			}
		}

		internal static HttpListenerContext FindExpired(Session session)
		{
			OpenContext head = GetHead(session);
			if (head == null)
				return null;

			lock (head)
			{
				if (head.session == null)								//This should not happen.
					return null;

				OpenContext remove = head.nextContext;				//Remove, and return the first context in the list.
				if (remove != null && remove.IsExpired)
				{
					head.nextContext = remove.nextContext;
					return remove.context;
				}

				return null;
			}
		}

		/// <summary>
		/// Used to test whether a client, who is trying to push data back to the server, could connect.
		/// Such clients have only one chance to connect(and so do not wait for one to be adde).
		/// This uses the head (nextContext) list of contexts associated with this session.
		/// </summary>
		internal static bool ContainsContext(Session session)
		{
			OpenContext head;
			lock (sessionContexts)
			{
				if(!sessionContexts.TryGetValue(session, out head))
					return false;

				return head.nextContext != null;
			}
		}

		/// <summary>
		/// Locate the context list head for a session, add the new context to the end of the list and signal people waitning.
		/// </summary>
		private void AddContext()
		{
			OpenContext head = GetHead(session);
			if (head == null)
			{
				//The session has been ended. It will not use the connection. Close it down. Might as well use an abort (and have done with it).
				context.Response.Abort();
				return;
			}

			lock (head)
			{
				if (head.session == null)								//The session was ended after the head was obtained. Close the connection down.
				{
					context.Response.Abort();
					return;
				}

				OpenContext ptr = head;								//Traverse down the linked list, until it is empty.
				while (ptr.nextContext != null)						//It is not empty if there are other waiting clients.
					ptr = ptr.nextContext;

				ptr.nextContext = this;								//Connect ourselves up to the end/head.
				Monitor.PulseAll(head);
			}
		}

		/// <summary>
		/// Obtain the head of the linked list of contexts.
		/// </summary>
		/// <returns>null if the session has already been ended, otherwise the head of the linked list.</returns>
		private static OpenContext GetHead(Session session)
		{
			OpenContext head;
			lock (sessionContexts)
				if (!sessionContexts.TryGetValue(session, out head))	//Test for newly added context containers.
				{
					if (!session.Running)								//Don't add new contexts if the session has ended.
						return null;

					head = new OpenContext(null, session);
					sessionContexts.Add(session, head);
				}

			return head;
		}

		/// <summary>
		/// Close down all elements of the contexts list, setting all visiting threads free.
		/// </summary>
		internal static List<OpenContext> DiscardSession(Session session)
		{
			//Remove the session from the session>>context container.
			OpenContext head;
			lock (sessionContexts)
				if (sessionContexts.TryGetValue(session, out head))
					sessionContexts.Remove(session);

			//Close down the list of contexts, returning what's currently in the head (nextContext) list.
			List<OpenContext> result = new List<OpenContext>();
			if (head != null)
				lock (head)
				{
					OpenContext ptr = head;
					while (ptr.nextContext != null)
					{
						ptr = ptr.nextContext;
						result.Add(ptr);
					}

					//Null out the session and head's contents so that waiting threads notice the session has gone.
					head.session = null;
					head.nextContext = null;

					Monitor.PulseAll(head);
				}

			return result;
		}
	}
}
