/*
 * The connecting half of the add-in: Visual Studio calls OnConnection when it loads the add-in. It keeps
 * the host's DTE2 and the AddIn, and creates the one command, which the host names
 * IxdevexVs.Connect.IxdevexVs from the add-in's ProgID and the short name IxdevexVs.
 */
using System;
using Extensibility;
using EnvDTE;
using EnvDTE80;

namespace IxdevexVs
{
	public partial class Connect
	{
		/// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
		/// <param term='application'>Root object of the host application.</param>
		/// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
		/// <param term='addInInst'>Object representing this Add-in.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			_applicationObject = (DTE2)application;
			_addInInstance = (AddIn)addInInst;
			if (commandAdded) return;

			object[] contextGUIDS = new object[] { };
			Commands2 commands = (Commands2)_applicationObject.Commands;
			try
			{
				commands.AddNamedCommand2(_addInInstance, "IxdevexVs", "Ixdevex Generator", "Starts the Ixdevex Generator", true, 59, ref contextGUIDS,
					(int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
					(int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
			}
			catch (ArgumentException)
			{
				// The host already holds the command from an earlier load of the add-in.
			}
			commandAdded = true;
		}
	}
}
