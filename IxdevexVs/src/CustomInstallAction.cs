/*
 * Installs the add-in for each Visual Studio edition found under the user's documents folder, and
 * Rollback and Uninstall both call RemoveFiles to undo it. Commit does the work: it rewrites one
 * shared manifest per edition and copies the installed libraries into per-edition subfolders.
 * Every path is built by string concatenation from the TargetFolder parameter, which
 * GetTargetFolder always ends with one backslash.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.Text;

namespace IxdevexVs
{
	[RunInstaller(true)]
	public class CustomInstallAction : Installer
	{
		const string addinFileName = "IxdevexVs.AddIn";
		const string dllFileName = "IxdevexVs.dll";

		private IContainer components = null;

		public CustomInstallAction()
		{
			InitializeComponent();
		}

		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand)]
		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);
		}

		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand)]
		public override void Commit(System.Collections.IDictionary savedState)
		{
			// Each edition gets its own library copy, and its manifest points there: TargetFolder
			// D:\X gives D:\X\V3.5\IxdevexVs.dll for the 2008 entry.
			string target = GetTargetFolder();
			string v20 = target + @"V2.0\";
			string v35 = target + @"V3.5\";
			string v40 = target + @"V4.0\";

			string addinFile = target + addinFileName;
			string myDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			string addin = File.ReadAllText(addinFile);

			string vs2005 = myDocs + @"\Visual Studio 2005\";
			// WriteAddinFile skips an edition whose documents folder is absent, but the copies
			// below still run, so V2.0 and V4.0 are filled either way.
			WriteAddinFile(addin, vs2005, "8.0", v20 + dllFileName);
			CopyFiles(target, v20, "*.dll");
			CopyFiles(target, v20, "*.olb");

			if (Directory.Exists(v35))
			{
				string vs2008 = myDocs + @"\Visual Studio 2008\";
				WriteAddinFile(addin, vs2008, "9.0", v35 + dllFileName);
				CopyFiles(target, v35, "*.dll");
				CopyFiles(target, v35, "*.olb");
			}

			string vs2010 = myDocs + @"\Visual Studio 2010\";
			WriteAddinFile(addin, vs2010, "10.0", v40 + dllFileName);
			CopyFiles(target, v40, "*.dll");
			CopyFiles(target, v40, "*.olb");

			base.Commit(savedState);
		}

		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand)]
		public override void Rollback(System.Collections.IDictionary savedState)
		{
			RemoveFiles();
			base.Rollback(savedState);
		}

		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand)]
		public override void Uninstall(System.Collections.IDictionary savedState)
		{
			RemoveFiles();
			base.Uninstall(savedState);
		}

		private string GetTargetFolder()
		{
			string targetFolder = Context.Parameters["TargetFolder"].Trim();
			// D:\X and D:\X\ both become D:\X\, so subfolder names can be appended directly.
			if (!targetFolder.EndsWith("\\")) targetFolder += @"\";
			return targetFolder;
		}

		private void WriteAddinFile(string addinFile, string vsPath, string version, string dllFilePath)
		{
			if (!Directory.Exists(vsPath)) return;
			string addinsPath = vsPath + @"Addins\";
			Directory.CreateDirectory(addinsPath);
			// The manifest must contain exactly <Version>10.0</Version>, which is swapped for the
			// edition's version, such as 8.0. Any other spelling is left unchanged, and the same
			// holds for the assembly element.
			addinFile = addinFile.Replace("<Version>10.0</Version>", "<Version>" + version + "</Version>");
			addinFile = addinFile.Replace(@"<Assembly>IxdevexVs.dll</Assembly>", @"<Assembly>" + dllFilePath + @"</Assembly>");
			// Encoding.Unicode writes UTF-16 with a byte order mark, replacing any manifest
			// already there.
			File.WriteAllText(addinsPath + addinFileName, addinFile, Encoding.Unicode);
		}

		private void CopyFiles(string source, string dest, string filter)
		{
			string[] files = Directory.GetFiles(source, filter);
			// The edition's folder is made when absent, and a copy from an earlier install is
			// replaced.
			Directory.CreateDirectory(dest);
			foreach (string file in files)
			{
				string destFile = dest + Path.GetFileName(file);
				File.Copy(file, destFile, true);
			}
		}

		private void RemoveFiles()
		{
			string myDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			string vs2010addins = myDocs + @"\Visual Studio 2010\Addins\";
			RemoveAddinFile(vs2010addins);

			string vs2008addins = myDocs + @"\Visual Studio 2008\Addins\";
			RemoveAddinFile(vs2008addins);

			string vs2005addins = myDocs + @"\Visual Studio 2005\Addins\";
			RemoveAddinFile(vs2005addins);

			string target = GetTargetFolder();
			string v20 = target + @"V2.0\";
			string v35 = target + @"V3.5\";
			string v40 = target + @"V4.0\";

			DeleteFiles(target, v20, "*.dll");
			DeleteFiles(target, v20, "*.olb");
			
			if (Directory.Exists(v35))
			{
				DeleteFiles(target, v35, "*.dll");
				DeleteFiles(target, v35, "*.olb");
			}

			DeleteFiles(target, v40, "*.dll");
			DeleteFiles(target, v40, "*.olb");
		}

		private void DeleteFiles(string reference, string dest, string filter)
		{
			// The names come from the top-level target folder, so only the files that CopyFiles
			// copied are removed from the subfolder. File.Delete does nothing for a name that is
			// already gone.
			string[] files = Directory.GetFiles(reference, filter);
			foreach (string file in files)
			{
				string destFile = dest + Path.GetFileName(file);
				File.Delete(destFile);
			}
		}

		private void RemoveAddinFile(string addinsPath)
		{
			// Editions that never received a manifest are skipped without error.
			if (!Directory.Exists(addinsPath)) return;
			string addinFile = addinsPath + addinFileName;
			if (File.Exists(addinFile)) File.Delete(addinFile);
		}

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
