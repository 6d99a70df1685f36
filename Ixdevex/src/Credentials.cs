/*
 * Holds a domain, user name and password, built either from the running process's identity or from
 * explicit values, and writes or reads them through a Message for remoting. The password can be
 * set publicly but read only inside the assembly.
 */
using System;
using System.Security.Principal;

namespace Ixdevex
{
	public class Credentials
	{
		// Fields
		string domainName = null;
		string userName = null;
		string password = null;
		bool preAuthenticated = false;

		// Properties
		public string DomainName
		{
			get { return domainName; }
		}

		public string UserName
		{
			get { return userName; }
		}

		public string Password
		{
			internal get { return password; }
			set { password = value; }
		}

		public bool PreAuthenticated
		{
			get { return preAuthenticated; }
		}

		// Constructors
		private Credentials() { }

		internal Credentials(string domainName, string userName, string password)
		{
			this.domainName = domainName;
			this.userName = userName;
			this.password = password;
			this.preAuthenticated = false;
		}

		// Methods

		public static Credentials CurrentUserCredentials()
		{
			// Takes the process's domain and user name, leaves the password null and marks the
			// result pre-authenticated.
			return new Credentials
			{
				domainName = System.Environment.UserDomainName,
				userName = System.Environment.UserName,
				password = null,
				preAuthenticated = true
			};
		}

		// For internal use only

		internal string DetailText 
		{
			get
			{
				// For domain D and user U this gives "D/U (pre-authenticated)", or "D/U ()" when
				// not pre-authenticated.
				return String.Format("{0}/{1} ({2})", this.domainName, this.userName, this.preAuthenticated ? "pre-authenticated" : "");
			}
		}

		// For Remoting
		internal void AppendToMessage(Message message)
		{
			// Fields are written in the same fixed order that ReadFromMessage reads them;
			// reordering either side would assign values to the wrong fields.
			message.Append(this.domainName);
			message.Append(this.userName);
			message.Append(this.password);
			message.Append(this.preAuthenticated);
		}

		internal static Credentials ReadFromMessage(Message message)
		{
			return new Credentials
			{
				domainName = message.ReadString(),
				userName = message.ReadString(),
				password = message.ReadString(),
				preAuthenticated = message.ReadBoolean()
			};
		}
	}
}
