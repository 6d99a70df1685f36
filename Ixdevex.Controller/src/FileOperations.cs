using System.IO;

namespace Ixdevex.Controller
{
    /// <summary>
    /// Defines external functions relevant to environments.
    /// </summary>
    public static class FileOperations
    {
        #region Save

        /// <summary>
        /// This function is allocated to the Save toolbar key and to File->Save.
        /// </summary>
        /// <param name="execution">The execution affected</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteSave(Execution execution)
        {
            return StandardOperations.ExecuteSave(execution);
        }

        /// <summary>
        /// This function is allocated to the Revert toolbar key and to File->Revert.
        /// </summary>
        /// <param name="execution">The execution object</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteRevert(Execution execution)
        {
            return StandardOperations.ExecuteRevert(execution);
        }

        #endregion // Save

        #region Exit

        /// <summary>
        /// This function is allocated to the Exit key.
        /// </summary>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteExit(Execution execution)
        {
            return StandardOperations.ExecuteExit(execution);
        }

        #endregion // Exit

        #region Login

        /// <summary>
        /// This function is allocated to the Login key.
        /// </summary>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteLogin(Execution execution, Credentials credentials)
        {
            return StandardOperations.ExecuteLogin(execution, credentials);
        }

        #endregion // Login
    }
}
