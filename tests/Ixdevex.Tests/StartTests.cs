/*
 * Runs the program's Main on an STA background thread inside a new application domain for each
 * start, and drives its forms from the calling thread. It finds each form by polling
 * Application.OpenForms and works it through Invoke or BeginInvoke. Results pass back to the test
 * through the domain's SetData, and the test reads them with GetData once DoCallBack has returned.
 * Each test writes its own profile under the current user's Software\Ixdevex key. It keeps the
 * LastUsed value it found there and writes it back in finally. The two starts of the first test
 * share one database: the first creates it and saves a change, and the later one reads that change
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;
using IxdevexVs;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The program's own start path (StartUp.Main) with the real connect dialog, on the project's
    /// MariaDB, each start in an application domain of its own as a new process would be.
    /// </summary>
    public class StartTests
    {
        const string Profile = "ixdevex_test_startup";
        const string WrongPasswordProfile = "ixdevex_test_wrong_password";
        const string ProfilesKey = @"Software\Ixdevex";
        /// <summary>
        /// The same port goes into the direct MySQL connection and into each written profile's
        /// DatabaseServer, as "localhost:3307" when the variable is unset.
        /// </summary>
        static readonly string Port = System.Environment.GetEnvironmentVariable("IXDEVEX_DB_PORT") ?? "3307";
        /// <summary>
        /// The order here is the order of the space-separated "panes" string that the tests
        /// compare.
        /// </summary>
        static readonly string[] PaneNames = { "navigation", "content", "controls", "status bar" };

        [Fact]
        public void FirstStartCreatesTheDomainAndALaterStartConnectsToIt()
        {
            // CreateSubKey opens the key or creates it, so the test also runs where no profile was
            // ever written.
            RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey);
            // Null when no LastUsed existed; in that case finally writes nothing back.
            object lastUsed = profiles.GetValue("LastUsed");
            using (MySqlConnection connection = new MySqlConnection("Server=localhost;Port=" + Port + ";User ID=ixdevex;Password=ixdevex"))
            {
                connection.Open();
                // Dropped so that the first start finds no database and has to create it. The
                // database name is the profile name, because WriteProfile gives RootDatabase that
                // name.
                new MySqlCommand("DROP DATABASE IF EXISTS " + Profile, connection).ExecuteNonQuery();
            }
            WriteProfile(profiles, Profile, "ixdevex");
            try
            {
                // Start returns only after RunProgram has finished in the new domain, so every
                // value read below is already set.
                AppDomain first = Start(true);
                Assert.Equal("Ixdevex Generator", first.GetData("title"));
                Assert.Equal("navigation:DomainTree content:ServerGrid controls:MainControls status bar:StatusStrip", first.GetData("panes"));
                Assert.Equal(true, first.GetData("filled"));
                Assert.Equal(true, first.GetData("ended"));
                // Unloading throws the first program's static state away, so the later start
                // begins fresh, as a new process would.
                AppDomain.Unload(first);

                AppDomain later = Start(false);
                Assert.Equal("navigation:DomainTree content:ServerGrid controls:MainControls status bar:StatusStrip", later.GetData("panes"));
                // "Start" is the DomainName that WriteProfile stores.
                Assert.Equal("Start", later.GetData("domain"));
                // 77 is the QueryTimeout that the first start set and saved with the toolbar's
                // Save, read back here from the database.
                Assert.Equal(77, later.GetData("saved"));
                Assert.Equal(true, later.GetData("ended"));
                AppDomain.Unload(later);
            }
            finally
            {
                // Removes the profile key and all of its values; the database that the first start
                // created stays.
                profiles.DeleteSubKeyTree(Profile);
                if (lastUsed != null)
                    profiles.SetValue("LastUsed", lastUsed);
                profiles.Close();   // written now, as RestoreLastUsed writes
            }
        }

        [Fact]
        public void AWrongPasswordIsReportedAndTheDialogComesBackWhereCancelEndsTheProgram()
        {
            RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey);
            object lastUsed = profiles.GetValue("LastUsed");
            WriteProfile(profiles, WrongPasswordProfile, "not the password");
            try
            {
                // The new domain gets the test domain's setup information, so it loads assemblies
                // from the same base directory.
                AppDomain domain = AppDomain.CreateDomain("wrong password", null, AppDomain.CurrentDomain.SetupInformation);
                domain.DoCallBack(RunWrongPassword);
                // The profile's database is named after the profile, so the message names it.
                Assert.StartsWith("Could not connect to the domain's database '" + WrongPasswordProfile + "'", (string)domain.GetData("reported"));
                Assert.Equal(true, domain.GetData("ended"));
                AppDomain.Unload(domain);
            }
            finally
            {
                profiles.DeleteSubKeyTree(WrongPasswordProfile);
                if (lastUsed != null)
                    profiles.SetValue("LastUsed", lastUsed);
                profiles.Close();   // written now, as RestoreLastUsed writes
            }
        }

        [Fact]
        public void ADeletedProfileIsNotTheOneTheNextStartOpens()
        {
            const string deleted = "ixdevex_test_deleted";
            RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey);
            object lastUsed = profiles.GetValue("LastUsed");
            WriteProfile(profiles, deleted, "ixdevex");
            // Points LastUsed at the profile about to be deleted, so the next start would open it
            // unless the delete clears that.
            profiles.SetValue("LastUsed", deleted);
            // Closed so that LastUsed is written at once, before the delete below reads the key.
            profiles.Close();
            try
            {
                // as the connect dialog's Delete does, then a start with no profile named
                ConnectParameterSet.CreateFromRegistry(deleted).DeleteFromRegistry();
                // With null no profile is named, so CreateFromRegistry picks one by itself, and it
                // must not be the deleted one.
                ConnectParameterSet next = ConnectParameterSet.CreateFromRegistry(null);

                Assert.NotEqual(deleted, next.DatabaseProfile);
                Assert.DoesNotContain(deleted, Registry.CurrentUser.OpenSubKey(ProfilesKey).GetSubKeyNames());
            }
            finally
            {
                // When LastUsed already named this profile, writing it back would point it at a
                // profile that no longer exists.
                if ((string)lastUsed != deleted)
                    RestoreLastUsed(lastUsed);
            }
        }

        [Fact]
        public void AProfileRenamedOnlyInCaseIsKept()
        {
            const string renamed = "ixdevex_test_renamed";
            RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey);
            object lastUsed = profiles.GetValue("LastUsed");
            WriteProfile(profiles, renamed, "ixdevex");
            profiles.Close();
            try
            {
                // as the connect dialog does when its profile name box is left with a new name
                ConnectParameterSet.RenameProfile(renamed, renamed.ToUpperInvariant());

                // Reading under the original lower-case name still finds the server it was given,
                // so the rename in case kept the profile rather than removing it.
                Assert.Equal("localhost:" + Port, ConnectParameterSet.CreateFromRegistry(renamed).DatabaseServer);
            }
            finally
            {
                // The false argument makes this a no-op when the key is missing, for example after
                // a failed rename.
                Registry.CurrentUser.DeleteSubKeyTree(ProfilesKey + @"\" + renamed, false);
                RestoreLastUsed(lastUsed);
            }
        }

        /// <summary>
        /// Gives LastUsed back the profile a test found there, through a key that is closed so that it's
        /// written now: Mono writes an open key's change 3 s later, over what the next test wrote.
        /// </summary>
        internal static void RestoreLastUsed(object lastUsed)
        {
            if (lastUsed != null)
                using (RegistryKey profiles = Registry.CurrentUser.CreateSubKey(ProfilesKey))
                    profiles.SetValue("LastUsed", lastUsed);
        }

        /// <summary>
        /// Writes a full profile whose every value is a string. DatabaseProfile and RootDatabase
        /// both take the profile name.
        /// </summary>
        static void WriteProfile(RegistryKey profiles, string name, string password)
        {
            RegistryKey profile = profiles.CreateSubKey(name);
            foreach (string[] value in new[] { new[] { "DatabaseProfile", name }, new[] { "DatabaseType", "MySQL" },
                new[] { "DatabaseServer", "localhost:" + Port }, new[] { "RootDatabase", name }, new[] { "DomainName", "Start" },
                new[] { "UserName", "ixdevex" }, new[] { "Password", password }, new[] { "IntegratedSecurity", "no" },
                new[] { "AlwaysRequestDetails", "yes" } })
                profile.SetValue(value[0], value[1]);
            profile.Flush();    // the program's domain reads the registry's files
        }

        /// <summary>
        /// In the program's domain: answers the connect dialog, notes the error report and closes
        /// it, then cancels the dialog that comes back, which must end Main without another report.
        /// </summary>
        static void RunWrongPassword()
        {
            Thread program = StartMain(WrongPasswordProfile);
            DialogContainer dialog = WaitFor(() => Application.OpenForms.OfType<DialogContainer>().FirstOrDefault(d => d.Visible));
            // BeginInvoke returns at once, so the test thread can go on polling for the error
            // report that the click brings up.
            dialog.BeginInvoke(new MethodInvoker(((Button)dialog.AcceptButton).PerformClick));
            ReportErrorForm report = WaitFor(() => Application.OpenForms.OfType<ReportErrorForm>().FirstOrDefault(f => f.Visible));
            // The label is read on the form's own thread, and Invoke waits until the text is
            // stored.
            report.Invoke(new MethodInvoker(() => AppDomain.CurrentDomain.SetData("reported", report.Controls.Find("simpleMessageLabel", true)[0].Text)));
            report.BeginInvoke(new MethodInvoker(((Button)report.AcceptButton).PerformClick));
            // The dialog that comes back is a new form, so the one already answered is left out.
            DialogContainer again = WaitFor(() => Application.OpenForms.OfType<DialogContainer>().FirstOrDefault(d => d.Visible && d != dialog));
            again.BeginInvoke(new MethodInvoker(((Button)again.CancelButton).PerformClick));
            // True only if Main returned within 60 s of the Cancel; false on a hang.
            AppDomain.CurrentDomain.SetData("ended", program.Join(60000));
        }

        static Thread StartMain(string profile)
        {
            // Main is private and static, so it is found through reflection. Its single argument
            // is a string array holding just the profile name, and it is wrapped in an object
            // array for Invoke.
            MethodInfo main = typeof(StartUp).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Thread program = new Thread(() => main.Invoke(null, new object[] { new[] { profile } }));
            // Windows Forms needs a single-threaded apartment on the thread that runs its message
            // loop.
            program.SetApartmentState(ApartmentState.STA);
            program.IsBackground = true;    // a start that hangs doesn't keep the test process alive
            program.Start();
            return program;
        }

        static AppDomain Start(bool create)
        {
            AppDomain domain = AppDomain.CreateDomain(create ? "first start" : "later start", null, AppDomain.CurrentDomain.SetupInformation);
            // DoCallBack takes only a static method with no arguments, so the flag reaches
            // RunProgram as domain data.
            domain.SetData("create", create);
            domain.DoCallBack(RunProgram);
            return domain;
        }

        /// <summary>
        /// In the program's domain: runs Main, answers the connect dialog (ticking create on the
        /// first start), notes the main window's panes, saves a change with the toolbar's Save on
        /// the first start, and closes the window, which ends the session and Main.
        /// </summary>
        static void RunProgram()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // True on the first start, which ticks the create box and saves a change; false on the
            // later start.
            bool create = (bool)domain.GetData("create");
            Thread program = StartMain(Profile);

            DialogContainer dialog = WaitFor(() => Application.OpenForms.OfType<DialogContainer>().FirstOrDefault(d => d.Visible));
            // Ticking the box and clicking OK happen in one call on the dialog's thread, so the
            // click always sees the box's new state.
            dialog.BeginInvoke(new MethodInvoker(() =>
            {
                ((CheckBox)dialog.Controls.Find("chkCreateRootDatabase", true)[0]).Checked = create;
                ((Button)dialog.AcceptButton).PerformClick();
            }));

            // Matching on the title skips the dialogs and any window that is not yet shown.
            PWindow window = WaitFor(() => Application.OpenForms.OfType<PWindow>().FirstOrDefault(w => w.Visible && w.Text == "Ixdevex Generator"));
            window.Invoke(new MethodInvoker(() =>
            {
                domain.SetData("title", window.Text);
                // Gives, for example, "navigation:DomainTree content:ServerGrid …", one layout
                // name for each entry of PaneNames.
                domain.SetData("panes", string.Join(" ", PaneNames.Select(name => name + ":" + window.GetPane(name).Layout.Name)));
                List<string> shown = Descendants(window).Select(c => c.GetType().Name).ToList();
                domain.SetData("filled", window.GetPane("navigation").Content == The.Domain && window.GetPane("content").Content == The.Domain.Servers
                    && new[] { "DomainTree", "ServerGrid", "MainControls", "PStatusStrip" }.All(shown.Contains) && window.Icon != null);
                domain.SetData("domain", The.Domain.Name);
                // Read before the 77 below is set. The first start therefore records the value it
                // found, and the later start records 77 if the Save stored it.
                domain.SetData("saved", The.Domain.HoldingDatabase.QueryTimeout);
                if (create)
                    The.Domain.HoldingDatabase.QueryTimeout = 77;
            }));
            if (create)
            {
                Thread.Sleep(1000);     // the toolbar shows Save once the window is idle
                // Clicks the enabled toolbar item tagged with the Save operation's name. First
                // throws if there is none.
                window.Invoke(new MethodInvoker(() => Descendants(window).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                    .First(item => "Ixdevex.Persistent.File.Save".Equals(item.Tag) && item.Enabled).PerformClick()));
            }
            // Closing the window ends the session, which lets Main return for the Join below.
            window.Invoke(new MethodInvoker(window.Close));
            domain.SetData("ended", program.Join(60000));
        }

        static T WaitFor<T>(Func<T> find) where T : class
        {
            T found = null;
            // At most 1200 tries, 100 ms apart, so about 120 s. The sleep sits in the increment,
            // so it also runs once after a successful find.
            for (int i = 0; found == null && i < 1200; i++, Thread.Sleep(100))
                found = find();
            // When nothing turned up in time, the test fails here instead of passing null on.
            Assert.NotNull(found);
            return found;
        }

        /// <summary>
        /// Walks depth-first: each child comes before its own children, down to the leaves.
        /// </summary>
        static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }
    }
}
