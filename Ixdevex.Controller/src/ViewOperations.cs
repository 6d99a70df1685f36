namespace Ixdevex.Controller
{
    /// <summary>
    /// Defines external functions relevant to views on Personates.
    /// </summary>
    public static class ViewOperations
    {
        #region Parent

        /// <summary>
        /// This function is allocated to the Parent toolbar key and to View->Parent.
        /// </summary>
        /// <param name="execution">The object that has been clicked upon</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteParent(Execution execution)
        {
            return StandardOperations.ExecuteParent(execution);
        }

        #endregion // Parent

        #region SaveWorkspace

        /// <summary>
        /// This function is allocated to save the workspace nominated by the user.
        /// </summary>
        /// <param name="execution">The object to save as a workspace</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteSaveWorkspace(Execution execution)
        {
            return StandardOperations.ExecuteSaveWorkspace(execution);
        }

        #endregion // SaveWorkspace

        #region RestoreWorkspace

        /// <summary>
        /// This function is allocated to the View->"Restore Workspace" operation.
        /// </summary>
        /// <param name="execution">The object on which the operation was invoked</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteRestoreWorkspace(Execution execution)
        {
            return StandardOperations.ExecuteRestoreWorkspace(execution);
        }

        #endregion // RestoreWorkspace

        #region MaintainWorkspaces

        /// <summary>
        /// This function is allocated to maintain the user's workspaces.
        /// </summary>
        /// <param name="execution">The object on which the operation was invoked</param>
        public static ExecutionResult ExecuteMaintainWorkspaces(Execution execution)
        {
            return StandardOperations.ExecuteMaintainWorkspaces(execution);
        }

        #endregion // MaintainWorkspaces
    }
}
