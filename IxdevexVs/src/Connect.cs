/*
 * Connects the add-in to Visual Studio and runs one menu command,
 * IxdevexVs.Connect.IxdevexVs. Exec starts the generator on a new STA thread, inside a
 * freshly created application domain, and returns at once. The thread calls
 * AddinStarter.Initialise in that domain, which runs StartUp.Main until the session ends. The
 * thread then unloads the domain, so the generator's loaded assemblies are released. Errors inside
 * the domain, caught or unhandled, are shown in a ReportErrorForm dialog.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Security.Policy;
using System.Threading;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using Ixdevex;
using Ixdevex.Ide;
using Ixdevex.UI.Desktop;

namespace IxdevexVs
{
	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	public partial class Connect : IDTExtensibility2, IDTCommandTarget
	{
		private bool commandAdded;
		private DTE2 _applicationObject;
		private AddIn _addInInstance;

		/// <summary>Implements the constructor for the Add-in object. Place your initialization code within this method.</summary>
		public Connect()
		{
		}

		/// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
		/// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
		{
		}

		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnAddInsUpdate(ref Array custom)
		{
		}

		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete(ref Array custom)
		{
		}

		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown(ref Array custom)
		{
		}

		/// <summary>Handles the QueryStatus event.</summary>
		/// <param term='commandName'>The unique name of the command.</param>
		/// <param term='neededText'>The vsCommandStatusTextWanted value indicating what information is being requested about the command.</param>
		/// <param term='status'>The vsCommandStatus value describing the command.</param>
		/// <param term='commandText'>The text associated with the command, requested by neededText.</param>
		/// <seealso class='IDTCommandTarget' />
		public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
		{
			// The command is reported as enabled only for status queries that ask for no text.
			// Other command names leave status untouched.
			if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
			{
				if (commandName == "IxdevexVs.Connect.IxdevexVs")
				{
					status = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
					return;
				}
			}
		}

		/// <summary>Handles the Exec event.</summary>
		/// <param term='commandName'>The unique name of the command.</param>
		/// <param term='executeOption'>Describes how the command should be run.</param>
		/// <param term='varIn'>Parameters passed from the caller to the command handler, if the input / output parameter allows for input parameters.</param>
		/// <param term='varOut'>Parameters passed from the command handler to the caller, if the input / output parameter allows for output parameters.</param>
		/// <param term='handled'>True if the command is handled, otherwise False.</param>
		/// <seealso class='IDTCommandTarget' />
		public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
		{
			handled = false;

			// Only the default execution option is handled; others return with handled still
			// false.
			if (executeOption != vsCommandExecOption.vsCommandExecOptionDoDefault) return;

			if (commandName == "IxdevexVs.Connect.IxdevexVs")
			{
				string name = "IxdevexGenerator";
				// The new domain's application base is the add-in's own folder, so the generator's
				// assemblies resolve from there.
				string root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				AppDomainSetup domainSetup = new AppDomainSetup();
				domainSetup.ApplicationBase = root;
				var appDomain = AppDomain.CreateDomain(name, (Evidence)null, domainSetup);

				// AddinStarter is serializable, so DoCallBack runs a copy of it inside the new
				// domain. It carries the IDE object across as its only state.
				var starter = new AddinStarter(_applicationObject);

				// We need to run it in a thread, because by default Visual Studio is a single-thread
				// apartment (STA) application, and this presents issues for the add-ins operations, e.g.
				// ReflectionOnlyLoadFrom, which seem unable to finish off.
				var thread = new System.Threading.Thread(() =>
				{
					var callBack = new CrossAppDomainDelegate(starter.Initialise);
					// This blocks until StartUp.Main returns, which happens when the generator
					// session ends. Only then does the short pause let its windows close before
					// the domain is unloaded.
					appDomain.DoCallBack(callBack);
					System.Threading.Thread.Sleep(1000);
					AppDomain.Unload(appDomain);
				});
				thread.Name = "Ixdevex Generator";
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				handled = true;
				return;
			}
		}

		[Serializable]
		class AddinStarter
		{
			DTE2 applicationObject;

			internal AddinStarter(DTE2 applicationObject)
			{ this.applicationObject = applicationObject; }

			internal void Initialise()
			{
				try
				{
					AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
					// The IDE object is reached across the domain boundary, so its remoting lease
					// is renewed for seven days. This keeps the proxy from expiring during a long
					// generator session.
					ILease lease = (ILease)RemotingServices.GetLifetimeService((MarshalByRefObject)applicationObject);
					TimeSpan timeSpan = lease.Renew(TimeSpan.FromDays(7.0));

					// This must be set before StartUp.Main, so the session can use the running
					// IDE.
					Ixdevex.ExecutionContext.DevelopmentEnvironment = new IdeVisualStudio(applicationObject);
					StartUp.Main(new string[0]);
				}
				catch (Exception x)
				{
					string message = "An error has occurred in Ixdevex Generator:\n" + x.Message;
					string details = Ixdevex.Utl.ExceptionText(x, true);
					#region Report the details to the user
					// The dialog is created with a default font and no user interface object,
					// because a failure here may come before any session exists.
					ReportErrorForm dialog = new ReportErrorForm(message, details, /* font */ default(System.Drawing.Font), default(Ixdevex.UserInterface));
					dialog.ShowDialog();
					dialog.Dispose();
					#endregion Report the details to the user
				}
			}

			private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
			{
				Session session = Session.ActiveSession;
				// Terminating exceptions, and those raised while the session is already exiting,
				// are not reported.
				if (e.IsTerminating || (session != null && session.ExitRequested)) return;

				Exception x = e.ExceptionObject as Exception;
				string message = "An unhandled exception occurred in the Ixdevex Generator application.";
				// This text stays when the thrown object is not an Exception.
				string details = "Unfortunately no further details are available.";
				if (x != null)
					details = Ixdevex.Utl.ExceptionText(x, true);

				#region Report the details to the user
				ReportErrorForm dialog = new ReportErrorForm(message, details, /* font */ default(System.Drawing.Font), default(Ixdevex.UserInterface));
				dialog.ShowDialog();
				dialog.Dispose();
				#endregion Report the details to the user
			}
		}
	}
}
