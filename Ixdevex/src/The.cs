namespace Ixdevex
{
	internal class The									//Access in a simplified way to a limited number of environment values.
	{													//Used to avoid cluttering the main logic code with these infrastructure things.
		private The() {}

		public static Domain Domain					//Local domain. If this value is null the program is deemed to be acting as a client.
		{
			get { return Internet.InternetSingleton.LocalDomain; }
		}

		public static Environment Environment		//The ActiveSession's environment.
		{
			get { return Session.ActiveSession.CurrentEnvironment; }
		}

		public static Internet Internet				//The shared, per-process, Internet object.
		{
			get { return Internet.InternetSingleton; }
		}
	}
}
