using System;

namespace Ixdevex
{
	/// <summary>
	/// Indicates that the definitions being processed cannot generate a consistent model.
	/// </summary>
	public class IxdevexGenerationException : Exception
	{
		public IxdevexGenerationException(string message, params object[] parameters)
			: base(string.Format(message, parameters)) { }
	}
}
