namespace Ixdevex.Desktop
{
	/// <summary>
	/// Desktop-specific actions on deployment layouts
	/// </summary>
	public static class LayoutOperations
	{

		/// <summary>
		/// Checks if there is something to generate code from
		/// </summary>
		public static OperationPresence GenerateClassPresence(Session session, Persistent target, IIxdevexList collection)
		{
			if (!ExecutionContext.IsAddIn) return OperationPresence.Invisible;
			return target != null ? OperationPresence.Enabled("Generate a .Net class to implement this layout") : OperationPresence.Disabled("Disabled as no layout is selected");
		}

		/// <summary>
		/// Checks if update is a sensible op to do
		/// </summary>
		public static OperationPresence UpdatePlacementsPresence(Session session, Persistent target, IIxdevexList collection)
		{
			if (!ExecutionContext.IsAddIn) return OperationPresence.Invisible;
			return target != null ? OperationPresence.Enabled("Update the placement collection for this layout") : OperationPresence.Disabled("Disabled as no layout is selected");
		}

	}
}
