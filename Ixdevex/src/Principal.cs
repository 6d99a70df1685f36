using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Principal
    {
        #region Internal

        // The identification of the principal that holds sessions until their user logs in.
        private const string UnauthenticatedIdentification = "(unauthenticated)";

        #endregion

        #region Public

        /// <summary>
        /// The principal of the domain that holds the sessions whose user has not logged in yet;
        /// it is added to the domain the first time it is needed.
        /// </summary>
        public static Principal UnauthenticatedPrincipal
        {
            get
            {
                IndexedList<Principal> principals = The.Domain.Principals;
                Principal unauthenticated = principals[UnauthenticatedIdentification];
                if (unauthenticated == null)
                {
                    unauthenticated = new Principal();
                    unauthenticated.Identification = UnauthenticatedIdentification;
                    principals.Add(unauthenticated);
                }
                return unauthenticated;
            }
        }

        /// <summary>
        /// The principal of the domain that the credentials identify, or null.  Only credentials
        /// authenticated by the operating system are accepted (principals keep no passwords); the
        /// principal is identified as "domain\user" or just "user".
        /// </summary>
        public static Principal Authenticate(Credentials credentials)
        {
            if (credentials == null || !credentials.PreAuthenticated)
                return null;

            string qualifiedName = credentials.DomainName + "\\" + credentials.UserName;
            foreach (Principal p in The.Domain.Principals)
                if (string.Equals(p.Identification, qualifiedName, StringComparison.OrdinalIgnoreCase)
                 || string.Equals(p.Identification, credentials.UserName, StringComparison.OrdinalIgnoreCase))
                    return p;

            return null;
        }

        /// <summary>
        /// The workspace of the given name for a package: this principal's own first, otherwise
        /// the package's; null when neither has one.
        /// </summary>
        public Workspace FindNamedWorkspace(Package package, string name)
        {
            foreach (Workspace w in Workspaces)
                if (w.Package == package && w.Name == name)
                    return w;

            return package == null ? null : package.FindWorkspace(name);
        }

        /// <summary>
        /// The startup workspace for a package: this principal's own first, otherwise the
        /// package's; null when neither has one.
        /// </summary>
        public Workspace FindStartupWorkspace(Package package)
        {
            foreach (Workspace w in Workspaces)
                if (w.Package == package && w.StartupWorkspace)
                    return w;

            if (package != null)
                foreach (Workspace w in package.Workspaces)
                    if (w.StartupWorkspace)
                        return w;

            return null;
        }

        #endregion
    }
}
