/*
 * Implements three domain operations, each creating a new database, server or environment and
 * adding it to the target domain. The user fills in each new object through its class's layout for
 * new objects in a modal OK/Cancel dialog. A target that is not a domain gives no action, and
 * cancelling rolls back. Creating an environment can also make the Ixdevex system package target
 * the environment's holding database, once the user agrees.
 */
using System;
using Ixdevex;

namespace Ixdevex.Controller
{
/// <summary>
/// File <b>DomainOperations.cs</b> defines the operations for domains.
/// </summary>

public static class DomainOperations
{
	/// <summary>
	/// Actions the Ixdevex operation <b>Create database</b> for domains.
	/// </summary>
	public static ExecutionResult ExecuteCreateDatabase (Execution execution)
	{
		Domain domain = execution.Target as Domain;
		if (domain == null)
			return ExecutionResult.NoActionResult;
		Database db = new Database();
		Layout lay = db.Class.LayoutForNew();
		ContainerProperties props = new ContainerProperties("Enter details of new database");
		if (execution.UI.ShowModalOkCancel (db, lay, props).IsNotPositive)
			return ExecutionResult.RollbackResult;
		
		// The database is created before it joins the domain's collection, so an exception here
		// leaves the collection unchanged.
		db.CreateDatabase();
		domain.Databases.Add (db);
		execution.UI.Inform ("The database '{0}' has been created.  To use this database you must add it to the target database collection of one or more packages.", db);
		return ExecutionResult.CommitResult;
	}
	
	/// <summary>
	/// Actions the Ixdevex operation <b>Create server</b> for domains.
	/// </summary>
	public static ExecutionResult ExecuteCreateServer (Execution execution)
	{
		Domain domain = execution.Target as Domain;
		if (domain == null)
			return ExecutionResult.NoActionResult;
		Server server = new Server();
		Layout lay = server.Class.LayoutForNew();
		ContainerProperties props = new ContainerProperties("Enter details of new server");
		if (execution.UI.ShowModalOkCancel (server, lay, props).IsNotPositive)
			return ExecutionResult.RollbackResult;
		
		domain.Servers.Add (server);
		// Server status is inspected only after the new server has been added to the domain's
		// servers.
		Server.InspectStatusNow();
		return ExecutionResult.CommitResult;
	}

	/// <summary>
	/// Actions the Ixdevex operation <b>Create environment</b> for domains.
	/// </summary>
	public static ExecutionResult ExecuteCreateEnvironment (Execution execution)
	{
		UserInterface ui = execution.UI;
		Domain domain = execution.Target as Domain;
		if (domain == null)
			return ExecutionResult.NoActionResult;
		Environment env = new Environment();
		Layout lay = env.Class.LayoutForNew();
		ContainerProperties props = new ContainerProperties("Enter details of new environment");
		if (execution.UI.ShowModalOkCancel (env, lay, props).IsNotPositive)
			return ExecutionResult.RollbackResult;
		
		Package ixdevexPackage = domain.IxdevexPackage;
		// The holding database must be among the Ixdevex package's target databases before the
		// environment is stored there. Declining to add it rolls back the whole operation.
		if (!ixdevexPackage.TargetDatabases.Contains (env.HoldingDatabase))
		{
			if (!ui.UserConfirms ("The {0} database needs to target the Ixdevex system package to hold the new environment.\n\nDo you want to create the necessary database objects to achieve this?", env.HoldingDatabase.Name))
				return ExecutionResult.RollbackResult;
			ixdevexPackage.AddTargetDatabase (env.HoldingDatabase, ui);
		}
			

		// The environment is stored in its holding database first and only then added to the
		// domain.
		env.StoreInDatabase (env.HoldingDatabase);
		domain.Environments.Add (env);
		return ExecutionResult.CommitResult;
	}
}
}
