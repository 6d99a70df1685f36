using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;

namespace Ixdevex
{
	// Assembly resolution on remote viewers:
	// 
	// The Ixdevex intrinsic modules are loaded by the viewer's
	// controller (or explicitly by the viewer in the case of MiddleControl) and therefore are resolved.  
	//
	// However, for runtime modules hosted on viewers, the loader dynamically creates types for each dataclass
	// and attempts to use the one created by MiddleControl first.
	// The assembly must be cached before the loading of the runtime module.
	// Subsequently loaded modules also resolved from the cache.  This includes other intrinsic
	// modules (which are resolved better through the controller resolver) and runtime modules.
	// 
	// Assembly resolution on The server
	// 
	// All the Ixdevex intrinsic assemblies are loaded at startup and are resolved from the default context.
	// When a module is loaded on the server, it is accessible globally because of the default resolver.
	// It doesn't use the ControllerResolver unless it is pushed to a different viewer.

	public static class AssemblyCache
	{
		static Dictionary<string, Assembly> cache = null;
		static Dictionary<ModuleType, Assembly> runtimeCache = null;

		internal static void Add(Assembly assembly, ModuleType moduleType)
		{
			string fullName = assembly.FullName;

			if (!fullName.StartsWith("Ixdevex"))
				throw new ArgumentException("Must be a Ixdevex assembly");

			// NOTE - an assembly may be loaded but not resolvable afterwards for at least two reasons.
			// 1. It was found in a different way (e.g. the same file path, but different assemblyName as far as .Net is concerned
			// 2. It is dynamic and therefore requires special caching. i.e. CodeGen in framework, RuntimeModuleLoader on viewer.

			// NOTE - creation and events are embedded in this class, so that the Resolver knows when to add to the cache.
			// This allows use of multiple resolvers with this cache.

			if (cache == null)
			{
				Logger.LogInfo("Cache created");
				cache = new Dictionary<string, Assembly>();
				runtimeCache = new Dictionary<ModuleType, Assembly>();
				AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
				AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			}

			Logger.LogInfo("Added Explicitly: {0}", fullName);
			lock (cache)
			{
				cache[fullName] = assembly;
				runtimeCache[moduleType] = assembly;
			}
		}

		internal static Assembly Find(string nameKey)
		{
			Assembly assembly;
			bool found;
			lock (cache)
				found = cache.TryGetValue(nameKey, out assembly);
			Logger.LogInfo("Cache Lookup: {0},    Found: {1}", nameKey, found);
			return assembly;
		}

		internal static Assembly FindRuntime(ModuleType moduleType)
		{
			Assembly assembly;
			bool found = runtimeCache.TryGetValue(moduleType, out assembly);
			Logger.LogInfo("Runtime Cache Lookup: {0},    Found: {1}", moduleType, found);
			return assembly;
		}

		static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			Assembly assembly = args.LoadedAssembly;
			string assemblyFullName = assembly.FullName;

			Assembly assembly2 = null;

			lock (cache)
			if (cache.TryGetValue(assemblyFullName, out assembly2))
			{
				// There is an existing cache entry
				// Check that the cached entry is the same

				if (!(assembly2 == assembly))
					Logger.LogError("Assembly mismatch on load: {0}", assembly2.FullName);
			}
			else
			{
				// Assembly is loaded by other means e.g.
				//    CodeGeneration         BuildManagerHost
				//    Directly by the viewer MiddleControl

				Logger.LogInfo("Added on load: {0}", assemblyFullName);
				cache[assemblyFullName] = assembly;
			}
		}

		static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// NOTE: there are two events which will populate the cache
			// 1. CurrentDomain_AssemblyLoad (see above)
			// 2. CurrentDomain_AssemblyResolve (below), which has to load the assembly and add it to the cache

			// NOTE: an assemblyResolve can also populate the cache if the resolver used by a custom deserialization isn't
			// the same resolver that loaded the app domain and the original serialization.

			string assemblyFullName = args.Name;

			// there may well be an existing cache entry
			Assembly assembly = Find(assemblyFullName);
			if (assembly != null)
				return assembly;

			AssemblyName assemblyName = null;
			string assemblyKey = null;
			try
			{
				assemblyName = new AssemblyName(assemblyFullName);
				assemblyKey = assemblyName.Name;
			}
			catch (Exception)
			{
				return null;
			}

			// don't resolve resources 
			if (assemblyKey.EndsWith("resources"))
				return null;

			if (assemblyFullName.StartsWith("Ixdevex"))
			{
				// Is a Ixdevex intrinsic. Loaded from the Ixdevex directory

				string frameworkVersion = assemblyName.Version == null ? string.Empty : assemblyName.Version.Revision == 20 ? "V2.0" : assemblyName.Version.Revision == 35 ? "V3.5" : assemblyName.Version.Revision == 40 ? "V4.0" : string.Empty;
				string assemblyFilePath = Utl.IxdevexFileVersion(assemblyKey + ".dll", frameworkVersion);
				if (!File.Exists(assemblyFilePath))
					return null;

				// Note - it is worthwhile loading just the file, rather than the assemblyName alone because
				// it allows loading of a cache assembly in a different location.
				// Event AssemblyLoad makes sure of correct updating of the cache.

				assembly = Assembly.LoadFile(assemblyFilePath);
				return assembly;
			}
			else
			{
				// Is a Runtime module.  Find the dataPackage and use it and its loader to load the assembly

				// May be loaded from a remote app domain

				string[] parts = assemblyKey.Split('.');

				// get The Environment by finding The Session, if appropriate (e.g. MiddleControl does not have a session)

				Environment environment = Session.ActiveSession == null ? null : The.Environment;

				Package dataPackage = environment == null ? null : environment.AvailablePackages[parts[0]];

				if (dataPackage == null)
				{
					Logger.LogError("Package not found: {0}", assemblyFullName);
					return null;
				}

				Module module = null;

				if (dataPackage.Model.AssemblyName == assemblyFullName)
				{
					module = dataPackage.Model;
				}
				else if (dataPackage.Controller.AssemblyName == assemblyFullName)
				{
					module = dataPackage.Controller;
				}
				else
				{
					foreach (Module ui in dataPackage.UserInterfaces)
						if (ui.AssemblyName == assemblyFullName)
						{
							module = ui;
							break;
						}
				}

				if (module == null)
					// package doesn't have this module
					return null;

				assembly = module.Load();

				// Don't add to the cache here.  The act of loading a package will start the assemblyLoad or cache it explicitly.
				Logger.LogInfo("Loaded on resolve: {0}", assemblyFullName);

				return assembly;
			}
		}
	}
}
