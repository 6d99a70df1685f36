using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ixdevex
{
    public partial class Environment
    {
        #region Internal

        /// <summary>
        /// The package available in this environment whose model module is the given assembly, or
        /// null.
        /// </summary>
        internal Package FindPackageFor(Assembly modelAssembly)
        {
            string assemblyName = modelAssembly.GetName().Name;
            foreach (Package p in AvailablePackages)
                if (p.Model != null && p.Model.Name == assemblyName)
                    return p;

            return null;
        }

        #endregion

        #region Public

        /// <summary>
        /// The entry point of this environment for a singleton class; when there is none and create
        /// is set, a new one is added, otherwise the result is null.
        /// </summary>
        public EntryPoint GetEntryPoint(ObjectClass oc, bool create)
        {
            EntryPoint entryPoint = RootEntryPoints[EntryPoint.NameKey, oc.FullyQualifiedName];
            if (entryPoint == null && create)
            {
                entryPoint = new EntryPoint(oc);
                RootEntryPoints.Add(entryPoint);
            }
            return entryPoint;
        }

        /// <summary>
        /// The class of the given fully qualified name ("Package.Class") among the packages
        /// available in this environment, or null.
        /// </summary>
        public PersistentClass FindClass(string fullyQualifiedName)
        {
            int dot = fullyQualifiedName.IndexOf('.');
            if (dot < 0) return null;
            Package package = AvailablePackages[fullyQualifiedName.Substring(0, dot)];
            return package == null ? null : package.PersistentClasses[fullyQualifiedName.Substring(dot + 1)];
        }

        #endregion

        #region IMetaReferable Implementation

        public void BuildNames(List<string> names)
        {
            ((IMetaReferable)Parent).BuildNames(names);
            names.Add("E" + name);
        }

        public IMetaReferable DeReferenceSection(string nameSection)
        {
            IMetaReferable reference = null;
            char prefix = nameSection[0];
            string name = nameSection.Substring(1);

            switch (prefix)
            {
                case 'P': reference = AvailablePackages[name] ?? ProductPackages[name]; break;
                case 'R': reference = RootEntryPoints[name]; break;
            }
            if (reference == null)
                throw new IxdevexDeReferenceException(null, "index from Environment", nameSection);

            return reference;
        }

        #endregion
    }
}
