using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AddInHost;
using EnvDTE;
using EnvDTE80;
using Ixdevex.Ide;
using Ixdevex.UI.Desktop;
using IxdevexVs;
using Microsoft.Win32;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The stand-in host, told which application domain the add-in runs the generator in: its Events
    /// object is copied into that domain, where IdeVisualStudio reads Events.BuildEvents.
    /// </summary>
    public class WatchedIde : VisualStudioStandIn.Ide, DTE2
    {
        AppDomain generator;

        public WatchedIde(string projectsLocation) : base(projectsLocation)
        {
        }

        public new Events Events { get { return new WatchedEvents(this, base.Events); } }

        public void Connected(AppDomain domain)
        {
            generator = domain;
        }

        internal AppDomain WaitForGenerator()
        {
            for (int i = 0; generator == null && i < 600; i++)
                Thread.Sleep(100);
            return generator;
        }
    }

    [Serializable]
    public class WatchedEvents : Events
    {
        readonly WatchedIde ide;
        readonly Events events;

        internal WatchedEvents(WatchedIde ide, Events events)
        {
            this.ide = ide;
            this.events = events;
        }

        public BuildEvents BuildEvents
        {
            get
            {
                ide.Connected(AppDomain.CurrentDomain);
                return events.BuildEvents;
            }
        }
    }

    /// <summary>
    /// The add-in as the example host (stubs/AddInHost) runs it, on a domain of its own in the project's
    /// MariaDB, and its install action on a temporary folder.
    /// </summary>
    public class AddInTests
    {
        const string Profile = "ixdevex_test_addin";
        const string ProfilesKey = @"Software\Ixdevex";

        /// <summary>Creates the profile's domain in its root database (a new profile asks for it).</summary>
        class FirstStartUserInterface : AnsweringUserInterface
        {
            public override InitialisationType AskConnectionDetails(ConnectParameterSet cps)
            {
                cps.AlwaysRequestDetails = false;
                return base.AskConnectionDetails(cps);
            }
        }

        static void CreateDomain()
        {
            DbaSession.StartNewSession(new FirstStartUserInterface { RootDatabase = Profile, Create = true },
                typeof(Persistent).Assembly, Profile);
        }

        /// <summary>In the add-in's domain: waits for the generator's window and notes what it shows.</summary>
        static void InspectWindow()
        {
            PWindow window = null;
            for (int i = 0; window == null && i < 1200; i++)
            {
                Thread.Sleep(100);
                window = Application.OpenForms.OfType<PWindow>().FirstOrDefault(w => w.Visible);
            }
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData("ide", ExecutionContext.DevelopmentEnvironment is IdeVisualStudio);
            if (window == null) return;
            window.Invoke(new MethodInvoker(() =>
            {
                Environment startup = The.Domain.FindStartupEnvironment();
                Operation createPackage = Operation.FindOperation("Ixdevex.Environment.Environment.CreatePackage");
                domain.SetData("title", window.Text);
                domain.SetData("database", The.Domain.HoldingDatabase.Name);
                domain.SetData("content", window.GetPane("content").Content == startup);
                domain.SetData("create package", createPackage.Presence(window.UI.Session, startup, null).IsVisible);
                window.Close();
            }));
        }

        // Whether a thread of this name runs in the process (Linux keeps a thread's first 15 characters).
        static bool ThreadRuns(string name)
        {
            foreach (string task in Directory.GetDirectories("/proc/self/task"))
                try
                {
                    if (File.ReadAllText(Path.Combine(task, "comm")).Trim() == name.Substring(0, 15))
                        return true;
                }
                catch (IOException)
                {
                    // the thread has ended
                }
            return false;
        }

        [Fact]
        public void TheCommandStartsTheGeneratorInAddInMode()
        {
            RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey);
            object lastUsed = profiles.GetValue("LastUsed");
            string projects = Path.Combine(Path.GetTempPath(), "ixdevex-addin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(projects);
            try
            {
                // the domain is made in a domain of its own, as the add-in's session is
                AppDomain creator = AppDomain.CreateDomain("creator", null, AppDomain.CurrentDomain.SetupInformation);
                creator.DoCallBack(CreateDomain);
                AppDomain.Unload(creator);

                WatchedIde ide = new WatchedIde(projects);
                Host.Start(ide);
                AppDomain generator = ide.WaitForGenerator();
                Assert.NotNull(generator);
                generator.DoCallBack(InspectWindow);

                Assert.Equal(true, generator.GetData("ide"));
                Assert.Equal("Ixdevex Generator", generator.GetData("title"));
                Assert.Equal(Profile, generator.GetData("database"));
                Assert.Equal(true, generator.GetData("content"));
                Assert.Equal(true, generator.GetData("create package"));
                // the add-in unloads its domain when the session ends, on its thread, which then ends; the domain
                // isn't asked before: under Mono a call into a domain that is unloading corrupts the heap now and then
                for (int i = 0; i < 600 && ThreadRuns("Ixdevex Generator"); i++)
                    Thread.Sleep(100);
                Assert.Throws<AppDomainUnloadedException>(() => generator.GetData("ide"));
            }
            finally
            {
                if (lastUsed != null)
                    profiles.SetValue("LastUsed", lastUsed);
                profiles.Close();   // written now, as StartTests.RestoreLastUsed writes
                Directory.Delete(projects, true);
            }
        }

        [Fact]
        public void InstallWritesAManifestPerEditionAndUninstallRemovesThem()
        {
            string target = Path.Combine(Path.GetTempPath(), "ixdevex-install-" + Guid.NewGuid().ToString("N"));
            string myDocs = target + "-documents";
            string addIn = typeof(Connect).Assembly.Location;
            Directory.CreateDirectory(target);
            File.Copy(Path.Combine(Path.GetDirectoryName(addIn), "IxdevexVs.AddIn"), Path.Combine(target, "IxdevexVs.AddIn"));
            File.Copy(addIn, Path.Combine(target, Path.GetFileName(addIn)));
            File.WriteAllText(Path.Combine(target, "Ixdevex.dll"), "model");
            // the editions whose documents folders exist get a manifest: here 2005 and 2010
            string[] editions = { "Visual Studio 2005", "Visual Studio 2010" };
            foreach (string edition in editions)
                Directory.CreateDirectory(Path.Combine(myDocs, edition));
            try
            {
                // a second commit, as a second install does, replaces the copies
                RunInstallAction(target, myDocs, "a.Install(s); a.Commit(s); a.Commit(s);");

                Assert.Equal(new[] { "8.0", target + "/V2.0/IxdevexVs.dll" }, Manifest(myDocs, editions[0]));
                Assert.Equal(new[] { "10.0", target + "/V4.0/IxdevexVs.dll" }, Manifest(myDocs, editions[1]));
                Assert.Equal(File.ReadAllBytes(addIn), File.ReadAllBytes(Path.Combine(target, "V4.0", "IxdevexVs.dll")));
                Assert.Equal("model", File.ReadAllText(Path.Combine(target, "V4.0", "Ixdevex.dll")));

                RunInstallAction(target, myDocs, "a.Uninstall(s);");
                Assert.False(File.Exists(Path.Combine(myDocs, editions[0], "Addins", "IxdevexVs.AddIn")));
                Assert.False(File.Exists(Path.Combine(myDocs, editions[1], "Addins", "IxdevexVs.AddIn")));
                Assert.False(File.Exists(Path.Combine(target, "V2.0", "IxdevexVs.dll")));
            }
            finally
            {
                Directory.Delete(myDocs, true);
                Directory.Delete(target, true);
            }
        }

        /// <summary>
        /// Runs the install action on the folder in a process of its own, as an installer does, whose
        /// documents folder (under Mono the home folder, which a process reads once) is the given one.
        /// </summary>
        static void RunInstallAction(string target, string myDocs, string calls)
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("csharp",
                "-r:" + Path.Combine(target, "IxdevexVs.dll") + " -r:System.Configuration.Install -e '" +
                "var a = new IxdevexVs.CustomInstallAction(); a.Context = new System.Configuration.Install.InstallContext(); " +
                "a.Context.Parameters[\"TargetFolder\"] = \"" + target + "\"; var s = new System.Collections.Hashtable(); " + calls + "'");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["HOME"] = myDocs;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000) && process.ExitCode == 0, output);
            }
        }

        /// <summary>The version and the assembly path (with '/' for '\') of an edition's manifest.</summary>
        static string[] Manifest(string myDocs, string edition)
        {
            string text = File.ReadAllText(Path.Combine(myDocs, edition, "Addins", "IxdevexVs.AddIn"));
            return new[] { Regex.Match(text, "<Version>(.*)</Version>").Groups[1].Value,
                Regex.Match(text, "<Assembly>(.*)</Assembly>").Groups[1].Value.Replace('\\', '/') };
        }
    }
}
