namespace Ixdevex.Desktop
{
	/// <summary>
	/// Actions on layout styles
	/// </summary>
	public static class LayoutStyleOperations
	{

		/// <summary>
		/// Checks if there is something to make a copy of
		/// </summary>
		public static OperationPresence CopyStylePresence(Session session, Persistent target, IIxdevexList collection)
		{
			return target != null && target is LayoutStyle ? OperationPresence.Enabled("Make a copy of this layout style in this collection") : OperationPresence.Disabled("Disabled as no layout style is selected");
		}

		/// <summary>
		/// Checks if there is something to apply
		/// </summary>
		public static OperationPresence ApplyStylePresence(Session session, Persistent target, IIxdevexList collection)
		{
			return target != null && target is LayoutStyle ? OperationPresence.Enabled("Apply this layout style to this window") : OperationPresence.Disabled("Disabled as no layout style is selected");
		}

		/// <summary>
		/// Applies the selected style to the window
		/// </summary>
		public static ExecutionResult ExecuteApplyStyle(Execution execution)
		{
			LayoutStyle target = execution.Target as LayoutStyle;
			if (target != null)
			{
				Ixdevex.UI.Desktop.PWindow window = execution.UI.MainWindow as Ixdevex.UI.Desktop.PWindow;
				if (window != null) window.LayoutStyle = target;
			}
			return ExecutionResult.NoActionResult;
		}

	}
}
