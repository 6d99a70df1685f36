/*
 * Holds a reference, fixed at construction, plus a target object and replacement reference that
 * start null and are set by code receiving the event.
 */
using System;

namespace Ixdevex {
	public class ResolveReferenceEventArgs : EventArgs {
		IReference reference;
		Persistent target;
		IReference replacement;

		public ResolveReferenceEventArgs(IReference reference)
		{
			this.reference = reference;
			this.target = null;
			this.replacement = null;
		}

		public IReference Reference {
			get { return this.reference; }
		}

		public Persistent Target {
			get { return this.target; }
			set { this.target = value; }
		}

		public IReference Replacement {
			get { return this.replacement; }
			set { this.replacement = value; }
		}
	}
}
