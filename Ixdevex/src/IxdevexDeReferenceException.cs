/*
 * Exception for a reference whose named part holds a wrong value. The constructor formats all
 * three into the message and keeps them for the read-only properties.
 */
using System;

namespace Ixdevex
{
	[Serializable]
	public class IxdevexDeReferenceException : Exception
	{
		internal IxdevexDeReferenceException(IReference reference, string partName, object partValue) : base(String.Format("Reference '{0}' has incorrect {1}: '{2}'", reference, partName, partValue))
		{
			this.reference = reference;
			this.partName = partName;
			this.partValue = partValue;
		}

		/// <summary>
		/// Takes another failure's part name and value but reports them against the given
		/// reference, so the message is rebuilt around that reference.
		/// </summary>
		internal IxdevexDeReferenceException(IxdevexDeReferenceException ex, IReference reference)
			: this(reference, ex.partName, ex.partValue)
		{
		}

		protected IxdevexDeReferenceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// D A T A

		IReference reference;
		string partName;
		object partValue;

		// A C C E S S

		public IReference Reference
		{
			get { return reference; }
		}

		public string PartName
		{
			get { return partName; }
		}

		public object PartValue
		{
			get { return partValue; }
		}
	}
}
