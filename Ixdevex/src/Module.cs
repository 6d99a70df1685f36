using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Module
    {
        #region Internal

        // Run-time only, not persisted: the assembly of this module loaded in this process, and the
        // full name of the stored code, read without loading it (kept for the same code).
        private Assembly loadedAssembly = null;
        private string codeAssemblyName = null;
        private byte[] namedCode = null;

        private string CodeAssemblyName
        {
            get
            {
                byte[] code = AssemblyCode;
                if (code == null || code.Length == 0) return null;
                if (namedCode != code)
                {
                    string path = Path.GetTempFileName();
                    try
                    {
                        File.WriteAllBytes(path, code);
                        codeAssemblyName = System.Reflection.AssemblyName.GetAssemblyName(path).FullName;
                    }
                    finally
                    {
                        File.Delete(path);
                    }
                    namedCode = code;
                }
                return codeAssemblyName;
            }
        }

        // True when the code is a library: its file header has the DLL flag.
        private static bool IsLibrary(byte[] code)
        {
            int fileHeader = BitConverter.ToInt32(code, 0x3C) + 4;
            return (BitConverter.ToUInt16(code, fileHeader + 18) & 0x2000) != 0;
        }

        internal Module(string name, ModuleType moduleType) : this()
        {
            Initialise(name, moduleType);
        }

        internal void Initialise(string name, ModuleType moduleType)
        {
            Name = name;
            ModuleType = moduleType;
        }

        /// <summary>
        /// The full name of the module's assembly: of the loaded one, otherwise of the stored code,
        /// otherwise just the module name.
        /// </summary>
        internal string AssemblyName
        {
            get
            {
                if (loadedAssembly != null) return loadedAssembly.FullName;
                return CodeAssemblyName ?? name;
            }
        }

        /// <summary>
        /// Stores the assembly built from the module's project in the development environment as
        /// the module's code.  Returns null, or the reason why it could not.
        /// </summary>
        internal string Deploy()
        {
            IDevelopmentEnvironment ide = ExecutionContext.DevelopmentEnvironment;
            if (ide == null)
                return "Modules can be deployed only from a development environment";
            object project = GetProject();
            if (project == null)
                return "The project " + name + " was not found in the open solution";
            string outputPath = ide.GetOutputFilePath(project);
            if (!File.Exists(outputPath))
                return "The built assembly " + outputPath + " does not exist";

            AssemblyCode = File.ReadAllBytes(outputPath);
            return null;
        }

        /// <summary>
        /// Writes the module's stored code as an assembly file into the folder, unless the folder
        /// has that file already.
        /// </summary>
        internal void Deploy(string folder)
        {
            byte[] code = AssemblyCode;
            if (code == null || code.Length == 0) return;
            string path = Path.Combine(folder, name + (IsLibrary(code) ? ".dll" : ".exe"));
            if (!File.Exists(path))
                File.WriteAllBytes(path, code);
        }

        internal string FrameworkVersion
        {
            get { return ParentPackage.FrameworkVersion; }
        }

        /// <summary>
        /// True for the model of the Ixdevex package itself while its solution is open in the
        /// development environment.
        /// </summary>
        internal bool IsIxdevexModelInDevelopment
        {
            get
            {
                Package package = ParentPackage;
                return package != null && package == The.Domain.IxdevexPackage
                    && package.Model == this && package.SolutionIsLoaded;
            }
        }

        #endregion

        #region Public

        public Assembly LoadedAssembly
        {
            get { return loadedAssembly; }
            set { loadedAssembly = value; }
        }

        /// <summary>
        /// The module's assembly: the one already running in this process if there is one,
        /// otherwise loaded from the stored code.  Throws InvalidOperationException when the
        /// module has no code.
        /// </summary>
        public Assembly Load()
        {
            Assembly assembly = LoadIfCoded();
            if (assembly == null)
                throw new InvalidOperationException("The module " + name + " has no deployed code");
            return assembly;
        }

        // As Load, but null when the module has no code yet (before its first build).
        private Assembly LoadIfCoded()
        {
            if (loadedAssembly != null) return loadedAssembly;

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GetName().Name == name)
                    return loadedAssembly = assembly;

            byte[] code = AssemblyCode;
            if (code == null || code.Length == 0)
                return null;
            return loadedAssembly = Assembly.Load(code);
        }

        /// <summary>
        /// The type of the given name in the module's namespace (the module name), or null (also
        /// when the module has no code yet).
        /// </summary>
        public Type FindType(string typeName)
        {
            Assembly assembly = LoadIfCoded();
            return assembly == null ? null : assembly.GetType(name + "." + typeName);
        }

        /// <summary>
        /// The folder of the module's project in the development environment, or null when the
        /// package's solution is not open there.
        /// </summary>
        public string ProjectFolderPath
        {
            get
            {
                if (ParentPackage == null || !ParentPackage.SolutionIsLoaded) return null;
                object project = GetProject();
                return project == null ? null : ExecutionContext.DevelopmentEnvironment.ProjectFolderPath(project);
            }
        }

        #endregion

        #region Development Time Support

        // The folder in which the development environment writes the project's items: the Ixdevex
        // projects of every framework version share the sources of the V2.0 ones.
        internal string ProjectSourceFolderPath
        {
            get
            {
                string path = ProjectFolderPath;
                if (path != null && name.StartsWith("Ixdevex"))
                    path = path.Replace("V4.0", "V2.0").Replace("V3.5", "V2.0");
                return path;
            }
        }

        internal void CreateProject(string framework)
        {
            ExecutionContext.DevelopmentEnvironment.CreateProject(ParentPackage.Name, name, ModuleType.ToString(), framework);
        }

        internal object GetProject()
        {
            return ExecutionContext.DevelopmentEnvironment.GetProject(ParentPackage.Name, name);
        }

        internal void InsertProjectReferenceTo(Module referred)
        {
            ExecutionContext.DevelopmentEnvironment.InsertProjectReference(GetProject(), referred.GetProject());
        }

        internal void InsertProjectReferenceTo(string assemblyFile)
        {
            ExecutionContext.DevelopmentEnvironment.InsertProjectReference(GetProject(), assemblyFile);
        }

        /// <summary>
        /// Writes an item file of the project, created if it does not exist yet.
        /// </summary>
        internal void WriteItemFile(string itemName, string parentItemName, string content)
        {
            WriteItemFile(itemName, parentItemName, content, false);
        }

        /// <summary>
        /// Writes an item file of the project, nested under the parent item if one is named; an
        /// existing file is replaced only when overwrite is set.
        /// </summary>
        internal void WriteItemFile(string itemName, string parentItemName, string content, bool overwrite)
        {
            ExecutionContext.DevelopmentEnvironment.WriteItemFile(GetProject(), itemName, parentItemName, content, overwrite);
        }

        /// <summary>
        /// The text of an item file of the project, or null when the project has no such item.
        /// </summary>
        internal string ReadItemFile(string itemName)
        {
            IDevelopmentEnvironment ide = ExecutionContext.DevelopmentEnvironment;
            object item = ide.GetItem(GetProject(), itemName);
            return item == null ? null : File.ReadAllText(ide.GetItemFileName(item));
        }

        internal bool ContainsItem(string itemName)
        {
            return ExecutionContext.DevelopmentEnvironment.GetItem(GetProject(), itemName) != null;
        }

        /// <summary>
        /// Adds an existing file to the project with the given build action.
        /// </summary>
        internal void AddItemFile(string filePath, BuildAction buildAction)
        {
            IDevelopmentEnvironment ide = ExecutionContext.DevelopmentEnvironment;
            object item = ide.AddItemFile(GetProject(), filePath);
            ide.SetBuildAction(item, buildAction);
        }

        #endregion
    }
}
