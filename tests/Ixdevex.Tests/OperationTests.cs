/*
 * Runs Ixdevex operations end to end against a MySQL-compatible server. StartedSession starts one
 * session for the whole test collection, creating a root database of its own. Each OperationTests
 * instance calls Use to install that session on its thread and reset the scripted UI.
 * AnsweringUserInterface answers the connection prompt and modal forms without windows, lets a
 * test fill each form through FillForm, and collects messages under a monitor so a test can wait
 * for one posted from another thread. Tests find operations by full name, execute them, and check
 * both the objects in memory and rows read with a separate MySqlConnection. SecondSession opens
 * the same domain in another AppDomain to read what was saved.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// A user interface without windows that gives the start path the connection details of the
    /// project's MariaDB, accepts every modal form (after letting the test fill it) and every
    /// question, and records what it is asked to show and tell.
    /// </summary>
    internal class AnsweringUserInterface : LoggingUserInterface
    {
        /// <summary>
        /// Taken from IXDEVEX_DB_PORT, or "3307" when that is unset; used both by the session and
        /// by Scalar.
        /// </summary>
        internal static readonly string Port = System.Environment.GetEnvironmentVariable("IXDEVEX_DB_PORT") ?? "3307";

        internal string RootDatabase;
        /// <summary>
        /// True creates a new root database (CreateSystem); false connects to an existing one
        /// (InitSystem), as SecondSession does.
        /// </summary>
        internal bool Create;
        /// <summary>
        /// Called with each object shown modally, before the form is accepted.
        /// </summary>
        internal Action<IClassified> FillForm;
        /// <summary>
        /// Returned to every GetFile prompt, whatever the prompt or filter.
        /// </summary>
        internal byte[] File;
        /// <summary>
        /// Locked on itself, and also the monitor that Tell pulses and WaitForMessage waits on.
        /// </summary>
        internal readonly List<string> Messages = new List<string>();
        internal readonly List<IClassified> Shown = new List<IClassified>();

        public override InitialisationType AskConnectionDetails(ConnectParameterSet cps)
        {
            cps.DatabaseType = DatabaseType.MySql;
            cps.DatabaseServer = "localhost:" + Port;
            cps.RootDatabase = RootDatabase;
            cps.DomainName = "Operations";
            cps.UserName = "ixdevex";
            cps.Password = "ixdevex";
            cps.CreateRootDatabase = Create;
            return Create ? InitialisationType.CreateSystem : InitialisationType.InitSystem;
        }

        /// <summary>
        /// Every modal form ends with Positive, whatever buttons it offers.
        /// </summary>
        public override ModalResult ShowModalButtons(IClassified toShow, Layout layout, ContainerProperties properties, params string[] buttonTexts)
        {
            if (FillForm != null)
                FillForm(toShow);
            return ModalResult.Positive;
        }

        public override ModalResult ShowModal(IClassified toShow, Layout layout, ContainerProperties properties)
        {
            // Delegates so that FillForm runs for both kinds of modal form.
            return ShowModalButtons(toShow, layout, properties);
        }

        public override void Show(IClassified toShow, Layout layout, string paneName)
        {
            Shown.Add(toShow);
        }

        public override bool UserConfirms(string message, params object[] parameters)
        {
            return true;
        }

        public override bool SetFocusTo(Persistent toFocus, IIxdevexList inCollection)
        {
            return true;
        }

        public override byte[] GetFile(string prompt, string fileFilter)
        {
            return File;
        }

        public override void Inform(string message, params object[] parameters)
        {
            // Information and warnings go into the same list and are not told apart.
            Tell(string.Format(message, parameters));
        }

        public override void Warn(string message, params object[] parameters)
        {
            Tell(string.Format(message, parameters));
        }

        public override void ReportError(string simpleMessage, string detailMessage)
        {
            Tell(simpleMessage + "\n" + detailMessage);
        }

        void Tell(string message)
        {
            lock (Messages)
            {
                Messages.Add(message);
                // Wakes a test thread blocked in WaitForMessage; this has to happen while the lock
                // is held.
                System.Threading.Monitor.PulseAll(Messages);
            }
        }

        // The first message told, waiting for one from a worker thread for up to ten seconds.
        internal string WaitForMessage()
        {
            // Monitor.Wait releases the lock, so Tell can add from a worker thread. It waits only
            // once, so with nothing told in 10000 ms the result is null; the message is read, not
            // removed.
            lock (Messages)
            {
                if (Messages.Count == 0)
                    System.Threading.Monitor.Wait(Messages, 10000);
                return Messages.Count == 0 ? null : Messages[0];
            }
        }
    }

    /// <summary>
    /// A session started as the program starts (DbaSession.StartNewSession, then the controller's
    /// InitController), on a new domain created in a root database of its own on the project's
    /// MariaDB; the desktop UI module registers itself as at start-up.
    /// </summary>
    public class StartedSession : IDisposable
    {
        /// <summary>
        /// The root database and the profile share this name.
        /// </summary>
        internal const string RootDatabase = "ixdevex_test_operations";
        internal const string Profile = "ixdevex_test_operations";

        internal readonly AnsweringUserInterface UI = new AnsweringUserInterface { RootDatabase = RootDatabase, Create = true };
        internal readonly DbaSession Session;
        internal readonly SessionThreadContext Context;

        // The profile the program opens when it is given none, which saving this one's replaces.
        readonly object lastUsed = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Ixdevex", "LastUsed", null);

        public StartedSession()
        {
            // objects and operations of an earlier domain of this process are not this domain's
            ObjectCache.ClearExcept(null);
            ((IDictionary)typeof(Operation).GetField("operations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

            // The answering UI supplies the connection details, with Create true.
            Session = DbaSession.StartNewSession(UI, typeof(Persistent).Assembly, Profile);
            // Kept so Use can install the context on whatever thread runs each test.
            Context = Ixdevex.Session.SessionThreadContext;
            Controller.InitialiseController.InitController(Session);
            // Forces the static constructor of the desktop InitialiseUserInterface to run now, as
            // it would at start-up.
            RuntimeHelpers.RunClassConstructor(typeof(Desktop.InitialiseUserInterface).TypeHandle);
        }

        /// <summary>Makes this session the test thread's, with no answers or messages left from an earlier test.</summary>
        internal void Use()
        {
            Ixdevex.Session.SessionThreadContext = Context;
            UI.FillForm = null;
            UI.Shown.Clear();
            lock (UI.Messages)
                UI.Messages.Clear();
        }

        public void Dispose()
        {
            // Puts back the LastUsed registry value read before this session started.
            StartTests.RestoreLastUsed(lastUsed);
        }

        internal static object Scalar(string sql)
        {
            // Opens a new connection to the root database for every query; ExecuteScalar returns
            // the first column of the first row.
            using (MySqlConnection connection = new MySqlConnection("Server=localhost;Port=" + AnsweringUserInterface.Port +
                ";User ID=ixdevex;Password=ixdevex;Database=" + RootDatabase))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }

    /// <summary>
    /// xUnit creates one StartedSession for all classes in this collection, disposes it at the end,
    /// and does not run the collection's tests in parallel.
    /// </summary>
    [CollectionDefinition("Started session")]
    public class StartedSessionCollection : ICollectionFixture<StartedSession>
    {
    }

    /// <summary>
    /// The operations as the program dispatches them: found by their full names and executed on a
    /// target object or collection of the started domain, each leaving its result in the database.
    /// </summary>
    [Collection("Started session")]
    public class OperationTests
    {
        readonly StartedSession started;

        public OperationTests(StartedSession started)
        {
            // xUnit builds a new instance for each test, so Use runs before every test.
            this.started = started;
            started.Use();
        }

        static ExecutionResult Execute(string fullName, Persistent target, IIxdevexList collection, params object[] args)
        {
            Operation operation = Operation.FindOperation(fullName);
            // Uses the full name as the failure message when no operation is found.
            Assert.True(operation != null, fullName);
            return operation.Execute(target, collection, args);
        }

        /// <summary>
        /// Wraps the changes in one execution; the result reports whether ending it failed.
        /// </summary>
        static ExecutionResult Commit(Action changes)
        {
            Execution execution = Session.ActiveSession.StartExecution();
            changes();
            return Session.ActiveSession.EndExecution(execution);
        }

        static long Count(string table, string condition)
        {
            // The table name goes inside backticks, so "information_schema`.`tables" becomes
            // `information_schema`.`tables`.
            return Convert.ToInt64(StartedSession.Scalar("SELECT COUNT(*) FROM `" + table + "` WHERE " + condition));
        }

        static long Id(Persistent persistent)
        {
            // The row id of the persistent, for use in the WHERE clauses.
            return persistent.ToReference().ToDatabaseParameter();
        }

        [Fact]
        public void CreateDatabaseMakesTheDatabaseAndStoresIt()
        {
            Domain domain = The.Domain;
            started.UI.FillForm = form =>
            {
                Database db = (Database)form;
                // The new database is named ixdevex_test_operations_2, on the same server through
                // the holding database's connect string.
                db.Name = StartedSession.RootDatabase + "_2";
                db.DatabaseType = DatabaseType.MySql;
                db.ConnectString = domain.HoldingDatabase.ConnectString;
            };

            ExecutionResult result = Execute("Ixdevex.Domain.Domain.CreateDatabase", domain, null);

            Assert.False(result.IsException, result.DetailMessage);
            Database created = domain.Databases[StartedSession.RootDatabase + "_2"];
            Assert.Equal(1, Count("Database", "id = " + Id(created)));
            // Counting the rows of the new schema's link table proves the schema exists and is
            // empty.
            Assert.Equal(0L, Convert.ToInt64(StartedSession.Scalar("SELECT COUNT(*) FROM `" + created.Name + "`.link")));
        }

        [Fact]
        public void CreateEnvironmentStoresItInItsHoldingDatabase()
        {
            Domain domain = The.Domain;
            started.UI.FillForm = form =>
            {
                Environment environment = (Environment)form;
                environment.Name = "Created";
                environment.HoldingDatabase = domain.HoldingDatabase;
            };

            ExecutionResult result = Execute("Ixdevex.Domain.Domain.CreateEnvironment", domain, null);

            Assert.False(result.IsException, result.DetailMessage);
            Environment created = domain.Environments["Created"];
            Assert.Equal(domain.HoldingDatabase, created.HoldingDatabase);
            Assert.Equal(1, Count("Environment", "id = " + Id(created)));
        }

        [Fact]
        public void CreateServerStoresTheServer()
        {
            // The answering UI accepts the new server after its host name is set.
            started.UI.FillForm = form => ((Server)form).HostName = "created host";

            ExecutionResult result = Execute("Ixdevex.Domain.Domain.CreateServer", The.Domain, null);

            Assert.False(result.IsException, result.DetailMessage);
            Assert.Equal(1, Count("Server", "HostName = 'created host'"));
        }

        [Fact]
        public void NewPrincipalIsStored()
        {
            started.UI.FillForm = form => ((Principal)form).Identification = "new principal";

            // New works on a collection, so there is no target object.
            ExecutionResult result = Execute("Ixdevex.Persistent.Collection.New", null, The.Domain.Principals);

            Assert.False(result.IsException, result.DetailMessage);
            Assert.NotNull(The.Domain.Principals["new principal"]);
            Assert.Equal(1, Count("Principal", "Identification = 'new principal'"));
        }

        [Fact]
        public void DeletedPrincipalLeavesTheDatabase()
        {
            Principal principal = new Principal { Identification = "deleted principal" };
            // Committed first so the principal has a row; its id is taken before the delete.
            Assert.False(Commit(() => The.Domain.Principals.Add(principal)).IsException);
            long id = Id(principal);

            ExecutionResult result = Execute("Ixdevex.Persistent.Collection.Delete", principal, The.Domain.Principals);

            Assert.False(result.IsException, result.DetailMessage);
            Assert.Null(The.Domain.Principals["deleted principal"]);
            Assert.Equal(0, Count("Principal", "id = " + id));
        }

        [Fact]
        public void MoveUpSwapsAPlacementWithTheOneBeforeIt()
        {
            // a new layout gets its placements from the controller when it is adopted
            Layout layout = new Layout { Name = "ServerMoveUpGrid", FriendlyName = "Server move up grid", LayoutType = LayoutType.Grid };
            Assert.False(Commit(() => Server.ItsObjectClass.Layouts.Add(layout)).IsException);
            Placement first = layout.Placements[0];
            Placement second = layout.Placements[1];

            // Moving the second placement up must leave it first, with Order values 0 and 1
            // swapped in the database.
            ExecutionResult result = Execute("Ixdevex.Persistent.Collection.MoveUp", second, layout.Placements);

            Assert.False(result.IsException, result.DetailMessage);
            Assert.Same(second, layout.Placements[0]);
            Assert.Equal(0, Convert.ToInt32(StartedSession.Scalar("SELECT `Order` FROM Placement WHERE id = " + Id(second))));
            Assert.Equal(1, Convert.ToInt32(StartedSession.Scalar("SELECT `Order` FROM Placement WHERE id = " + Id(first))));
        }

        [Fact]
        public void SavedChangeIsSeenByANewSession()
        {
            Database root = The.Domain.HoldingDatabase;
            // Changed in memory only; Save must write it, and a session in another AppDomain must
            // then read 45.
            root.QueryTimeout = 45;

            ExecutionResult result = Execute("Ixdevex.Persistent.File.Save", null, null);

            Assert.False(result.IsException, result.DetailMessage);
            Assert.Equal(45, SecondSession.Run(s => s.RootQueryTimeout()));
        }

        [Fact]
        public void RevertUndoesAnUnsavedChange()
        {
            Database root = The.Domain.HoldingDatabase;
            int retries = root.QueryRetries;
            // Never saved, so after Revert both the object and the row hold the old value.
            root.QueryRetries = retries + 5;

            ExecutionResult result = Execute("Ixdevex.Persistent.File.Revert", null, null);

            Assert.False(result.IsException, result.DetailMessage);
            Assert.Equal(retries, root.QueryRetries);
            Assert.Equal(retries, Convert.ToInt32(StartedSession.Scalar("SELECT QueryRetries FROM `Database` WHERE id = " + Id(root))));
        }

        [Fact]
        public void OperationIsBlockedWhileAnUnsavedChangeCannotBeSaved()
        {
            Layout layout = Server.ItsObjectClass.Layouts[0];
            string name = layout.Name;
            // An empty name makes the layout fail validation, so Show must be refused with that
            // message and nothing shown.
            layout.Name = string.Empty;

            ExecutionResult result = Execute("Ixdevex.Persistent.Object.Show", layout, null);
            // Revert runs before the assertions, so a failing assertion does not leave the empty
            // name for later tests in the collection.
            Execute("Ixdevex.Persistent.File.Revert", null, null);

            Assert.True(result.IsException);
            Assert.Equal("You must supply a name for the layout", result.SimpleMessage);
            Assert.Empty(started.UI.Shown);
            Assert.Equal(name, layout.Name);
        }

        [Fact]
        public void CopyStyleMakesANumberedCopyWithItsTextStyles()
        {
            LayoutStyle system = The.Domain.LayoutStyles["System"];

            ExecutionResult result = Execute("Ixdevex.LayoutStyle.LayoutStyle.CopyStyle", system, null);

            Assert.False(result.IsException, result.DetailMessage);
            LayoutStyle copy = The.Domain.LayoutStyles["System(2)"];
            Assert.NotNull(copy);
            Assert.Equal(1, Count("LayoutStyle", "id = " + Id(copy)));
            // The copy is named with the suffix "(2)", and four TextStyle rows point to it as
            // parent.
            Assert.Equal(4, Count("TextStyle", "parent = " + Id(copy)));
            Assert.Equal(system.DataTextStyle.Font, copy.DataTextStyle.Font);
        }

        [Fact]
        public void ImportPackageFromADeployedFile()
        {
            // a package with the code of its model, serialised as a deployment does, in one environment
            Domain domain = The.Domain;
            Package ixdevex = domain.IxdevexPackage;
            Environment source = new Environment { Name = "Source", HoldingDatabase = domain.HoldingDatabase };
            Environment target = new Environment { Name = "Target", HoldingDatabase = domain.HoldingDatabase };
            Package stock = new Package { Name = "Stock", FriendlyName = "Stock", TargetLanguage = ixdevex.TargetLanguage,
                DefaultLayoutStyle = ixdevex.DefaultLayoutStyle, FrameworkVersion = ixdevex.FrameworkVersion };
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ixdevex-import-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string model = System.IO.Path.Combine(folder, "Stock.Model.dll");
            // An assembly with only an empty namespace gives the model module code to serialise.
            CompilerResults compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { OutputAssembly = model }, "namespace Stock.Model { }");
            Assert.Empty(compiled.Errors);
            // Environments, package, modules and definitions are all stored in one execution.
            Assert.False(Commit(() =>
            {
                source.StoreInDatabase(domain.HoldingDatabase);
                target.StoreInDatabase(domain.HoldingDatabase);
                domain.Environments.Add(source);
                domain.Environments.Add(target);
                stock.HoldingDatabase = domain.HoldingDatabase;
                stock.StoreInDatabase(domain.HoldingDatabase);
                stock.StartUp.Initialise("Stock.StartUp", ModuleType.StartUp);
                stock.Model.Initialise("Stock.Model", ModuleType.Model);
                stock.Controller.Initialise("Stock.Controller", ModuleType.Controller);
                stock.Model.AssemblyCode = System.IO.File.ReadAllBytes(model);
                source.ProductPackages.Add(stock);
                Assert.Null(new DefinitionProcessor(stock, null).ProcessDefinitions(
                    "uses ixdevex.\n" +
                    "category stored is use cache, clone on mutate.\n" +
                    "a shelf is a stored persistent with\n" +
                    "   a name as text ( distinctive nominative discriminative );\n" +
                    "   several items as item.\n" +
                    "an item in a shelf is a stored persistent with\n" +
                    "   a name as text ( distinctive nominative discriminative ).\n"));
            }).IsException);
            string file = System.IO.Path.Combine(folder, "Stock_Deploy.ser");
            stock.SerialisePackage(file, true);
            // The bytes are read before the folder is deleted; ImportPackage receives them from
            // GetFile.
            started.UI.File = System.IO.File.ReadAllBytes(file);
            System.IO.Directory.Delete(folder, true);

            ExecutionResult result = Execute("Ixdevex.Environment.Environment.ImportPackage", target, null);

            Assert.True(result.ResultAction == ResultAction.Commit, result.SimpleMessage + "\n" + result.DetailMessage);
            Package imported = target.ProductPackages["Stock"];
            // The import must create a new package in the target environment rather than reuse the
            // source's object.
            Assert.NotSame(stock, imported);
            Assert.Contains(imported, target.AvailablePackages);
            Assert.Equal(1, Count("Package", "id = " + Id(imported)));
            // Shelf and Item tables must exist in the current database after the import.
            Assert.Equal(2, Count("information_schema`.`tables", "table_schema = DATABASE() AND table_name IN ('Shelf', 'Item')"));
        }

        // A new server serving the Ixdevex package in the system environment, stored.
        static ServicedPackage ServeIxdevexPackage(string hostName)
        {
            Domain domain = The.Domain;
            Server server = new Server { HostName = hostName };
            ServicedPackage serviced = new ServicedPackage { Package = domain.IxdevexPackage, Environment = domain.SystemEnvironment };
            Assert.False(Commit(() =>
            {
                domain.Servers.Add(server);
                server.ServicedPackages.Add(serviced);
            }).IsException);
            return serviced;
        }

        [Fact]
        public void PackageThatAServerServesIsNotRemoved()
        {
            Domain domain = The.Domain;
            ServicedPackage serviced = ServeIxdevexPackage("serving host");
            Server server = serviced.ParentServer;

            // Removing a package that a server serves ends with a warning, and the package stays
            // available.
            ExecutionResult result = Execute("Ixdevex.Persistent.Collection.Remove", domain.IxdevexPackage, domain.SystemEnvironment.AvailablePackages);

            Assert.True(result.ResultAction == ResultAction.Warning, result.SimpleMessage);
            Assert.Contains("server(s) are servicing it", result.SimpleMessage);
            Assert.Contains(domain.IxdevexPackage, domain.SystemEnvironment.AvailablePackages);
        }

        [Fact]
        public void ServicedPackageIsDeletedWhenTheServiceIsNotRunning()
        {
            ServicedPackage serviced = ServeIxdevexPackage("stopped host");
            Server server = serviced.ParentServer;
            long id = Id(serviced);

            ExecutionResult result = Execute("Ixdevex.Persistent.Collection.Delete", serviced, server.ServicedPackages);

            Assert.False(result.IsException, result.DetailMessage);
            // The made-up host has no service, which the server reports as "Not found"; the delete
            // still completes.
            Assert.Equal("Not found", server.ServiceStateName);
            Assert.Empty(server.ServicedPackages);
            Assert.Equal(0, Count("ServicedPackage", "id = " + id));
        }

        [Fact]
        public void StartServiceReportsThatNoServiceManagerAnswers()
        {
            Server server = new Server { HostName = "localhost" };
            Assert.False(Commit(() => The.Domain.Servers.Add(server)).IsException);

            // The operation itself succeeds; its failure arrives later as a message, possibly from
            // another thread.
            ExecutionResult result = Execute("Ixdevex.Server.Service.StartService", server, null);

            Assert.False(result.IsException, result.DetailMessage);
            string message = started.UI.WaitForMessage();
            Assert.StartsWith("Could not start the Ixdevex service on localhost", message);
        }
    }

    /// <summary>
    /// A second session of the domain, started as the program starts (connecting to the root
    /// database) in an application domain of its own, whose classes are bound apart from this
    /// one's.
    /// </summary>
    public class SecondSession : MarshalByRefObject
    {
        internal static T Run<T>(Func<SecondSession, T> read)
        {
            // The new AppDomain has the same setup, so it loads the same assemblies, with static
            // state of its own.
            AppDomain domain = AppDomain.CreateDomain("second session", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // SecondSession derives from MarshalByRefObject, so this is a proxy; Start and
                // read run inside the other domain, and only the result crosses back.
                SecondSession second = (SecondSession)domain.CreateInstanceAndUnwrap(typeof(SecondSession).Assembly.FullName, typeof(SecondSession).FullName);
                second.Start();
                return read(second);
            }
            finally
            {
                // Unloaded even when Start or read throws.
                AppDomain.Unload(domain);
            }
        }

        public void Start()
        {
            // Create is false, so this connects to the existing root database with the same
            // profile.
            DbaSession.StartNewSession(new AnsweringUserInterface { RootDatabase = StartedSession.RootDatabase }, typeof(Persistent).Assembly, StartedSession.Profile);
        }

        public int RootQueryTimeout()
        {
            // Read through this domain's own session, that is, from what the database holds.
            return The.Domain.HoldingDatabase.QueryTimeout;
        }
    }
}
