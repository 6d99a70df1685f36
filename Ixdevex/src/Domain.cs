using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Domain
    {
        #region Internal

        /// <summary>
        /// Registers a class with the domain.  A class without a number, or with a number another
        /// class of the domain has already, gets the next free one: the class number goes into
        /// every reference to its objects, so it must be unique in the domain.
        /// </summary>
        internal void AddObjectClass(ObjectClass oc)
        {
            int highest = 0;
            bool taken = false;
            foreach (ObjectClass x in ObjectClasses)
            {
                if (x == oc) continue;
                if (x.Order > highest) highest = x.Order;
                if (x.Order == oc.Order) taken = true;
            }
            if (oc.Order <= 0 || taken)
                oc.Order = highest + 1;

            if (!ObjectClasses.Contains(oc))
                ObjectClasses.Add(oc);
        }

        /// <summary>
        /// Removes a class from the domain; its number becomes free.
        /// </summary>
        internal void RemoveObjectClass(ObjectClass oc)
        {
            ObjectClasses.Remove(oc);
        }

        #endregion

        #region Public

        /// <summary>
        /// The environment the desktop shows first: in a development environment the environment
        /// of the package whose solution is open, otherwise the running session's environment,
        /// and the system environment when neither is known.
        /// </summary>
        public Environment FindStartupEnvironment()
        {
            Package inDevelopment = Package.FindPackageInDevelopment(ExecutionContext.DevelopmentEnvironment);
            if (inDevelopment != null && inDevelopment.ParentEnvironment != null)
                return inDevelopment.ParentEnvironment;

            Session session = Session.ActiveSession;
            if (session != null && session.CurrentEnvironment != null)
                return session.CurrentEnvironment;

            return SystemEnvironment;
        }

        /// <summary>
        /// The choices among the principals that match the pairs of members and values (PrincipalLookup's search).
        /// </summary>
        public IndexedList<Choice> PrincipalsLike(params object[] keys)
        {
            return Principals.Discriminate(null, keys);
        }

        #endregion

        #region IMetaReferable Implementation

        public void BuildNames(List<string> names)
        {
            // the domain is the first name of every meta reference
            names.Add(name);
        }

        public IMetaReferable DeReferenceSection(string nameSection)
        {
            IMetaReferable reference = null;
            char prefix = nameSection[0];
            string name = nameSection.Substring(1);

            switch (prefix)
            {
                case 'E': reference = name == "*" ? The.Environment : Environments[name]; break;
                case 'D': reference = Databases[name] as IMetaReferable; break;
                case 'L': reference = LayoutStyles[name]; break;
            }
            if (reference == null)
                throw new IxdevexDeReferenceException(null, "index from Domain", nameSection);

            return reference;
        }

        #endregion
    }
}
