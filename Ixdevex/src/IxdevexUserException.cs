using System;

namespace Ixdevex
{
	/// <summary>
	/// For exceptions that are to be shown to the user in the Windows user interface or to be sent to an integration partner over a web service interface, or to a mobile device
	/// via some protocol or other. To be detected and handled differently to non-user exceptions by ExceptionReporting.
	/// </summary>

	[Serializable()]
	
	public class IxdevexUserException : System.Exception
	{
		/// <summary>
		/// Initialises a new IxdevexUserException with the specified message.
		/// </summary>
		/// <param name="message">The exception message.</param>
		
		public IxdevexUserException( string message ) : base( message ) { }
		
		/// <summary>
		/// Initialises a new IxdevexUserException with the specified formattable message and parameters.
		/// </summary>
		/// <param name="message">The exception message with embedded formatting parameters.</param>
		/// <param name="parameters">Any parameters that are required to format the embedded parameters in the message.</param>
		
		public IxdevexUserException( string message, params object[] parameters) : base( string.Format( message, parameters ) ) { }
	}
}
