using Ixdevex;
using Ixdevex.UI;

namespace Ixdevex.Controller
{
/// <summary>
/// File <b>AddPaneOperations.cs</b> defines the operations that may be carried out on left hand
/// pane layouts. See class <see cref="Ixdevex.AddPanePlacement"/> for a definition of this layout style.
/// </summary>

public static class AddPaneOperations
{
	/// <summary>
	/// Inserts the specified member to the left of the existing container,
	/// i.e. as the first item. The existing container's format will be changed to suit the new placement,
	/// unless there is no difference between the existing and provisional formats.
	/// </summary>
	public static ExecutionResult ExecuteToLeft (Execution execution)
	{
		return StandardOperations.ExecuteToLeft(execution);
	}

	/// <summary>
	/// Inserts the specified member to the right of the existing container,
	/// i.e. as the second item. The existing container's format will be changed to suit the new placement,
	/// unless there is no difference between the existing and provisional formats.
	/// </summary>
	public static ExecutionResult ExecuteToRight (Execution execution)
	{
		return StandardOperations.ExecuteToRight(execution);
	}

	/// <summary>
	/// Inserts the specified member above the existing container,
	/// i.e. as the first item.
	/// </summary>
	public static ExecutionResult ExecuteAbove (Execution execution)
	{
		return StandardOperations.ExecuteAbove(execution);
	}

	/// <summary>
	/// Inserts the specified member below the existing container,
	/// i.e. as the second item.
	/// </summary>
	public static ExecutionResult ExecuteBelow (Execution execution)
	{
		return StandardOperations.ExecuteBelow(execution);
	}
}
}
