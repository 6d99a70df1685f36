/*
 * Gives the view's navigation, workspace, container, tab and style operations their entry points.
 * Every method passes its arguments unchanged to the StandardOperations method of the same name
 * and returns that result. Any change in behaviour therefore has to be made in StandardOperations.
 */
namespace Ixdevex.Desktop
{
	/// <summary>
	/// The class is static and keeps no state, so each method can be referenced without an
	/// instance.
	/// </summary>
	public static class ViewOperations
	{
        /// <summary>
        /// Presence methods take the session, the target object and the collection, and return
        /// whether the operation is offered.
        /// </summary>
        public static OperationPresence BackPresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.BackPresence(session, target, collection);
        }

        /// <summary>
        /// Execute methods take only the Execution and return its ExecutionResult.
        /// </summary>
        public static ExecutionResult ExecuteBack(Execution execution)
        {
            return StandardOperations.ExecuteBack(execution);
        }

        public static OperationPresence ForwardPresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.ForwardPresence(session, target, collection);
        }

        public static ExecutionResult ExecuteForward(Execution execution)
        {
            return StandardOperations.ExecuteForward(execution);
        }

        /// <summary>
        /// Parent and the three workspace operations have a presence method in this class but no
        /// Execute method.
        /// </summary>
        public static OperationPresence ParentPresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.ParentPresence(session, target, collection);
        }

        public static OperationPresence SaveWorkspacePresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.SaveWorkspacePresence(session, target, collection);
        }

        public static OperationPresence RestoreWorkspacePresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.RestoreWorkspacePresence(session, target, collection);
        }

        public static OperationPresence MaintainWorkspacesPresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.MaintainWorkspacesPresence(session, target, collection);
        }

        /// <summary>
        /// Presence and execution for selecting a container are forwarded as a pair, as are those
        /// for adding a tab and applying a style.
        /// </summary>
        public static OperationPresence SelectContainerPresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.SelectContainerPresence(session, target, collection);
        }

        public static ExecutionResult ExecuteSelectContainer(Execution execution)
        {
            return StandardOperations.ExecuteSelectContainer(execution);
        }

        public static OperationPresence AddTabPresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.AddTabPresence(session, target, collection);
        }

        public static ExecutionResult ExecuteAddTab(Execution execution)
        {
            return StandardOperations.ExecuteAddTab(execution);
        }

        public static OperationPresence ApplyStylePresence(Session session, Persistent target, IIxdevexList collection)
        {
            return StandardOperations.ApplyStylePresence(session, target, collection);
        }

        public static ExecutionResult ExecuteApplyStyle(Execution execution)
        {
            return StandardOperations.ExecuteApplyStyle(execution);
        }
	}
}
