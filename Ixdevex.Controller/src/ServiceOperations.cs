/*
 * Starts or stops the service of a Server target by handing the call and the UI to
 * Session.CallConcurrent. Other targets are ignored, and both commands always return
 * NoActionResult.
 */
namespace Ixdevex.Controller
{
	public static class ServiceOperations
	{
		public static ExecutionResult ExecuteStartService(Execution execution)
		{
			if (execution.Target is Server server)
				execution.Session.CallConcurrent(server.StartService, execution.UI);

			return ExecutionResult.NoActionResult;
		}

		public static ExecutionResult ExecuteStopService(Execution execution)
		{
			if (execution.Target is Server server)
				execution.Session.CallConcurrent(server.StopService, execution.UI);

			return ExecutionResult.NoActionResult;
		}
	}
}
