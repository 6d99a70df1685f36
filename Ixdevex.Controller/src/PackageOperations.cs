using System.Runtime.CompilerServices;
using Ixdevex;

namespace Ixdevex.Controller
{
/// <summary>
/// Class <b>PackageOperations</b> deals with package level Ixdevex actions.
/// </summary>
public static class PackageOperations
{
	/// <summary>
	/// Implements the <b>Generate default layouts</b> operation.
	/// </summary>
	public static ExecutionResult ExecuteGenerateDefaultLayouts (Execution execution)
	{
		if (!ExecutionContext.IsAddIn)
			return new ExecutionResult(ResultAction.NoAction, "Operation not allowed outside Ixdevex Add-In");
		return GenerateDefaultLayouts.Execute (execution);
	}
	
	/// <summary>
	/// Implements the <b>Create test data</b> operation.
	/// </summary>
	public static ExecutionResult ExecuteCreateTestData (Execution execution)
	{
		if (!ExecutionContext.IsAddIn)
			return new ExecutionResult(ResultAction.NoAction, "Operation not allowed outside Ixdevex Add-In");
		return CreateTestData.Execute (execution);
	}
	
	/// <summary>
	/// Implements the <b>Process definitions</b> operation.
	/// </summary>
	public static ExecutionResult ExecuteProcessDefinitions (Execution execution)
	{
		if (!ExecutionContext.IsAddIn)
			return new ExecutionResult(ResultAction.NoAction, "Operation not allowed outside Ixdevex Add-In");
		return ProcessDefinitions.Execute (execution);
	}

	/// <summary>
	/// Implements the <b>Deploy</b> operation.
	/// </summary>
	public static ExecutionResult ExecuteDeploy (Execution execution)
	{
		if (!ExecutionContext.IsAddIn)
			return new ExecutionResult(ResultAction.NoAction, "Operation not allowed outside Ixdevex Add-In");
		return Deploy.Execute (execution);
	}
}
}
