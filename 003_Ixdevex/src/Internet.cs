using System;
using System.Collections.Generic;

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
        /// object and its local domain.  Cancelling throws OperationCanceledException.
        /// </summary>
        public static void Initialise(Execution execution, string settingsName)
        {
            // TEMPORARY: the start-up and the starter domain are written by the lead (issues 5 and 9).
            throw new NotImplementedException();
        }

        #endregion
    }
}
