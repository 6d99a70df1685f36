/*
 * Event data that carries the Persistent object an event concerns, fixed at construction.
 */
using System;

namespace Ixdevex
{
	public class PersistentEventArgs : EventArgs
	{
		private Persistent target;

		internal PersistentEventArgs(Persistent target)
		{
			this.target = target;
		}

		public Persistent Target
		{
			get { return this.target; }
		}
	}
}
