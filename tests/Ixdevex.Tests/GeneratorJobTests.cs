/*
 * Tests the code generator's jobs end to end from one shared fixture. AddInSession starts a
 * session on a MySQL root database, writes a definition file, and runs CreatePackage and
 * ProcessDefinitions with form answers supplied through FillForm. It then builds the resulting
 * solution. Most GeneratorJobTests cases run one more operation and check files under the
 * temporary Projects folder, plus row counts read straight from MySQL. xUnit gives every test of
 * the collection the same fixture, so they act on one package and database, and each test
 * constructor first restores the thread's session context and clears answers and messages.
 * LeftRecursionTests checks that a grammar with a left-recursive rule yields a working parser.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixdevex.Ide;
using MySql.Data.MySqlClient;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The answering user interface that keeps the status the jobs report, which they name when
    /// they fail.
    /// </summary>
    internal class StatusUserInterface : AnsweringUserInterface
    {
        /// <summary>
        /// Starts empty, so GetStatus returns an empty string before any job has reported.
        /// </summary>
        string status = string.Empty;

        /// <summary>
        /// Overwrites the previous message on each call and discards percentComplete, so only the
        /// most recent status is kept.
        /// </summary>
        public override void SetStatus(string message, float percentComplete)
        {
            status = message;
        }

        /// <summary>
        /// Returns the last message given to SetStatus, or the empty string if there was none.
        /// </summary>
        public override string GetStatus()
        {
            return status;
        }
    }

    /// <summary>
    /// The generator started in add-in mode, as the add-in starts it: the IDE object over the Visual
    /// Studio stand-in, a session on a new domain in a root database of its own, the controller and
    /// the desktop UI module registered. In an environment of its own, the operations CreatePackage
    /// (answered as the dialog would be) and ProcessDefinitions (every option, updating the holding
    /// database) have made the package Shop: its solution on disk and its metamodel in the database;
    /// then the solution was built in the IDE, which deploys each module built.
    /// </summary>
    public class AddInSession : IDisposable
    {
        /// <summary>
        /// The database the fixture's session starts in; Count reads tables of this database unless
        /// the table name carries a schema prefix.
        /// </summary>
        internal const string RootDatabase = "ixdevex_test_jobs";

        /// <summary>
        /// Written to shop.per for CreatePackage. CreatedPackageHasItsSolutionAndProjects expects
        /// it copied verbatim into the model project, and DefinitionErrorsAreOpenedInTheIde breaks
        /// it and writes it back. The float, short, byte and image types give Customer the Rating,
        /// Visits, Level and Photo members that SavedValuesOfEveryKindAreReadBack checks. Regular
        /// is declared as a stored customer, which the counts in
        /// CreateTestDataFillsTheRequestedCounts rely on.
        /// </summary>
        internal const string Definitions =
            "uses ixdevex.\n" +
            "category stored is use cache, clone on mutate.\n" +
            "rating is a float.\n" +
            "visits is a short integer.\n" +
            "level is a byte.\n" +
            "photo is an image.\n" +
            "the store is a stored persistent with\n" +
            "   a name as text ( distinctive nominative discriminative );\n" +
            "   several customers as customer;\n" +
            "   several regulars as regular;\n" +
            "   operations store ( [ menu toolbar ] open ).\n" +
            "a customer in a store is a stored persistent with\n" +
            "   a name as text ( distinctive nominative discriminative );\n" +
            "   an age as integer;\n" +
            "   a rating;\n" +
            "   a visits;\n" +
            "   a level;\n" +
            "   a photo;\n" +
            "   several orders as order;\n" +
            "   operations customer ( [ grid context ] greet ).\n" +
            "an order in a customer is a stored persistent with\n" +
            "   a number as integer ( distinctive nominative discriminative );\n" +
            "   a referrer as customer ( associated ) from parent parent customers.\n" +
            "a regular in a store is a stored customer with\n" +
            "   a discount as integer.\n" +
            "workspace shop size 800 by 600 (\n" +
            "   controls 50 [ fixed ] above shows store as control,\n" +
            "   main centre (\n" +
            "      navigation 25 % [ splittable ] left shows store as tree,\n" +
            "      content [ splittable closable ] right ),\n" +
            "   status bar 22 [ fixed ] below shows anything as built in ).\n";

        /// <summary>
        /// Create is set so the session may create RootDatabase. Each operation's form is answered
        /// by whatever FillForm holds when the form shows, so code that sets FillForm resets it
        /// afterwards.
        /// </summary>
        internal readonly StatusUserInterface UI = new StatusUserInterface { RootDatabase = RootDatabase, Create = true };
        /// <summary>
        /// Read once the session has started; each test constructor copies it back into
        /// Session.SessionThreadContext for the thread running that test.
        /// </summary>
        internal readonly SessionThreadContext Context;
        /// <summary>
        /// Built over the Projects folder. Tests read its OpenDocuments, and the fixture builds the
        /// solution through it.
        /// </summary>
        internal readonly VisualStudioStandIn.Ide Host;
        /// <summary>
        /// A unique temporary folder that Dispose deletes recursively; every path from PathOf lies
        /// under its Shop subfolder.
        /// </summary>
        internal readonly string Projects;
        internal readonly Environment Environment;
        internal readonly Package Shop;

        public AddInSession()
        {
            // objects and operations of an earlier domain of this process are not this domain's
            ObjectCache.ClearExcept(null);
            ((IDictionary)typeof(Operation).GetField("operations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Session.SessionThreadContext = null;

            // The GUID in N format (32 hex digits, no hyphens) gives each fixture a folder of its
            // own.
            Projects = Path.Combine(Path.GetTempPath(), "ixdevex-jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Projects);
            Host = new VisualStudioStandIn.Ide(Projects);
            // Both ExecutionContext values are set before the session starts. IxdevexFolder is the
            // directory of the assembly that defines Persistent.
            ExecutionContext.DevelopmentEnvironment = new IdeVisualStudio(Host);
            ExecutionContext.IxdevexFolder = Path.GetDirectoryName(typeof(Persistent).Assembly.Location);
            DbaSession session = DbaSession.StartNewSession(UI, typeof(Persistent).Assembly, RootDatabase);
            Context = Session.SessionThreadContext;
            // The controller and the desktop UI module are initialised on the new session before
            // any operation is looked up or executed.
            Controller.InitialiseController.InitController(session);
            // RunClassConstructor runs a static constructor at most once per application domain,
            // so a later fixture in the same domain does not run it again.
            RuntimeHelpers.RunClassConstructor(typeof(Desktop.InitialiseUserInterface).TypeHandle);

            // Captured here so the form-filling lambdas below use this session's domain whenever
            // the operation calls them.
            Domain domain = The.Domain;
            Environment = CreateEnvironment("Jobs");

            // CreatePackage imports this file because ImportDefinitionFile is set below; the file
            // lies outside the solution folder it creates.
            string definitionFile = Path.Combine(Projects, "shop.per");
            File.WriteAllText(definitionFile, Definitions);
            // Answers CreatePackage's dialog. The lambda casts the form, fills it in, and asserts
            // that Validate passes, with the validation error as the failure text.
            UI.FillForm = form =>
            {
                CreatePackageParameterSet parameters = (CreatePackageParameterSet)form;
                parameters.PackageDisplayName = "Shop";
                parameters.HoldingDatabase = domain.HoldingDatabase;
                parameters.DefaultLayoutStyle = domain.LayoutStyles["System"];
                parameters.CreateDesktopUi = true;
                parameters.ImportDefinitionFile = true;
                parameters.DefinitionFile = definitionFile;
                parameters.SolutionFolder = Path.Combine(Projects, "Shop");
                string error, property;
                Assert.True(parameters.Validate(out error, out property), error);
            };
            // Succeeds requires a Commit result; the new package is then looked up by its display
            // name in the environment's ProductPackages.
            Succeeds(Execute("Ixdevex.Environment.Environment.CreatePackage", Environment, null));
            Shop = Environment.ProductPackages["Shop"];

            // Answers ProcessDefinitions: every generation option is switched on, and the holding
            // database is listed in UpdateDatabases so the classes' tables are made there.
            UI.FillForm = form =>
            {
                CodeGenerationParameterSet parameters = (CodeGenerationParameterSet)form;
                parameters.GenerateModelClasses = parameters.GenerateOperationClasses = true;
                parameters.GenerateDefaultLayouts = parameters.GenerateDesktopUiClasses = true;
                parameters.UpdateDatabases.Add(domain.HoldingDatabase);
            };
            Succeeds(Execute("Ixdevex.Package.Package.ProcessDefinitions", Shop, null));
            // Reset so that no later form is answered by this code-generation handler.
            UI.FillForm = null;

            // the user builds the solution in the IDE: each module built is deployed
            Host.Solution.SolutionBuild.Build(true);
            // Asserts a LastBuildInfo of 0, meaning no project failed to build.
            Assert.Equal(0, Host.Solution.SolutionBuild.LastBuildInfo);
        }

        /// <summary>
        /// Resolves an operation by its full dotted name and runs it on target, with an optional
        /// collection and arguments. The assert names the missing operation instead of letting a
        /// null reference exception surface.
        /// </summary>
        internal static ExecutionResult Execute(string fullName, Persistent target, IIxdevexList collection, params object[] args)
        {
            Operation operation = Operation.FindOperation(fullName);
            Assert.True(operation != null, fullName);
            return operation.Execute(target, collection, args);
        }

        /// <summary>
        /// A failed result puts both its simple and detail messages into the assertion text.
        /// </summary>
        internal static void Succeeds(ExecutionResult result)
        {
            Assert.True(result.ResultAction == ResultAction.Commit, result.SimpleMessage + "\n" + result.DetailMessage);
        }

        /// <summary>
        /// Holds the first Deploy result for the life of the fixture, so every test that needs a
        /// deployed package shares one deployment.
        /// </summary>
        ExecutionResult deployed;

        /// <summary>Deploys the package, once.</summary>
        internal void Deploy()
        {
            // A failed first result is cached too, so each later call asserts the same failure
            // without deploying again.
            if (deployed == null)
                deployed = Execute("Ixdevex.Package.Package.Deploy", Shop, null);
            Succeeds(deployed);
        }

        /// <summary>An environment of the domain, made by the operation CreateEnvironment.</summary>
        internal Environment CreateEnvironment(string name)
        {
            // The form handler names the new environment and gives it the domain's holding
            // database. The environment is then found by that name, so each call in this file uses
            // a different one (Jobs, Recreated, Lookup, Values, Imported).
            Domain domain = The.Domain;
            UI.FillForm = form =>
            {
                ((Environment)form).Name = name;
                ((Environment)form).HoldingDatabase = domain.HoldingDatabase;
            };
            Succeeds(Execute("Ixdevex.Domain.Domain.CreateEnvironment", domain, null));
            UI.FillForm = null;
            return domain.Environments[name];
        }

        /// <summary>The path of a file of the package's solution.</summary>
        internal string PathOf(params string[] parts)
        {
            // Prepends Projects and Shop to the parts. For example, PathOf("Shop.Model",
            // "Customer.cs") gives Projects/Shop/Shop.Model/Customer.cs.
            return Path.Combine(new[] { Projects, "Shop" }.Concat(parts).ToArray());
        }

        /// <summary>The number of rows of a table (of the root database unless named with its schema).</summary>
        internal static long Count(string table, string condition)
        {
            // Opens a new MySQL connection for each call, separate from the session's own; the
            // port comes from AnsweringUserInterface.Port.
            using (MySqlConnection connection = new MySqlConnection("Server=127.0.0.1;Port=" + AnsweringUserInterface.Port +
                ";User ID=ixdevex;Password=ixdevex;Database=" + RootDatabase))
            {
                connection.Open();
                // A name containing a dot, such as information_schema.columns or
                // ixdevex_test_shop.Store, is used as written so it can name another schema. Any
                // other name is quoted in backticks and read from RootDatabase. The condition is
                // appended as raw SQL text.
                return Convert.ToInt64(new MySqlCommand("SELECT COUNT(*) FROM " + (table.Contains(".") ? table : "`" + table + "`") +
                    " WHERE " + condition, connection).ExecuteScalar());
            }
        }

        /// <summary>Makes the changes and commits them.</summary>
        internal static ExecutionResult Commit(Action changes)
        {
            // The changes run first and are then saved by the active session's Commit; the caller
            // asserts on the result that Commit returns.
            changes();
            return Session.ActiveSession.Commit();
        }

        /// <summary>
        /// Clears the development environment shared through ExecutionContext and deletes the whole
        /// temporary folder, build output included; the database is not touched.
        /// </summary>
        public void Dispose()
        {
            ExecutionContext.DevelopmentEnvironment = null;
            Directory.Delete(Projects, true);
        }
    }

    /// <summary>
    /// xUnit creates one AddInSession for every class marked with this collection, before its first
    /// test, and disposes it after the last; tests in one collection run one at a time.
    /// </summary>
    [CollectionDefinition("Add-in session")]
    public class AddInSessionCollection : ICollectionFixture<AddInSession>
    {
    }

    /// <summary>
    /// The generator's jobs in add-in mode, each from its operation, leaving its result in the
    /// package's solution on disk and in the database.
    /// </summary>
    [Collection("Add-in session")]
    public class GeneratorJobTests
    {
        /// <summary>
        /// The shared fixture, so state changed by one test (files, layouts, environments) is still
        /// there for the tests that follow.
        /// </summary>
        readonly AddInSession session;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before each one. The
        /// thread-bound session context is copied back here because the test may run on a different
        /// thread from the one that built the fixture.
        /// </summary>
        public GeneratorJobTests(AddInSession session)
        {
            this.session = session;
            Session.SessionThreadContext = session.Context;
            session.UI.FillForm = null;
            // Cleared while holding a lock on the list itself, so messages from earlier tests are
            // gone before this one starts.
            lock (session.UI.Messages)
                session.UI.Messages.Clear();
        }

        [Fact]
        public void CreatedPackageHasItsSolutionAndProjects()
        {
            Package shop = session.Shop;

            // The package row must carry framework version V4.0 and the id that Id derives from
            // the in-memory object's reference.
            Assert.Equal(1, AddInSession.Count("Package", "Name = 'Shop' AND FrameworkVersion = 'V4.0' AND id = " + Id(shop)));
            Assert.Contains(shop, session.Environment.AvailablePackages);
            string solution = File.ReadAllText(session.PathOf("Shop.sln"));
            // Each module's project name appears in double quotes in the solution file, as project
            // names do in a .sln.
            foreach (string module in new[] { "Shop.StartUp", "Shop.Controller", "Shop.Model", "Shop.Desktop" })
                Assert.Contains("\"" + module + "\"", solution);
            string startUp = File.ReadAllText(session.PathOf("Shop.StartUp", "Shop.StartUp.csproj"));
            // The start-up project references the desktop project by a relative path and the core
            // assembly by its absolute location.
            Assert.Contains("<ProjectReference Include=\"..\\Shop.Desktop\\Shop.Desktop.csproj\" />", startUp);
            Assert.Contains("<HintPath>" + typeof(Persistent).Assembly.Location + "</HintPath>", startUp);
            Assert.Contains("<Compile Include=\"StartUp.cs\" />", startUp);
            Assert.Contains("Shop.Controller.InitialiseController.InitController(session);", File.ReadAllText(session.PathOf("Shop.StartUp", "StartUp.cs")));
            Assert.True(File.Exists(session.PathOf("Shop.Controller", "InitialiseController.cs")));
            // The definition file is copied into the model project unchanged.
            Assert.Equal(AddInSession.Definitions, File.ReadAllText(session.PathOf("Shop.Model", "Shop.per")));
        }

        [Fact]
        public void RecreatePackageMakesThePackageOfTheOpenSolution()
        {
            // Uses the shared deployment. RecreatePackage runs on a new environment so its copy
            // can be told apart from session.Shop by NotSame and by its own row id.
            session.Deploy();
            Environment recreated = session.CreateEnvironment("Recreated");

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Environment.Environment.RecreatePackage", recreated, null));

            Package copy = recreated.ProductPackages["Shop"];
            Assert.NotSame(session.Shop, copy);
            Assert.Equal("V4.0", copy.FrameworkVersion);
            Assert.Equal(1, AddInSession.Count("Package", "Name = 'Shop' AND id = " + Id(copy)));
            Assert.NotNull(copy.PersistentClasses["Customer"]);
        }

        [Fact]
        public void ProcessedDefinitionsAreStoredAndGenerated()
        {
            Package shop = session.Shop;
            ObjectClass customer = (ObjectClass)shop.PersistentClasses["Customer"];
            Member age = customer.Members["Age"];
            Operation greet = customer.Members.OfType<OperationGroup>().Single().Operations["Greet"];

            // the metamodel and the class's table
            Assert.Equal(1, AddInSession.Count("PersistentClass", "Name = 'Customer' AND id = " + BaseRow("ObjectClass", customer)));
            // Both checks go through BaseRow. The ObjectClass row's parent is the class's
            // PersistentClass row, and the Property row's parent is its Member row; Greet is
            // matched on its own id.
            Assert.Equal(1, AddInSession.Count("Member", "Name = 'Age' AND id = " + BaseRow("Property", age)));
            Assert.Equal(1, AddInSession.Count("Operation", "Name = 'Greet' AND id = " + Id(greet)));
            // information_schema shows that RootDatabase now has a Customer table with an Age
            // column.
            Assert.Equal(1, AddInSession.Count("information_schema.columns",
                "table_schema = '" + AddInSession.RootDatabase + "' AND table_name = 'Customer' AND column_name = 'Age'"));
            // the sources, which the fixture's build compiled
            Assert.Contains("public partial class Customer", File.ReadAllText(session.PathOf("Shop.Model", "Customer.gen.cs")));
            // The controller and desktop modules each have their own CustomerOperations.cs: the
            // first holds ExecuteGreet, the second GreetPresence.
            Assert.Contains("ExecuteGreet", File.ReadAllText(session.PathOf("Shop.Controller", "CustomerOperations.cs")));
            Assert.Contains("GreetPresence", File.ReadAllText(session.PathOf("Shop.Desktop", "CustomerOperations.cs")));
            Assert.True(File.Exists(session.PathOf("Shop.Desktop", "CustomerGrid.Designer.cs")));
            // The executable is there only because the fixture's build succeeded.
            Assert.True(File.Exists(session.PathOf("Shop.StartUp", "bin", "Debug", "Shop.StartUp.exe")));
        }

        [Fact]
        public void ProcessingAgainKeepsTheHandWrittenSources()
        {
            // Customer.cs is the hand-written part and Customer.gen.cs the generated part. After
            // another ProcessDefinitions run, the line appended to the first must stay and the one
            // appended to the second must be gone.
            string hand = session.PathOf("Shop.Model", "Customer.cs");
            string generated = session.PathOf("Shop.Model", "Customer.gen.cs");
            File.AppendAllText(hand, "// written by hand\n");
            File.AppendAllText(generated, "// lost on generation\n");
            // This answer sets only GenerateModelClasses; unlike the fixture's run, no database is
            // listed for update.
            session.UI.FillForm = form => ((CodeGenerationParameterSet)form).GenerateModelClasses = true;

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Package.Package.ProcessDefinitions", session.Shop, null));

            Assert.EndsWith("// written by hand\n", File.ReadAllText(hand));
            Assert.DoesNotContain("// lost on generation", File.ReadAllText(generated));
        }

        [Fact]
        public void ProcessDefinitionsNeedsThePackagesSolutionOpen()
        {
            // the open solution is Shop's
            ExecutionResult result = AddInSession.Execute("Ixdevex.Package.Package.ProcessDefinitions", The.Domain.IxdevexPackage, null);

            // The open solution belongs to Shop, so processing the Ixdevex package ends in a
            // Warning naming that package, not in an exception.
            Assert.Equal(ResultAction.Warning, result.ResultAction);
            Assert.Contains("The project for the package 'Ixdevex' is not open", result.SimpleMessage);
        }

        [Fact]
        public void DefinitionErrorsAreOpenedInTheIde()
        {
            // The model project's copy of the definitions is the one ProcessDefinitions reads
            // here.
            string definitionFile = session.PathOf("Shop.Model", "Shop.per");
            // Replace changes every occurrence, so both the store's and the customer's name lines
            // get a closing bracket where an opening one belongs.
            File.WriteAllText(definitionFile, AddInSession.Definitions.Replace("a name as text (", "a name as text )"));
            ExecutionResult result;
            try
            {
                result = AddInSession.Execute("Ixdevex.Package.Package.ProcessDefinitions", session.Shop, null);
            }
            finally
            {
                // Puts the valid text back even if Execute throws, so later tests process correct
                // definitions.
                File.WriteAllText(definitionFile, AddInSession.Definitions);
            }

            // The parse failure gives an exception result. The report is written to Errors.txt in
            // the model project and opened in the host, and the package keeps its previous
            // classes.
            Assert.True(result.IsException, result.SimpleMessage);
            string errors = session.PathOf("Shop.Model", "Errors.txt");
            Assert.Contains(errors, session.Host.OpenDocuments);
            Assert.Contains("errors occurred", File.ReadAllText(errors));
            Assert.NotNull(session.Shop.PersistentClasses["Customer"]);
        }

        [Fact]
        public void GenerateDefaultLayoutsMakesAMissingLayout()
        {
            ObjectClass order = (ObjectClass)session.Shop.PersistentClasses["Order"];
            // The layout removal is committed before the job runs, so GenerateDefaultLayouts
            // starts from a package without OrderForm.
            AddInSession.Succeeds(AddInSession.Commit(() => order.Layouts.Remove(order.Layouts[1, "OrderForm"])));

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Package.Package.GenerateDefaultLayouts", session.Shop, null));

            Layout form = order.Layouts[1, "OrderForm"];
            Assert.NotNull(form);
            // The regenerated layout must have its own row and at least one placement.
            Assert.Equal(1, AddInSession.Count("Layout", "Name = 'OrderForm' AND id = " + Id(form)));
            Assert.NotEmpty(form.Placements);
        }

        [Fact]
        public void UpdatePlacementsPlacesARemovedMember()
        {
            ObjectClass customer = (ObjectClass)session.Shop.PersistentClasses["Customer"];
            Layout grid = customer.Layouts[1, "CustomerGrid"];
            Member age = customer.Members["Age"];
            // Single throws unless exactly one placement refers to Age, both before it is removed
            // and after UpdatePlacements has run.
            AddInSession.Succeeds(AddInSession.Commit(() => grid.Placements.Remove(grid.Placements.Single(p => p.Member == age))));

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Layout.Layout.UpdatePlacements", grid, null));

            Placement placement = grid.Placements.Single(p => p.Member == age);
            // The new placement's row has the grid layout as its parent.
            Assert.Equal(1, AddInSession.Count("Placement", "parent = " + Id(grid) + " AND id = " + Id(placement)));
        }

        [Fact]
        public void GenerateClassKeepsTheHandWrittenPartsOfTheLayout()
        {
            // CustomerGrid.cs is hand-written, while the designer file is regenerated by
            // GenerateClass.
            Layout grid = ((ObjectClass)session.Shop.PersistentClasses["Customer"]).Layouts[1, "CustomerGrid"];
            string code = session.PathOf("Shop.Desktop", "CustomerGrid.cs");
            string designer = session.PathOf("Shop.Desktop", "CustomerGrid.Designer.cs");
            // The designer file gets a trailing comment and has MaxInputLength edited from 0 to
            // 40. The test expects the comment to disappear and the edited value to be carried
            // into the regenerated code.
            File.AppendAllText(code, "// written by hand\n");
            File.WriteAllText(designer, File.ReadAllText(designer).Replace("this.txtColName.MaxInputLength = 0;", "this.txtColName.MaxInputLength = 40;") +
                "// not generated\n");

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Layout.Layout.GenerateClass", grid, null));

            Assert.EndsWith("// written by hand\n", File.ReadAllText(code));
            string generated = File.ReadAllText(designer);
            Assert.DoesNotContain("// not generated", generated);
            Assert.Contains("this.txtColName.MaxInputLength = 40;", generated);
        }

        [Fact]
        public void CreateTestDataFillsTheRequestedCounts()
        {
            // A minimum of 3 with a range of 0 is expected to give three objects for each
            // several-member.
            session.UI.FillForm = form =>
            {
                CreateTestDataParameterSet parameters = (CreateTestDataParameterSet)form;
                parameters.MinimumForSeveral = 3;
                parameters.RangeForSeveral = 0;
            };

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Package.Package.CreateTestData", session.Shop, null));

            // Rows are filtered by the id of the Store entry object of the fixture's environment.
            long store = Id(session.Environment.GetEntryPoint((ObjectClass)session.Shop.PersistentClasses["Store"], false).GetEntryObject());
            // three customers, and three regulars with their rows in their base class's table
            Assert.Equal(6, AddInSession.Count("Customer", "parent = " + store));
            // A regular's row in Regular has its Customer row as parent, so regulars are counted
            // through the ids of the store's Customer rows.
            Assert.Equal(3, AddInSession.Count("Regular", "parent IN (SELECT id FROM Customer WHERE parent = " + store + ")"));
            string customers = "parent IN (SELECT id FROM Customer WHERE parent = " + store + ")";
            // Every one of those orders must also have a non-zero referrer, the associated
            // customer.
            Assert.Equal(9, AddInSession.Count("Order", customers));
            Assert.Equal(9, AddInSession.Count("Order", customers + " AND referrer <> 0"));
        }

        [Fact]
        public void DiscriminateChoosesTheObjectsWhoseMembersMatch()
        {
            // the store of an environment of its own, of the built model, with two customers
            Package shop = session.Shop;
            // The package's built model is loaded and set as its metadata before any object is
            // made from its classes.
            shop.SetPackageMetaData(shop.Model.Load());
            ObjectClass storeClass = (ObjectClass)shop.PersistentClasses["Store"];
            ObjectClass customerClass = (ObjectClass)shop.PersistentClasses["Customer"];
            Member name = customerClass.Members["Name"];
            Persistent store = null;
            Environment lookup = session.CreateEnvironment("Lookup");
            // GetEntryPoint with true runs inside the commit; the store is assigned from within
            // the lambda so it is available after the commit returns.
            AddInSession.Succeeds(AddInSession.Commit(() => store = lookup.GetEntryPoint(storeClass, true).GetEntryObject()));
            // The customers list is read through the slot of the store's Customers member; both
            // customers are added in one commit.
            IIxdevexList customers = (IIxdevexList)store.GetMemberValue(storeClass.Members["Customers"].Slot);
            Persistent ann = customerClass.CreateInstance();
            Persistent bob = customerClass.CreateInstance();
            ann.SetMemberValue(name.Slot, "Ann");
            bob.SetMemberValue(name.Slot, "Bob");
            AddInSession.Succeeds(AddInSession.Commit(() =>
            {
                customers.Add(ann);
                customers.Add(bob);
            }));

            // Discriminate is found by reflection on the list's runtime type and given a null
            // first argument plus a pair of a member and a pattern. Exactly one choice must come
            // back for B%: Bob, with his name as Value1 and the same object as Target.
            IndexedList<Choice> choices = (IndexedList<Choice>)customers.GetType().GetMethod("Discriminate")
                .Invoke(customers, new object[] { null, new object[] { name, "B%" } });

            Choice choice = Assert.Single(choices);
            Assert.Equal("Bob", choice.Value1);
            Assert.Same(bob, choice.Target);
        }

        [Fact]
        public void SavedValuesOfEveryKindAreReadBack()
        {
            Package shop = session.Shop;
            shop.SetPackageMetaData(shop.Model.Load());
            ObjectClass storeClass = (ObjectClass)shop.PersistentClasses["Store"];
            ObjectClass customerClass = (ObjectClass)shop.PersistentClasses["Customer"];
            Persistent store = null;
            Environment values = session.CreateEnvironment("Values");
            AddInSession.Succeeds(AddInSession.Commit(() => store = values.GetEntryPoint(storeClass, true).GetEntryObject()));
            Persistent customer = customerClass.CreateInstance();
            // One value each of float, short and byte, paired by index with Rating, Visits and
            // Level.
            object[] saved = { 2.5F, (short)12, (byte)7 };
            string[] names = { "Rating", "Visits", "Level" };
            for (int i = 0; i < names.Length; i++)
                customer.SetMemberValue(customerClass.Members[names[i]].Slot, saved[i]);
            // The customer is saved by adding it to the store's Customers collection inside a
            // commit.
            AddInSession.Succeeds(AddInSession.Commit(() =>
                ((Property)storeClass.Members["Customers"]).GetMemberCollectionValueFor(store).Add(customer)));
            // Each slot is then overwritten in memory with 0 of the saved value's type, (short)0
            // for Visits for example. The test can then pass only if Refresh reads the saved
            // values back; Assert.Equal on boxed values also compares their types.
            for (int i = 0; i < names.Length; i++)
                customer.SetMemberValue(customerClass.Members[names[i]].Slot, Convert.ChangeType(0, saved[i].GetType()));

            customer.Refresh();

            for (int i = 0; i < names.Length; i++)
                Assert.Equal(saved[i], customer.GetMemberValue(customerClass.Members[names[i]].Slot));
            // Photo was never set, so the image read back must be empty.
            Assert.True(((Ixdevex.UI.PImage)customer.GetMemberValue(customerClass.Members["Photo"].Slot)).IsEmpty);
        }

        [Fact]
        public void DeployedPackageStartsAsItsOwnProgram()
        {
            session.Deploy();
            // The LastUsed registry value is saved here and put back in finally, because the
            // programs started below may change it.
            object lastUsed = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Ixdevex", "LastUsed", null);
            // The first domain only creates the ShopProgram database with a Shop environment, and
            // it is unloaded before the program starts.
            AppDomain domain = AppDomain.CreateDomain("Shop's domain", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(CreateShopDomain);
            AppDomain.Unload(domain);
            // The second domain runs the built executable. Data crosses in both directions only
            // through SetData and GetData, since the callbacks are static methods running in that
            // domain.
            domain = AppDomain.CreateDomain("Shop", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("exe", session.PathOf("Shop.StartUp", "bin", "Debug", "Shop.StartUp.exe"));
            try
            {
                domain.DoCallBack(StartShop);
                // StartShop builds the title from the window text and the layout name of the
                // controls and navigation panes.
                Assert.Equal("Shop controls:StoreControls navigation:StoreTree", domain.GetData("title"));
                Assert.Equal(true, domain.GetData("kept"));
                Assert.Equal(true, domain.GetData("ended"));
                // Count returns a long, so the expected value is 1L.
                Assert.Equal(1L, domain.GetData("unwritten"));
                // These counts read the program's own database through a schema prefix.
                Assert.Equal(1, AddInSession.Count(ShopProgram + ".Package", "Name = 'Shop'"));
                Assert.Equal(1, AddInSession.Count(ShopProgram + ".Store", "parent <> 0"));
            }
            finally
            {
                // a program that hasn't ended may wait in an error report, which Mono's unload doesn't end
                if (Equals(domain.GetData("ended"), true))
                    AppDomain.Unload(domain);
                StartTests.RestoreLastUsed(lastUsed);
            }
        }

        /// <summary>
        /// The database name of the program's session, the argument passed to its Main, and the
        /// schema prefix used by Count.
        /// </summary>
        const string ShopProgram = "ixdevex_test_shop";

        // In an application domain of its own: a new domain with one environment besides System.
        static void CreateShopDomain()
        {
            // Runs inside the first domain: starts a session that creates this database, adds the
            // Shop environment on the domain's holding database, and asserts that the commit
            // succeeded.
            DbaSession dba = DbaSession.StartNewSession(new AnsweringUserInterface { RootDatabase = ShopProgram, Create = true },
                typeof(Persistent).Assembly, ShopProgram);
            The.Domain.Environments.Add(new Environment { Name = "Shop", HoldingDatabase = The.Domain.HoldingDatabase });
            AddInSession.Succeeds(dba.Commit());
        }

        /// <summary>
        /// In an application domain of its own, as a new process: the built program of Shop started
        /// on that domain, its connect dialog accepted, its window noted and closed.
        /// </summary>
        static void StartShop()
        {
            // Main is a private static method of Shop.StartUp.StartUp; it gets the database name
            // as its only argument.
            MethodInfo main = Assembly.LoadFrom((string)AppDomain.CurrentDomain.GetData("exe")).GetType("Shop.StartUp.StartUp")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Windows Forms needs an STA thread. As a background thread it cannot keep the process
            // alive.
            System.Threading.Thread program = new System.Threading.Thread(() => main.Invoke(null, new object[] { new[] { ShopProgram } }));
            program.SetApartmentState(System.Threading.ApartmentState.STA);
            program.IsBackground = true;
            program.Start();
            // WaitFor polls until a dialog is visible. BeginInvoke queues the accept button's
            // click on the dialog's thread without waiting for it.
            UI.Desktop.DialogContainer dialog = WaitFor(() => System.Windows.Forms.Application.OpenForms.OfType<UI.Desktop.DialogContainer>().FirstOrDefault(d => d.Visible));
            dialog.BeginInvoke(new System.Windows.Forms.MethodInvoker(((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick));
            // The main window is the first visible PWindow that is not a DialogContainer.
            UI.Desktop.PWindow window = WaitFor(() => System.Windows.Forms.Application.OpenForms.OfType<UI.Desktop.PWindow>().FirstOrDefault(w => w.Visible && !(w is UI.Desktop.DialogContainer)));
            window.Invoke(new System.Windows.Forms.MethodInvoker(() => AppDomain.CurrentDomain.SetData("title", window.Text + " " +
                string.Join(" ", new[] { "controls", "navigation" }.Select(name => name + ":" + window.GetPane(name).Layout.Name)))));
            // Main returns once the window shows; the window's thread keeps the process until it closes
            System.Threading.Thread windowThread = (System.Threading.Thread)window.Invoke(new Func<System.Threading.Thread>(() => System.Threading.Thread.CurrentThread));
            // kept is true only if Main returned within 60 seconds, the window's thread is a
            // foreground thread, and the window is still visible.
            AppDomain.CurrentDomain.SetData("kept", program.Join(60000) && !windowThread.IsBackground && window.Visible);
            // a grid of the store's customers: a new customer made from its menu while the first row is
            // selected by a click (which begins an edit of the cell) leaves that row unwritten
            Persistent store = (Persistent)window.Invoke(new Func<object>(() => window.GetPane("controls").Content));
            IIxdevexList customers = (IIxdevexList)store.GetType().GetProperty("Customers").GetValue(store, null);
            window.Show(customers, "content");
            // Each poll searches the window's descendant controls on its UI thread for the grid
            // bound to that same list.
            UI.Desktop.PGrid grid = WaitFor(() => (UI.Desktop.PGrid)window.Invoke(new Func<object>(() =>
                UiFrameworkTests.Descendants(window).OfType<UI.Desktop.PGrid>().FirstOrDefault(g => g.BoundCollection == customers))));
            NewCustomer(grid, "first");
            window.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // The grid's protected OnMouseDown and OnMouseUp are invoked through reflection
                // with a left click five pixels inside the Name cell of row 0.
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(UiFrameworkTests.ColumnIndex(grid, "Name"), 0, false);
                System.Windows.Forms.MouseEventArgs click = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(System.Windows.Forms.DataGridView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
            }));
            NewCustomer(grid, "second");
            // Counts the first customer's rows that still have versionNumber 1 in the program's
            // database; the test expects exactly one.
            AppDomain.CurrentDomain.SetData("unwritten", AddInSession.Count(ShopProgram + ".Customer", "Name = 'first' AND versionNumber = 1"));
            // Invoke waits until Close has run on the window's thread.
            window.Invoke(new System.Windows.Forms.MethodInvoker(window.Close));
            // ended records whether the window's thread finished within 60 seconds; the caller
            // unloads the domain only if it did.
            AppDomain.CurrentDomain.SetData("ended", windowThread.Join(60000));
        }

        // As a user makes a customer from the grid's menu, naming it in the form that shows.
        static void NewCustomer(UI.Desktop.PGrid grid, string name)
        {
            // Records the count before the click; the final wait returns once the list has grown,
            // and the name serves only as its non-null result.
            int count = grid.BoundCollection.Count;
            // BeginInvoke returns at once so this thread can go on to find and fill the form the
            // menu item opens.
            grid.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                grid.Focus();
                grid.ContextMenuStrip.Items.Cast<System.Windows.Forms.ToolStripItem>().Single(i => i.Text == "new").PerformClick();
            }));
            UI.Desktop.DialogContainer form = WaitFor(() => System.Windows.Forms.Application.OpenForms.OfType<UI.Desktop.DialogContainer>().FirstOrDefault(d => d.Visible));
            form.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // Typing and accepting happen on the form's thread, and Invoke waits for them to
                // finish; focus moves to the OK button before it is clicked.
                UiFrameworkTests.Type((System.Windows.Forms.TextBox)form.Controls.Find("txtName", true).Single(), name);
                System.Windows.Forms.Button ok = (System.Windows.Forms.Button)form.AcceptButton;
                ok.Focus();
                ok.PerformClick();
            }));
            WaitFor(() => grid.BoundCollection.Count > count ? name : null);
        }

        /// <summary>
        /// Polls until find returns non-null, then asserts it found something. It tries at most 600
        /// times, 100 ms apart, for about a minute.
        /// </summary>
        static T WaitFor<T>(Func<T> find) where T : class
        {
            T found = null;
            // The sleep is in the loop's iterator, so it also runs once after the try that
            // succeeds.
            for (int i = 0; found == null && i < 600; i++, System.Threading.Thread.Sleep(100))
                found = find();
            Assert.NotNull(found);
            return found;
        }

        /// <summary>
        /// The database value of an object's reference, used as its id in SQL conditions.
        /// </summary>
        static long Id(Persistent persistent)
        {
            return persistent.ToReference().ToDatabaseParameter();
        }

        // The row of a derived class's object in its base class's table, as a subquery.
        static string BaseRow(string table, Persistent persistent)
        {
            // For example, BaseRow("Property", age) gives (SELECT parent FROM `Property` WHERE id
            // = n), where n is Id(age).
            return "(SELECT parent FROM `" + table + "` WHERE id = " + Id(persistent) + ")";
        }

        [Fact]
        public void DeployedPackageIsImportedBack()
        {
            Package shop = session.Shop;

            session.Deploy();

            // Deployment adds Shop.ser to the model project and stores the compiled model in the
            // Module row's AssemblyCode.
            Assert.Contains("Include=\"Shop.ser\"", File.ReadAllText(session.PathOf("Shop.Model", "Shop.Model.csproj")));
            Assert.Equal(1, AddInSession.Count("Module", "LENGTH(AssemblyCode) > 0 AND id = " + Id(shop.Model)));
            string deployed = session.PathOf("Shop_Deploy.ser");
            Assert.True(File.Exists(deployed));
            Environment imported = session.CreateEnvironment("Imported");
            // ImportPackage takes the file from the UI's File answer, so the bytes of
            // Shop_Deploy.ser are put there.
            session.UI.File = File.ReadAllBytes(deployed);

            AddInSession.Succeeds(AddInSession.Execute("Ixdevex.Environment.Environment.ImportPackage", imported, null));

            Package copy = imported.ProductPackages["Shop"];
            Assert.NotSame(shop, copy);
            // The copy must have the same class names (compared sorted) and identical assembly
            // code, and its Customer class must map to the generated type Shop.Model.Customer.
            Assert.Equal(shop.PersistentClasses.Select(c => c.Name).OrderBy(n => n), copy.PersistentClasses.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(shop.Model.AssemblyCode, copy.Model.AssemblyCode);
            Assert.Equal("Shop.Model.Customer", ((ObjectClass)copy.PersistentClasses["Customer"]).TargetType.FullName);
        }
    }
}

namespace Ixdevex.Tests
{
    /// <summary>A generator that counts the items of a list.</summary>
    public class ItemCounter : Ixdevex.Language.IGeneratorClass
    {
        /// <summary>
        /// Incremented once for each Item production that GenerateCode visits.
        /// </summary>
        public int Items;
        public int CurrentPass { get; set; }
        /// <summary>
        /// A single pass, so each production is visited once.
        /// </summary>
        public int NumberOfPasses { get { return 1; } }

        public Ixdevex.Language.Token List(Ixdevex.Language.ProductionToken productionToken)
        {
            return productionToken;
        }

        public Ixdevex.Language.Token Item(Ixdevex.Language.ProductionToken productionToken)
        {
            Items++;
            return null;
        }
    }

    public class LeftRecursionTests
    {
        [Fact]
        public void LeftRecursiveRuleMakesAParser()
        {
            // The counter is the generator object whose methods are named after the grammar's
            // productions.
            ItemCounter counter = new ItemCounter();
            Ixdevex.Language.SyntaxParser parser;
            Ixdevex.Language.ErrorToken errors;

            // List refers to itself as its first alternative's first element, the left-recursive
            // form; GenerateParser must still return true and give a parser.
            Assert.True(Ixdevex.Language.SyntaxParser.GenerateParser(
                "Program = List ;\nList = ( List \",\" Item | Item ) ;\nItem = <symbol> ;\n", counter, true, out parser, out errors));

            // The pattern matches a word or a single comma, so "a , b , c" gives three symbols and
            // two commas.
            parser.SymbolPattern = @"\w+|,";
            // IsType fails the test unless Parse returns a ProductionToken, and otherwise returns
            // it for GenerateCode; Item is visited once for each of a, b and c, giving 3.
            parser.GenerateCode(Assert.IsType<Ixdevex.Language.ProductionToken>(parser.Parse("a , b , c", ",")));
            Assert.Equal(3, counter.Items);
        }
    }
}
