using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixdevex.Language;

namespace Ixdevex
{
    public partial class Internet
    {
        #region Internal

        // The one Internet of this process, holding the local domain; set when the program starts.
        private static Internet internetSingleton = null;

        // Keeps what a new domain starts with: the domain and its styles, formats and languages, the
        // system environment with the Ixdevex package, and the root database; no principals,
        // servers, sessions, other databases, nor anything of the other environments.
        private static bool StarterSerialiserFilter(bool association, IClassified target, Persistent parent, Persistent root)
        {
            Domain domain = ((Internet)root).LocalDomain;
            if (target is Principal || target is Server || target is Session)
                return false;
            if (target is Database)
                return target == domain.HoldingDatabase;
            Persistent persistent = target as Persistent;
            Environment environment = persistent == null ? null : persistent.ContainingEnvironment;
            return environment == null || environment == domain.SystemEnvironment;
        }

        /// <summary>
        /// Serialises the starter internet into the source folder of the Ixdevex model project,
        /// as the model's serialised file "Ixdevex.ser", and embeds it in the model assembly.
        /// </summary>
        internal static void SerialiseStarterInternet()
        {
            Package ixdevex = The.Domain.IxdevexPackage;
            string filePath = ixdevex.Model.ProjectSourceFolderPath + ixdevex.Name + ".ser";
            Message tree = TreeSerialiser.Serialise(InternetSingleton, StarterSerialiserFilter);
            TreeSerialiser.Write(new Message[] { tree }, filePath);
            ixdevex.Model.AddItemFile(filePath, BuildAction.EmbeddedResource);
            Logger.LogInfo("Starter internet serialised in file {0}.", filePath);
        }

        #endregion

        #region Public

        /// <summary>
        /// The Internet object of this process.
        /// </summary>
        public static Internet InternetSingleton
        {
            get { return internetSingleton; }
        }

        /// <summary>
        /// True once the Internet object and its local domain are loaded.
        /// </summary>
        public static bool Initialised
        {
            get { return internetSingleton != null; }
        }

        /// <summary>
        /// Starts the program's data: reads the connection profile, asks the user for the
        /// connection details, creates the root database or connects to it, and loads the Internet
        /// object and its local domain.  Cancelling throws OperationCanceledException.  When the
        /// database can't be created or reached the error is reported and the details are asked
        /// again.
        /// </summary>
        /// <summary>The connection profile of this process's domain, which worker domains connect with.</summary>
        internal static string SettingsName;

        public static void Initialise(Execution execution, string settingsName)
        {
            UserInterface ui = execution.UI;
            ConnectParameterSet cps = ConnectParameterSet.CreateFromRegistry(settingsName);
            ApplyDefaultSettings(cps);
            bool ask = cps.AlwaysRequestDetails || cps.Validate() != null;
            while (true)
            {
                InitialisationType initialisation = ask ? ui.AskConnectionDetails(cps) : InitialisationType.InitSystem;
                if (initialisation == InitialisationType.CancelInit)
                    throw new OperationCanceledException();
                bool create = initialisation == InitialisationType.CreateSystem;
                try
                {
                    Package ixdevex = ReadIxdevexDefinition(ui);
                    Database root = new Database();
                    root.Name = cps.RootDatabase;
                    root.DatabaseType = cps.DatabaseType;
                    root.Order = RootDatabaseNumber;
                    root.QueryTimeout = Settings.DatabaseDefaultTimeout;
                    root.QueryRetries = Settings.DatabaseDefaultRetries;
                    root.LockingQueryTimeout = Settings.DatabaseDefaultLockingTimeout;
                    root.LockingQueryRetries = Settings.DatabaseDefaultLockingRetries;
                    root.ConnectString = root.Commander.CreateConnectionString(cps);
                    if (create)
                        CreateStarterInternet(execution, cps, root, ixdevex);
                    else
                        ConnectInternet(root);
                    cps.CreateRootDatabase = false;
                    cps.SaveToRegistry();
                    SettingsName = cps.DatabaseProfile;
                    Logger.LogInfo("Domain {0} {1} in database {2}.", The.Domain.Name, create ? "created" : "connected", root.Name);
                    return;
                }
                catch (Exception e)
                {
                    internetSingleton = null;
                    Logger.LogError("Could not {0} database {1}: {2}", create ? "create" : "connect to", cps.RootDatabase, e.Message);
                    ui.ReportError(string.Format("Could not {0} the domain's database '{1}' on '{2}'.\n\n  {3}",
                        create ? "create" : "connect to", cps.RootDatabase, cps.DatabaseServer, e.Message), Utl.ExceptionText(e, true));
                    ask = true;
                }
            }
        }

        #endregion

        #region Starting

        // The number of the root database: the first number of every reference to its objects.
        private const int RootDatabaseNumber = 1;

        // The object number of the Internet, the first object stored in the root database.
        private const long InternetObjectNumber = 1;

        /// <summary>
        /// Fills a profile that names no server with the connection settings of the program
        /// (appSettings of its configuration file: DatabaseType, DatabaseServer, RootDatabase,
        /// DomainName, UserName, Password).
        /// </summary>
        private static void ApplyDefaultSettings(ConnectParameterSet cps)
        {
            if (!string.IsNullOrEmpty(cps.DatabaseServer))
                return;
            System.Collections.Specialized.NameValueCollection settings = System.Configuration.ConfigurationManager.AppSettings;
            if (settings["DatabaseServer"] == null)
                return;
            cps.DatabaseType = DatabaseType.Parse(settings["DatabaseType"] ?? "_undefined_");
            cps.DatabaseServer = settings["DatabaseServer"];
            cps.RootDatabase = settings["RootDatabase"] ?? string.Empty;
            cps.DomainName = settings["DomainName"] ?? string.Empty;
            cps.UserName = settings["UserName"] ?? string.Empty;
            cps.Password = settings["Password"] ?? string.Empty;
        }

        /// <summary>
        /// The Ixdevex package with the metamodel of its own definition (the embedded
        /// Ixdevex.per), its classes numbered in the order they are defined and bound to the
        /// classes of this assembly.  A new domain stores it; a domain connected to reads its
        /// stored objects with it until the stored package is bound.
        /// </summary>
        private static Package ReadIxdevexDefinition(UserInterface ui)
        {
            Assembly assembly = typeof(Persistent).Assembly;
            Package ixdevex = new Package();
            ixdevex.Name = assembly.GetName().Name;
            ixdevex.FriendlyName = ixdevex.Name;
            ixdevex.Model.Name = ixdevex.Name;
            ErrorToken errors = new DefinitionProcessor(ixdevex, ui).ProcessDefinitions(
                Utl.ReadEmbeddedTextResource(assembly, ixdevex.Name + ".per"));
            if (errors != null)
                throw new IxdevexUserException("The definition of the Ixdevex package has errors: {0}", errors.First().ToString());
            int order = 0;
            foreach (PersistentClass pc in ixdevex.PersistentClasses)
                if (pc is ObjectClass)
                    ((ObjectClass)pc).Order = ++order;
            ixdevex.SetPackageMetaData(assembly);
            return ixdevex;
        }

        /// <summary>
        /// Creates the root database and the starter domain in it: the Internet, the domain, the
        /// root database, the system environment with the Ixdevex package and its modules, the
        /// starter data (StarterData), and a principal for the current user.  The objects are
        /// committed with the execution.
        /// </summary>
        private static void CreateStarterInternet(Execution execution, ConnectParameterSet cps, Database root, Package ixdevex)
        {
            root.MakeKnown();
            root.CreateDatabase();

            Internet internet = new Internet();
            internet.Name = "Internet";
            internetSingleton = internet;
            Domain domain = internet.LocalDomain;
            domain.Name = cps.DomainName;
            domain.Databases.Add(root);
            domain.HoldingDatabase = root;

            Environment system = new Environment();
            system.Name = "System";
            system.HoldingDatabase = root;
            domain.Environments.Add(system);
            domain.SystemEnvironment = system;

            ixdevex.FrameworkVersion = ExecutionContext.ExecutingFrameworkVersion;
            ixdevex.HoldingDatabase = root;
            ixdevex.Controller.Initialise(ixdevex.Name + ".Controller", ModuleType.Controller);
            ixdevex.StartUp.Initialise(ixdevex.Name + "Vs", ModuleType.StartUp);
            ixdevex.UserInterfaces.Add(new Module(ixdevex.Name + ".Desktop", ModuleType.DesktopUi));
            system.ProductPackages.Add(ixdevex);
            system.AvailablePackages.Add(ixdevex);
            ixdevex.TargetDatabases.Add(root);
            domain.IxdevexPackage = ixdevex;
            foreach (PersistentClass pc in ixdevex.PersistentClasses)
                if (pc is ObjectClass)
                    domain.AddObjectClass((ObjectClass)pc);

            StarterData.Build(domain, ixdevex);

            Principal user = new Principal();
            user.Identification = System.Environment.UserName;
            domain.Principals.Add(user);

            ixdevex.CreateDatabaseObjects(new Database[] { root }, execution.UI);
            internet.StoreInDatabase(root);
            internet.SetAttached(execution, null);
        }

        /// <summary>
        /// Loads the Internet, the first object stored in the root database.
        /// </summary>
        private static void ConnectInternet(Database root)
        {
            root.MakeKnown();
            Reference internetReference = new Reference(root.Order, Internet.ItsObjectClass.Order, InternetObjectNumber);
            internetSingleton = (Internet)internetReference.DeReference(null);
            if (internetSingleton == null)
                throw new IxdevexUserException("The database {0} holds no Ixdevex domain.", root.Name);

            // bind this assembly's classes to their stored object classes, through the domain's
            // list of classes, which the definition's classes can read; the package's own list
            // of classes then reads with the stored ones
            Package ixdevex = The.Domain.IxdevexPackage;
            ixdevex.Model.LoadedAssembly = typeof(Persistent).Assembly;
            foreach (ObjectClass oc in The.Domain.ObjectClasses)
            {
                Type type = oc.ParentPackage == ixdevex ? ixdevex.Model.FindType(oc.Name) : null;
                if (type != null)
                    oc.SetMetaData(type);
            }
        }

        #endregion
    }
}
