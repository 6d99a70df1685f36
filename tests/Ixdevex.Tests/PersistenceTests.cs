/*
 * Sets up a MariaDB database once for the test class and then tests how the commanders write SQL
 * and how objects survive a round trip through storage. PersistenceFixture builds data classes and
 * object classes and binds them to the generated types. It registers them with a test domain,
 * creates the database and its tables, and stores an Internet object within one execution. The
 * tests share that fixture, the active session and the object cache. They make changes through
 * Commit, which brackets them in an execution, and they read or alter rows directly through
 * Scalar, bypassing the persistence layer.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using MySql.Data.MySqlClient;
using Xunit;

// The persistence tests bind model classes to their own class objects (static state), so the
// tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdevex.Tests
{
    /// <summary>
    /// A database on the local MariaDB (scripts/mariadb.sh; port IXDEVEX_DB_PORT, default 3307)
    /// created by the root database commands, with the tables, views and procedures that
    /// ObjectClass.UpdateDatabase makes for a small meta model (internet, domain, database,
    /// environment, package, persistent class, data class), and a stored internet whose domain
    /// holds the root database.
    /// </summary>
    public class PersistenceFixture
    {
        /// <summary>
        /// Scalar connects to the schema of this name, so it must match the Name given to
        /// RootDatabase, whose create commands make it.
        /// </summary>
        internal const string DatabaseName = "ixdevex_test_persistence";
        /// <summary>
        /// Names no database, so the root database's commands can run against the server itself;
        /// Scalar appends ";Database=" to reach the schema.
        /// </summary>
        internal static readonly string ServerConnectString = "Server=127.0.0.1;Port=" +
            (System.Environment.GetEnvironmentVariable("IXDEVEX_DB_PORT") ?? "3307") + ";User ID=ixdevex;Password=ixdevex";

        /// <summary>
        /// The fixture fields are shared by every test, and tests add to the domain's collections,
        /// so what one test stores can still be there in the next.
        /// </summary>
        internal readonly Internet Internet;
        internal readonly Domain Domain;
        internal readonly Database RootDatabase;

        public PersistenceFixture()
        {
            // xUnit builds the class fixture before any test instance, so the session must be made
            // here, before the first persistent object.
            PersistenceTests.EnsureSession();
            // The 200 given to text is what the 300-character name in
            // FailedCommitIsRolledBackAndLeavesTheObjectProvisional exceeds.
            DataClass text = Data("text", BaseDataType.Text, 200);
            DataClass integer = Data("integer", BaseDataType.Integer, 0);
            DataClass boolean = Data("boolean", BaseDataType.Boolean, 0);
            DataClass longInteger = Data("long integer", BaseDataType.LongInteger, 0);
            DataClass doubleFloat = Data("double float", BaseDataType.DoubleFloat, 0);
            DataClass fixedPoint = Data("decimal", BaseDataType.Decimal, 19);
            DataClass dateTime = Data("date time", BaseDataType.Datetime, 0);
            DataClass binary = Data("long binary", BaseDataType.LongBinary, 0);

            // the members of the classes with the slots of the generated code: (slot, name, class);
            // "*name" is a collection, "~name" an associated object
            ObjectClass persistent = Class("persistent", 1, null);
            ObjectClass internet = Class("internet", 2, persistent);
            ObjectClass domain = Class("domain", 3, persistent);
            ObjectClass database = Class("database", 4, persistent);
            ObjectClass environment = Class("environment", 5, persistent);
            ObjectClass package = Class("package", 6, persistent);
            ObjectClass module = Class("module", 7, persistent);
            ObjectClass persistentClass = Class("persistent class", 8, persistent);
            // Data class derives from persistent class, so a data class object is stored as a row
            // in both tables, as DerivedClassObjectHasARowInEachClassTable checks.
            ObjectClass dataClass = Class("data class", 9, persistentClass);
            ObjectClass dataValue = Class("data value", 10, persistent);
            Members(internet, 1, "Name", text, 2, "LocalDomain", domain);
            Members(domain, 1, "Name", text, 2, "*Databases", database, 3, "~HoldingDatabase", database,
                4, "*Environments", environment, 11, "~IxdevexPackage", package, 12, "~SystemEnvironment", environment);
            Members(database, 1, "Name", text, 2, "ConnectString", text, 3, "DatabaseType", integer, 4, "CreatedOnServer", boolean,
                5, "QueryTimeout", integer, 6, "LockingQueryTimeout", integer, 7, "QueryRetries", integer,
                8, "LockingQueryRetries", integer, 9, "Order", integer);
            Members(environment, 1, "Name", text, 2, "~HoldingDatabase", database, 3, "*ProductPackages", package);
            Members(package, 1, "Name", text, 2, "FriendlyName", text, 3, "SourceDefinitions", text, 4, "~TargetLanguage", persistent,
                5, "*PersistentClasses", persistentClass, 8, "~HoldingDatabase", database, 11, "~DefaultLayoutStyle", persistent,
                12, "StartUp", module, 13, "Model", module, 14, "Controller", module, 19, "SecurePackage", boolean,
                20, "FrameworkVersion", text);
            Members(module, 1, "Name", text, 2, "ModuleType", integer, 3, "AssemblyCode", binary);
            Members(persistentClass, 1, "Name", text, 2, "FriendlyName", text);
            // Data class slots start at 4, above the Name and FriendlyName slots it inherits from
            // persistent class.
            Members(dataClass, 4, "BaseDataType", integer, 5, "Length", integer, 6, "TypicalLength", integer, 7, "Scale", integer,
                8, "ValidationRequired", boolean, 9, "LowIntegral", longInteger, 10, "HighIntegral", longInteger,
                11, "LowFloating", doubleFloat, 12, "HighFloating", doubleFloat, 13, "LowFixed", fixedPoint,
                14, "HighFixed", fixedPoint, 15, "LowDatetime", dateTime, 16, "HighDatetime", dateTime, 17, "*DataValues", dataValue);
            // The persistent base class stays out of this list because it binds to Persistent
            // directly, while every other class is found by name in the Ixdevex namespace.
            ObjectClass[] classes = { internet, domain, database, environment, package, module, persistentClass, dataClass, dataValue };
            persistent.SetMetaData(typeof(Persistent));
            foreach (ObjectClass oc in classes)
                oc.SetMetaData(typeof(Persistent).Assembly.GetType("Ixdevex." + oc.Name));

            Internet = new Internet { Name = "Internet" };
            // Puts the fixture's Internet into the class's private static singleton field, so code
            // that reads that field gets this object.
            typeof(Internet).GetField("internetSingleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Internet);
            // LocalDomain is already set on a new Internet, since its Name is assigned straight
            // after.
            Domain = Internet.LocalDomain;
            Domain.Name = "Test";
            Domain.ObjectClasses.Add(persistent);
            foreach (ObjectClass oc in classes)
                Domain.ObjectClasses.Add(oc);

            RootDatabase = new Database { Name = DatabaseName, DatabaseType = DatabaseType.MySql, Order = 1,
                ConnectString = ServerConnectString, QueryTimeout = 30, QueryRetries = 2, LockingQueryTimeout = 30, LockingQueryRetries = 2 };
            // CreateDatabaseCommands is asked by index until it returns null, and each non-null
            // result is asked for a second time to execute it.
            for (int i = 0; RootDatabase.Commander.CreateDatabaseCommands(i, RootDatabase) != null; i++)
                RootDatabase.ExecNonQuery(RootDatabase.Commander.CreateDatabaseCommands(i, RootDatabase));
            // Every class completes a step before any class starts the next, so step 2 runs only
            // after step 1 has run for all classes.
            for (int step = 1; step <= 3; step++)
                foreach (ObjectClass oc in classes)
                    oc.UpdateDatabase(RootDatabase, step);

            // The collection additions and the store happen inside one execution, so EndExecution
            // commits them together.
            Execution execution = Session.ActiveSession.StartExecution();
            Domain.Databases.Add(RootDatabase);
            Domain.HoldingDatabase = RootDatabase;
            Internet.StoreInDatabase(RootDatabase);
            Internet.SetAttached(execution, null);
            ExecutionResult result = Session.ActiveSession.EndExecution(execution);
            // A failed store throws here, which fails the construction of the fixture and so every
            // test of the class.
            if (result.IsException)
                throw new InvalidOperationException(result.DetailMessage);
        }

        DataClass Data(string name, BaseDataType baseDataType, int length)
        {
            return new DataClass(name) { BaseDataType = baseDataType, Length = length };
        }

        ObjectClass Class(string name, int order, ObjectClass baseClass)
        {
            return new ObjectClass(name) { Order = order, BaseObjectClass = baseClass };
        }

        /// <summary>
        /// Members come in triples of slot, name and member class; for example (2, "*Databases",
        /// database) yields a Databases property of quantity Several, and (3, "~HoldingDatabase",
        /// database) yields one of quantity One flagged Associated.
        /// </summary>
        static void Members(ObjectClass oc, params object[] members)
        {
            for (int i = 0; i < members.Length; i += 3)
            {
                string name = (string)members[i + 1];
                // TrimStart removes every leading '*' and '~', and the member class is cast to
                // PersistentClass, so both data classes and object classes may be passed.
                Property property = new Property { Name = name.TrimStart('*', '~'), FriendlyName = name.TrimStart('*', '~'),
                    Slot = (int)members[i], MemberClass = (PersistentClass)members[i + 2],
                    ActualQuantity = name[0] == '*' ? ItemQuantity.Several : ItemQuantity.One };
                // Only '~' sets a flag; a plain or '*' name gets the default FlagSet.
                if (name[0] == '~')
                    property.FlagSet = FlagSet.Associated;
                oc.Members.Add(property);
            }
        }
    }

    public class PersistenceTests : IClassFixture<PersistenceFixture>
    {
        readonly PersistenceFixture fixture;

        public PersistenceTests(PersistenceFixture fixture)
        {
            this.fixture = fixture;
            // This is a no-op once the fixture has made the session.
            EnsureSession();
        }

        internal static void EnsureSession()
        {
            // The fixture and each test constructor call this, and a new session is made only
            // while none is active.
            if (Session.ActiveSession == null)
                new DbaSession().InitialiseSession(null, new LoggingUserInterface());
        }

        [Fact]
        public void EachCommanderOrdersByTheColumnsInTheOrderTheyAreAdded()
        {
            foreach (IDbCommander commander in new IDbCommander[] { new MySqlCommander(), new Sql7Commander(), new Sql2000Commander(), new Sql2005Commander() })
                Assert.Matches(@"^\W?name\W?,\W?born\W?$", commander.OrderItem(commander.OrderItem("", "name"), "born"));
        }

        [Fact]
        public void EachCommanderWritesANumberWithAPointUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture writes 1.5 as "1,5", so the literal must not depend on the thread
            // culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Both overloads are checked, the direct double and the real constant one read
                // from the condition's RhsDoubleFloat.
                foreach (IDbCommander commander in new IDbCommander[] { new MySqlCommander(), new Sql7Commander(), new Sql2000Commander(), new Sql2005Commander(), new Oracle10gXeCommander() })
                {
                    Assert.Equal("1.5", commander.LiteralValue(1.5));
                    Assert.Equal("2.25", commander.LiteralValue(RhsType.RealConstant, new SimpleCondition { RhsDoubleFloat = 2.25 }));
                }
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave German culture on this
                // thread for later code.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OracleDefinesALongTextFieldThatCannotBeNull()
        {
            Assert.Equal("[Notes] text NOT NULL CONSTRAINT [Item_Notes_Default] DEFAULT ''",
                new Oracle10gXeCommander().FieldDefinition(BaseDataType.LongText, "Item", "Notes", 0, 0, 0));
        }

        static object Scalar(string sql)
        {
            // Each call opens its own connection, outside the persistence layer's connections, so
            // it sees committed rows only; it serves for UPDATE statements as well as reads.
            using (MySqlConnection connection = new MySqlConnection(PersistenceFixture.ServerConnectString + ";Database=" + PersistenceFixture.DatabaseName))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// The result is returned rather than thrown, so callers decide whether a failing commit is
        /// an error.
        /// </summary>
        static ExecutionResult Commit(Action changes)
        {
            Execution execution = Session.ActiveSession.StartExecution();
            changes();
            return Session.ActiveSession.EndExecution(execution);
        }

        [Fact]
        public void StoredObjectsAreReadBackFromTheirReferences()
        {
            // With the cache emptied, DeReference must read the objects from the database, which
            // the NotSame check confirms.
            ObjectCache.ClearExcept(null);
            Internet loaded = (Internet)fixture.Internet.ToReference().DeReference(null);

            Assert.NotSame(fixture.Internet, loaded);
            Assert.Equal("Test", loaded.LocalDomain.Name);
            // Another test may have stored a second database in the domain, and the order is not
            // fixed, so the root one is found by name at index 0 or 1.
            Database database = loaded.LocalDomain.Databases[0].Name == PersistenceFixture.DatabaseName ?
                loaded.LocalDomain.Databases[0] : loaded.LocalDomain.Databases[1];
            Assert.Equal(PersistenceFixture.DatabaseName, database.Name);
            Assert.Equal(DatabaseType.MySql, (int)database.DatabaseType);
            Assert.Equal(fixture.RootDatabase.ToReference(), loaded.LocalDomain.HoldingDatabase.ToReference());
            // The root database has been stored once, by the fixture.
            Assert.Equal(1, database.VersionNumber);
        }

        [Fact]
        public void UpdateConflictKeepsTheLocalChangeOnTopOfTheStoredVersion()
        {
            Database other = new Database { Name = "other", DatabaseType = DatabaseType.MySql, Order = 2 };
            // Adding the new object to the stored domain's collection within an execution stores
            // it, and its row starts at version 1.
            Assert.False(Commit(() => fixture.Domain.Databases.Add(other)).IsException);
            long id = other.ToReference().ToDatabaseParameter();
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT versionNumber FROM `Database` WHERE id = " + id)));

            // Another writer is simulated by changing the row behind the object's back, so the
            // object's version 1 is now stale against the stored 5.
            Scalar("UPDATE `Database` SET versionNumber = 5, Name = 'theirs' WHERE id = " + id);
            ExecutionResult result = Commit(() => other.Name = "mine");

            Assert.False(result.IsException, result.DetailMessage);
            Assert.Equal("mine", (string)Scalar("SELECT Name FROM `Database` WHERE id = " + id));
            // The stored 5 is raised by one to 6, and the local name "mine" replaces "theirs".
            Assert.Equal(6, Convert.ToInt32(Scalar("SELECT versionNumber FROM `Database` WHERE id = " + id)));
            Assert.Equal(6, other.VersionNumber);
        }

        [Fact]
        public void DerivedClassObjectHasARowInEachClassTable()
        {
            Environment environment = new Environment { Name = "environment" };
            Package package = new Package { Name = "Sales", FriendlyName = "sales" };
            // 1L << 40 is beyond the 32-bit range, so it shows whether HighIntegral keeps a 64-bit
            // value.
            DataClass money = new DataClass("money") { BaseDataType = BaseDataType.CurrencyAmount, HighIntegral = 1L << 40,
                HighDatetime = new DateTime(2020, 5, 6, 7, 8, 9) };
            // One commit stores all three new objects, each added to a collection of an object
            // already stored or stored in the same execution.
            Assert.False(Commit(() =>
            {
                fixture.Domain.Environments.Add(environment);
                environment.ProductPackages.Add(package);
                package.PersistentClasses.Add(money);
            }).IsException);
            long id = money.ToReference().ToDatabaseParameter();
            // The DataClass row's parent column holds the id of its PersistentClass row, where the
            // inherited Name is stored.
            long baseId = Convert.ToInt64(Scalar("SELECT parent FROM DataClass WHERE id = " + id));
            Assert.Equal("Money", (string)Scalar("SELECT Name FROM PersistentClass WHERE id = " + baseId));

            ObjectCache.ClearExcept(null);
            // The data class is reached only through the environment's packages after the cache is
            // emptied, so the derived object is rebuilt from both rows.
            Environment loaded = (Environment)environment.ToReference().DeReference(null);
            DataClass loadedMoney = (DataClass)loaded.ProductPackages[0].PersistentClasses[0];
            Assert.Equal("Money", loadedMoney.Name);
            Assert.Equal(BaseDataType.CurrencyAmount, (int)loadedMoney.BaseDataType);
            Assert.Equal(1L << 40, loadedMoney.HighIntegral);
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), loadedMoney.HighDatetime);
            // LowDatetime was never set and reads back as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, loadedMoney.LowDatetime);

            // Renaming changes an inherited member, so the update goes to the PersistentClass row.
            Assert.False(Commit(() => loadedMoney.Name = "Cash").IsException);
            Assert.Equal("Cash", (string)Scalar("SELECT Name FROM PersistentClass WHERE id = " + baseId));

            // Removing the object from its owning collection deletes the rows in both class
            // tables.
            Assert.False(Commit(() => loaded.ProductPackages[0].PersistentClasses.Remove(loadedMoney)).IsException);
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM DataClass WHERE id = " + id)));
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM PersistentClass WHERE id = " + baseId)));
        }

        [Fact]
        public void FailedCommitIsRolledBackAndLeavesTheObjectProvisional()
        {
            long rowsBefore = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `Database`"));
            // The 300-character name is longer than the 200 given to the text data class.
            Database tooLong = new Database { Name = new string('x', 300), DatabaseType = DatabaseType.MySql };

            // The result is ignored on purpose, since this test checks only the object and the
            // table afterwards.
            Commit(() => fixture.Domain.Databases.Add(tooLong));

            // The object stays provisional, and the unchanged row count shows the insert was
            // rolled back.
            Assert.True(tooLong.IsProvisional);
            Assert.Equal(rowsBefore, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM `Database`")));
        }
    }
}
