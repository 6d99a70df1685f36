/*
 * Builds an in-memory domain with the starter data and a small Shop package written in the
 * definition language, then runs the layout and source generators so that each module's generated
 * files land in a temporary folder of its own. GeneratorFixture does all of this once in its
 * constructor, in a fixed order. The Ixdevex package is processed and registered first, then the
 * domain is wired to the active session, then the Shop definitions are processed, default layouts
 * are made, and only then are sources written. FolderIde implements the development environment
 * interface through which the files are read and written, mapping each project to a directory
 * under a random temp root. GeneratorTests reads the written designer files, compiles each module
 * with CSharpCodeProvider against the assemblies of the modules before it, and regenerates a
 * hand-edited form.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdevex.Controller;
using Ixdevex.Language;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// A domain with the starter data of Starter.xml (formats, the "C Sharp" language, the System
    /// style), built as a new domain is but without a database, and a small package processed from
    /// its definition, whose layouts GenerateDefaultLayouts makes and whose sources the generators
    /// write, as ProcessDefinitions does, into a folder per module (FolderIde).
    /// </summary>
    public class GeneratorFixture : IDisposable
    {
        /// <summary>
        /// Definition text for the Shop package: two categories, the shade enumeration, and the
        /// store, customer, premium customer, note and transient search classes. The assertions
        /// below look for controls named after these members, such as grdCustomers for several
        /// customers and nlkReferrer for referrer.
        /// </summary>
        internal const string Definitions =
            "uses ixdevex.\n" +
            "category stored is use cache, clone on mutate.\n" +
            "category transient is volatile.\n" +
            "shade is one of red, green, blue.\n" +
            "the store is a stored persistent with\n" +
            "   a name as text ( distinctive nominative discriminative );\n" +
            "   an opened as datetime;\n" +
            "   several customers as customer;\n" +
            "   several notes as note;\n" +
            "   many pinned notes as note ( associated ) from notes;\n" +
            "   operations store ( [ menu toolbar ] open ).\n" +
            "a customer in a store is a stored persistent with\n" +
            "   a name as text ( distinctive nominative discriminative );\n" +
            "   an age as integer;\n" +
            "   a favourite shade as shade;\n" +
            "   a member as boolean;\n" +
            "   a referrer as customer ( associated ) from parent customers;\n" +
            "   operations customer ( [ grid context ] greet ).\n" +
            "a premium customer is a stored customer with\n" +
            "   a discount as decimal.\n" +
            "a note in a store is a stored persistent ( allow order ) with\n" +
            "   a text as text;\n" +
            "   an order as integer;\n" +
            "   a length as integer = \"Text.Length\".\n" +
            "a search is a transient persistent with\n" +
            "   a text as text;\n" +
            "   a customer ( associated );\n" +
            "   several hits as customer ( associated ).\n";

        /// <summary>
        /// Set once in the constructor; both tests read and rewrite the files generated for it.
        /// </summary>
        internal readonly Package Shop;
        /// <summary>
        /// Root is a unique temp directory that Dispose deletes with everything under it.
        /// </summary>
        internal readonly FolderIde Ide;

        public GeneratorFixture()
        {
            // Session.ActiveSession is used further down, so a session must exist before the
            // domain is wired to it.
            PersistenceTests.EnsureSession();
            Assembly assembly = typeof(Persistent).Assembly;
            Package ixdevex = new Package { Name = "Ixdevex", FriendlyName = "Ixdevex" };
            ixdevex.Model.Name = "Ixdevex";
            // The Ixdevex package's own definitions come from the embedded Ixdevex.per resource of
            // the assembly holding Persistent; a null ErrorToken means they processed without
            // error.
            Assert.Null(new DefinitionProcessor(ixdevex, null).ProcessDefinitions(Utl.ReadEmbeddedTextResource(assembly, "Ixdevex.per")));
            ixdevex.SetPackageMetaData(assembly);

            Internet internet = new Internet { Name = "Internet" };
            // Writes the private static field internetSingleton by reflection so that this new
            // Internet is the instance stored there; its LocalDomain is read next.
            typeof(Internet).GetField("internetSingleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, internet);
            Domain domain = internet.LocalDomain;
            // The System environment is both the domain's system environment and the session's
            // current environment, and it offers Ixdevex as a product and an available package.
            Environment system = new Environment { Name = "System" };
            domain.Environments.Add(system);
            domain.SystemEnvironment = system;
            system.ProductPackages.Add(ixdevex);
            system.AvailablePackages.Add(ixdevex);
            Session.ActiveSession.CurrentEnvironment = system;
            domain.IxdevexPackage = ixdevex;
            // Each object class of the Ixdevex package is registered with the domain before
            // StarterData.Build adds the formats, language and style.
            foreach (ObjectClass oc in ixdevex.PersistentClasses.OfType<ObjectClass>())
                domain.AddObjectClass(oc);
            StarterData.Build(domain, ixdevex);

            // Guid "N" format gives 32 hex digits without hyphens, so repeated runs never share a
            // folder.
            Ide = new FolderIde(Path.Combine(Path.GetTempPath(), "ixdevex-generator-" + Guid.NewGuid().ToString("N")));
            // Set before anything is generated, so every file written below goes into Ide; Dispose
            // sets it back to null.
            ExecutionContext.DevelopmentEnvironment = Ide;
            // Shop reuses the target language and default layout style of the Ixdevex package,
            // read after StarterData.Build has run.
            Shop = new Package { Name = "Shop", FriendlyName = "Shop", TargetLanguage = ixdevex.TargetLanguage,
                DefaultLayoutStyle = ixdevex.DefaultLayoutStyle };
            // Each module gets its full name, which FolderIde uses as the folder name, for example
            // Shop.Model.
            Shop.StartUp.Initialise("Shop.StartUp", ModuleType.StartUp);
            Shop.Model.Initialise("Shop.Model", ModuleType.Model);
            Shop.Controller.Initialise("Shop.Controller", ModuleType.Controller);
            Shop.UserInterfaces.Add(new Module("Shop.Desktop", ModuleType.DesktopUi));
            // Shop joins the system environment's products before its definitions are processed.
            system.ProductPackages.Add(Shop);
            ErrorToken errors = new DefinitionProcessor(Shop, null).ProcessDefinitions(Definitions);
            // The failure message lists every error value, one per line.
            Assert.True(errors == null, errors == null ? null : string.Join("\n", errors.Select(e => e.Value)));
            foreach (ObjectClass oc in Shop.PersistentClasses.OfType<ObjectClass>())
                domain.AddObjectClass(oc);
            // Before its first build a module has no code, so no operation methods: Module.FindType
            // should then answer null, but Module.Load throws; an assembly without them stands in.
            Shop.Controller.LoadedAssembly = Shop.DesktopUiModule.LoadedAssembly = typeof(FolderIde).Assembly;

            UserInterface ui = Session.ActiveSession.UI;
            InitialiseController.InitController(Session.ActiveSession);
            // Layouts are made before any source is generated; a null result means no error.
            Assert.Null(GenerateDefaultLayouts.ExecuteCore(ui, Shop));
            SourceFileGenerator generator = new SourceFileGenerator(Shop, ui);
            // Each persistent class gets its own source file; a class that is neither an
            // ObjectClass nor a DataClass gets none.
            foreach (PersistentClass persistentClass in Shop.PersistentClasses)
                if (persistentClass is ObjectClass) generator.UpdateSourceFile((ObjectClass)persistentClass);
                else if (persistentClass is DataClass) generator.UpdateSourceFile((DataClass)persistentClass);
            // The package-wide classes follow the per-class files; StartUp is later compiled
            // against the Controller and desktop UI assemblies, so all of them must be written
            // here.
            generator.GenerateTheTheClass();
            generator.GenerateStartUpClass();
            generator.GenerateInitialiseControllerClass();
            generator.GenerateControllerClasses(0f, 95f);
            generator.GenerateDesktopUiClasses();
        }

        /// <summary>
        /// Compiles the sources of a module into its assembly in the module's folder, with the
        /// references that creating a package gives its project; returns the errors.
        /// </summary>
        internal string Compile(Module module, bool executable, params string[] references)
        {
            // References are the five framework assemblies plus the given paths. The output goes
            // into the module's folder, so Shop.Model compiles to Shop.Model/Shop.Model.dll, or to
            // .exe when executable is true.
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Data.dll", "System.Drawing.dll",
                "System.Windows.Forms.dll", "System.Xml.dll" }.Concat(references).ToArray(),
                Path.Combine(Ide.Folder(module.Name), module.Name + (executable ? ".exe" : ".dll")));
            parameters.GenerateExecutable = executable;
            // Only the top level of the folder is searched, and every .cs file in it is compiled
            // together.
            string[] sources = Directory.GetFiles(Ide.Folder(module.Name), "*.cs");
            CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromFile(parameters, sources);
            // Warnings are dropped and each error becomes "File.cs(line): text"; an empty string
            // means the module compiled.
            return string.Join("\n", results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning)
                .Select(e => Path.GetFileName(e.FileName) + "(" + e.Line + "): " + e.ErrorText));
        }

        /// <summary>
        /// The path of the file holding the type's assembly, passed to Compile as a reference.
        /// </summary>
        internal static string Location(Type type)
        {
            return type.Assembly.Location;
        }

        public void Dispose()
        {
            // The environment is cleared before the folder tree is removed.
            ExecutionContext.DevelopmentEnvironment = null;
            Ide.Delete();
        }
    }

    /// <summary>
    /// A development environment whose projects are folders: a module's items are files in the
    /// folder named after it, written if absent or when overwriting.
    /// </summary>
    internal class FolderIde : IDevelopmentEnvironment
    {
        private readonly string root;

        internal FolderIde(string root)
        {
            this.root = root;
        }

        internal void Delete()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        /// <summary>
        /// CreateDirectory returns the existing directory or makes it, so every read or write
        /// through FolderIde also creates the module folder as a side effect.
        /// </summary>
        internal string Folder(string project)
        {
            return Directory.CreateDirectory(Path.Combine(root, project)).FullName;
        }

        /// <summary>
        /// A project handle is just the module name; every member taking a project casts it back to
        /// string.
        /// </summary>
        public object GetProject(string packageName, string moduleName) { return moduleName; }
        public string ProjectFolderPath(object project) { return Folder((string)project) + Path.DirectorySeparatorChar; }
        public bool IsSolutionLoaded(string packageName) { return true; }
        /// <summary>
        /// Returns the full path when the file exists, otherwise null.
        /// </summary>
        public object GetItem(object project, string itemName)
        {
            string path = Path.Combine(Folder((string)project), itemName);
            return File.Exists(path) ? path : null;
        }
        public string GetItemFileName(object item) { return (string)item; }
        /// <summary>
        /// parentItemName is not used; without overwrite an existing file is kept, and the path is
        /// returned either way.
        /// </summary>
        public object WriteItemFile(object project, string itemName, string parentItemName, string content, bool overwrite)
        {
            string path = Path.Combine(Folder((string)project), itemName);
            if (overwrite || !File.Exists(path))
                File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// The remaining members give fixed answers: always in design mode, framework V4.8, the
        /// solution always loaded, builds reporting false, and no-op references and events.
        /// </summary>
        public bool InDesignMode { get { return true; } }
        public string ProjectsLocation { get { return root; } }
        public string GetDefaultFramework() { return "V4.8"; }
        public string GetProjectFramework(object project) { return "V4.8"; }
        public void CreateSolution(string packageName, string folder) { }
        public string OpenSolutionName() { return null; }
        public string SolutionFolderPath(string packageName) { return root; }
        public string CreateProject(string packageName, string moduleName, string moduleType, string framework) { return Folder(moduleName); }
        public string GetOutputFilePath(object project) { return null; }
        public void InsertProjectReference(object from, object to) { }
        public void InsertProjectReference(object from, Type referredType) { }
        public void InsertProjectReference(object from, string assemblyFile) { }
        public object AddItemFile(object project, string filePath) { return filePath; }
        public void SetBuildAction(object item, BuildAction buildAction) { }
        public object FindItemInSolution(string itemName) { return null; }
        public bool BuildSolution() { return false; }
        public void SaveAllOpenFiles() { }
        public void OpenFile(string filePath) { }
        public event BuildEventHandler ProjectBuildDone { add { } remove { } }
        public event EventHandler SolutionBuildDone { add { } remove { } }
        public void Dispose() { }
    }

    /// <summary>
    /// The generators with the starter formats and snippets: the sources they write for a package
    /// compile, module by module, against the Ixdevex assemblies.
    /// </summary>
    public class GeneratorTests : IClassFixture<GeneratorFixture>
    {
        /// <summary>
        /// IClassFixture gives both tests this one instance, so they see the same generated files.
        /// </summary>
        private readonly GeneratorFixture fixture;

        public GeneratorTests(GeneratorFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void GeneratedPackageCompiles()
        {
            Package shop = fixture.Shop;
            // Each Ixdevex assembly is located through a type it contains.
            string ixdevex = GeneratorFixture.Location(typeof(Persistent));
            string util = GeneratorFixture.Location(typeof(Ixdevex.Util.Sync));
            string ui = GeneratorFixture.Location(typeof(Ixdevex.UI.PColor));
            string desktop = GeneratorFixture.Location(typeof(Ixdevex.UI.Desktop.PContainer));
            // Paths where Compile writes the Shop assemblies. Later compilations reference them,
            // so Model must compile first, then Controller and the desktop UI, and StartUp last.
            string model = Path.Combine(fixture.Ide.Folder(shop.Model.Name), shop.Model.Name + ".dll");
            string controller = Path.Combine(fixture.Ide.Folder(shop.Controller.Name), shop.Controller.Name + ".dll");
            string desktopUi = Path.Combine(fixture.Ide.Folder(shop.DesktopUiModule.Name), shop.DesktopUiModule.Name + ".dll");

            // the default formats placed the members, groups and operations
            Module desktopModule = shop.DesktopUiModule;
            // The referrer member is declared on customer, yet it also appears in the premium
            // customer's form; the customers collection becomes a grid of the generated
            // CustomerGrid type.
            Assert.Contains("private Ixdevex.UI.Desktop.PNominativeAndLookupTextBox nlkReferrer;", desktopModule.ReadItemFile("PremiumCustomerForm.Designer.cs"));
            Assert.Contains("private Shop.Desktop.CustomerGrid grdCustomers;", desktopModule.ReadItemFile("StoreForm.Designer.cs"));
            Assert.Contains("this.opColGreet.OperationName = \"Shop.Customer.Customer.Greet\";", desktopModule.ReadItemFile("CustomerGrid.Designer.cs"));
            Assert.Contains("this.itmSave.Tag = \"Ixdevex.Persistent.File.Save\";", desktopModule.ReadItemFile("StoreControls.Designer.cs"));

            // The model needs only Ixdevex assemblies; StartUp is the only executable, and it
            // references every other module.
            Assert.Equal("", fixture.Compile(shop.Model, false, ixdevex, util, ui));
            Assert.Equal("", fixture.Compile(shop.Controller, false, model, ixdevex, util));
            Assert.Equal("", fixture.Compile(shop.DesktopUiModule, false, model, ixdevex, ui, desktop));
            Assert.Equal("", fixture.Compile(shop.StartUp, true, model, controller, desktopUi, ixdevex, util, desktop));
        }

        [Fact]
        public void RegeneratedFormKeepsWhatWasChangedByHand()
        {
            Package shop = fixture.Shop;
            Module desktop = shop.DesktopUiModule;
            // The layout that FormBuilder regenerates below.
            Layout form = ((ObjectClass)shop.PersistentClasses["Customer"]).Layouts[1, "CustomerForm"];
            // Simulates hand edits: it declares and creates a Button, raises MaxLength from 0 to
            // 40, and inserts a btnGreet section before the CustomerForm section. Each Replace
            // must match the generated text exactly, indentation included; if nothing matches, the
            // text stays unchanged and the assertions fail.
            string designer = desktop.ReadItemFile("CustomerForm.Designer.cs")
                .Replace("        private Ixdevex.UI.Desktop.PTextBox txtName;",
                    "        private System.Windows.Forms.Button btnGreet;\n\n        private Ixdevex.UI.Desktop.PTextBox txtName;")
                .Replace("            this.txtName = new", "            this.btnGreet = new System.Windows.Forms.Button();\n            this.txtName = new")
                .Replace("this.txtName.MaxLength = 0;", "this.txtName.MaxLength = 40;")
                .Replace("            // \n            // CustomerForm\n", "            // \n            // btnGreet\n            // \n" +
                    "            this.btnGreet.Location = new System.Drawing.Point(8, 400);\n" +
                    "            this.btnGreet.Text = \"Greet\";\n            // \n            // CustomerForm\n");
            desktop.WriteItemFile("CustomerForm.Designer.cs", "CustomerForm.cs", designer, true);

            // Rewrites the designer file of this one form from its layout.
            FormBuilder.GenerateCode(shop.TargetLanguage, form, ModuleType.DesktopUi);

            string regenerated = desktop.ReadItemFile("CustomerForm.Designer.cs");
            // The hand-made button must survive regeneration, and regeneration must also add it to
            // contentPanel, which the edit never did. The hand value of 40 must be kept, and the
            // generated caption must still be present.
            Assert.Contains("        private System.Windows.Forms.Button btnGreet;", regenerated);
            Assert.Contains("            this.btnGreet = new System.Windows.Forms.Button();", regenerated);
            Assert.Contains("            this.contentPanel.Controls.Add(this.btnGreet);", regenerated);
            Assert.Contains("            this.btnGreet.Text = \"Greet\";", regenerated);
            Assert.Contains("            this.txtName.MaxLength = 40;", regenerated);
            Assert.Contains("            this.txtName.CaptionText = \"Name\";", regenerated);
        }
    }
}
