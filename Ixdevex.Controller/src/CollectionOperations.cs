namespace Ixdevex.Controller
{
    /// <summary>
    /// Defines external functions relevant to collections.
    /// </summary>
    public static class CollectionOperations
    {
        #region Delete

        /// <summary>
        /// This function is allocated to the Delete toolbar key and to Edit->Delete.
        /// </summary>
        /// <param name="execution">The execution affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteDelete(Execution execution)
        {
            Persistent p = execution.Target;
            UserInterface ui = execution.UI;
            if (p is Package) return ((Package)p).DeletePackage(ui);
            if (p is Database) return new ExecutionResult(ResultAction.Warning, "This function has not yet been implemented.");
            if (p is ServicedPackage)
            {
                Server s = ((ServicedPackage)p).ParentServer;
                s.UpdateStatus();
                if (s.ServiceStateName == "Running")
                    return new ExecutionResult(ResultAction.Warning, "You cannot delete a serviced package while the server is running");
            }
            return StandardOperations.ExecuteDelete(execution);
        }

        #endregion // Delete

        #region Remove

        /// <summary>
        /// This function is allocated to the Remove toolbar key and to Edit->Remove.
        /// </summary>
        /// <param name="execution">The execution affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteRemove(Execution execution)
        {
            Persistent collectionContext = execution.CollectionParent;
            Persistent removed = execution.Target;
            if (collectionContext is Package && removed is Database)
            {
                return new ExecutionResult(ResultAction.Warning, "The functionality to remove a target database from a package has not yet been implemented.");
            }
            if (collectionContext is Environment && removed is Package)
            {
                int n = 0;
                foreach (ServicedPackage sp in removed.GetAssociators<ServicedPackage>())
                    if (object.ReferenceEquals(sp.Environment, collectionContext)) ++n;
                if (n > 0)
                    return new ExecutionResult(ResultAction.Warning,string.Format("You cannot remove the '{0}' package as {1} server(s) are servicing it in this environment", ((Package)removed).Name, n));
            }
            return StandardOperations.ExecuteRemove(execution);
        }
        #endregion // Remove

        #region RefreshAll

        /// <summary>
        /// This function is allocated to the RefreshAll toolbar key and to Collection->Refresh All.
        /// </summary>
        /// <param name="execution">The collection affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteRefreshAll(Execution execution)
        {
            Persistent container = execution.CollectionParent;
            IIxdevexList collection = execution.TargetCollection;
            Member member = container.Class.FindMember(collection.Slot);
            
            // (Domain, "Databases") needs updating to check for changes in other sessions
            if (container is Domain && member.Name == "Databases")
            {
                IndexedList<Database> il = Database.Collection(container, collection.Flags, collection.Slot, true);
                ((System.Collections.IList)collection).Clear();
                foreach (Database d in il)
                    collection.Include(d, false);
                ((IndexedList<Database>)collection).OnChanged();
                return ExecutionResult.NoActionResult;
            }
            
            return StandardOperations.ExecuteRefreshAll(execution);
        }
        #endregion // RefreshAll

        #region New

        /// <summary>
        /// This function is allocated to the New toolbar key and to Collection->New.
        /// </summary>
        /// <param name="execution">The collection affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteNew(Execution execution)
        {
            Persistent container = execution.CollectionParent;
            IIxdevexList collection = execution.TargetCollection;
            Member member = container.Class.FindMember(collection.Slot);
            
            if (container is Environment)
            {
                if (member.Name == "ProductPackages")
                {
                    if (object.ReferenceEquals(container, The.Domain.SystemEnvironment) && !The.Domain.IxdevexPackage.Model.IsIxdevexModelInDevelopment)
                        return new ExecutionResult(ResultAction.Warning, "You cannot add new packages to the System environment");
                    execution.Target = container;
                    return EnvironmentOperations.ExecuteCreatePackage(execution);
                }
            }
            else if (container is Domain)
            {
                if (member.Name == "Databases")
                {
                    execution.Target = container;
                    return DomainOperations.ExecuteCreateDatabase(execution);
                }
                if (member.Name == "Servers")
                {
                    execution.Target = container;
                    return DomainOperations.ExecuteCreateServer(execution);
                }
                if (member.Name == "Environments")
                {
                    execution.Target = container;
                    return DomainOperations.ExecuteCreateEnvironment(execution);
                }
            }
            return StandardOperations.ExecuteNew(execution);
        }
        #endregion // New

        #region Add

        /// <summary>
        /// This function is allocated to the Add toolbar key and to Collection->Add.
        /// </summary>
        /// <param name="execution">The collection affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteAdd(Execution execution)
        {
            Persistent container = execution.CollectionParent;
            IIxdevexList collection = execution.TargetCollection;
            Member member = container.Class.FindMember(collection.Slot);
            System.Collections.Generic.List<Persistent> fetched = null;
            

            if (container is Package && member.Name == "TargetDatabases")
            {
                Package package = container as Package;
                StandardOperations.SelectToAdd(execution, out fetched);
                
                // now the function continues to operate on the fetched object instead of the original
                if (fetched == null) return ExecutionResult.NoActionResult;
                System.Collections.Generic.List<Database> dbs = new System.Collections.Generic.List<Database>(fetched.Count);
                foreach (Database fp in fetched)
                    dbs.Add(fp);
                package.AddTargetDatabases(dbs, execution.UI);
                
                string msg = string.Format("The {0} package can now be used with the selected databases.", package.FriendlyName);
                return new ExecutionResult(ResultAction.Commit, msg);
            }

            if (container is Environment && member.Name == "AvailablePackages")
            {
                Environment e = container as Environment;

                StandardOperations.SelectToAdd(execution, out fetched);

                // now the function continues to operate on the fetched object instead of the original
                if (fetched == null) return ExecutionResult.NoActionResult;
                IndexedList<Package> serviced = e.AvailablePackages;
                foreach (Persistent p in fetched)
                {
                    Package toAdd = (Package)p;
                    if (serviced.Contains(toAdd)) continue;
                    
                    serviced.Add(toAdd);
                    foreach (ObjectClass oc in toAdd.FindConfigurativeSingletons())
                    {
                        EntryPoint ep = toAdd.ParentEnvironment.GetEntryPoint(oc, false);
                        if (ep != null && ep.EntryObject != null)
                        {
                            Message tm = TreeSerialiser.Serialise(ep.EntryObject, new SerialiserFilter(Package.PackageSerialiserFilter));
                            tm.Readable = true;
                            toAdd.DeserialiseConfigurativeTree(tm, e, false);
                        }
                    }
                }
                return ExecutionResult.CommitResult;
                
            }
            return StandardOperations.ExecuteAdd(execution);
        }
        #endregion // Add

        #region MoveUp
        /// <summary>
        /// This function is allocated to the MoveUp toolbar key and to Collection->MoveUp.
        /// </summary>
        /// <param name="execution">The collection affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteMoveUp(Execution execution)
        {
            return StandardOperations.ExecuteMoveUp(execution);
        }
        #endregion // MoveUp
        
        #region MoveDown
        /// <summary>
        /// This function is allocated to the MoveDown toolbar key and to Collection->MoveDown.
        /// </summary>
        /// <param name="execution">The collection affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteMoveDown(Execution execution)
        {
            return StandardOperations.ExecuteMoveDown(execution);
        }
        #endregion // MoveDown

        #region Insert
        /// <summary>
        /// This function is allocated to the  Insert toolbar key and to Collection->Insert.
        /// </summary>
        /// <param name="execution">The collection affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteInsert(Execution execution)
        {
            return StandardOperations.ExecuteInsert(execution);
        }
        #endregion // Insert

    }
}
