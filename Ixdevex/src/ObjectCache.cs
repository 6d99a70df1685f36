using System.Collections.Generic;

namespace Ixdevex
{
	/// <summary>
	/// Common cache of loaded objects, maps identifier => object.
	/// Used by Persistent.ReferenceToObject.
	/// </summary>
	sealed class ObjectCache
	{
		static Dictionary<Reference, Persistent> cache = new Dictionary<Reference, Persistent>(1024);

		/// <summary>
		/// Add a loaded object to the cache.
		/// </summary>
		/// <param name="obj">The loaded(and registered) object to add.</param>
		/// <returns>obj, or an equal object which has previousl been cached but not unloaded.</returns>
		internal static Persistent Add(Persistent obj)
		{
			lock (cache)
			{
				Persistent previous;
				if (cache.TryGetValue(obj.ToReference(), out previous))
					return previous;

				cache.Add(obj.ToReference(), obj);
				return obj;
			}
		}

		internal static bool Remove(Persistent obj)
		{
			lock (cache)
				return cache.Remove(obj.ToReference());
		}

		internal static bool Contains(Persistent obj)
		{
			lock (cache)
				return cache.ContainsKey(obj.ToReference());
		}

		internal static Persistent Lookup(Reference reference)
		{
			lock (cache)
			{
				Persistent result;
				return cache.TryGetValue(reference, out result) ? result : null;
			}
		}

		/// <summary>
		/// Clear the cache.
		/// </summary>
		/// <param name="dontClear">Collection of objects to keep, if they are still here.</param>
		/// <remarks>It's easiest to clear everything without discrimination and then add back the objects to keep.</remarks>
		internal static void ClearExcept(List<Persistent> dontClear)
		{
			lock (cache)
			{
				cache.Clear();
				if (dontClear != null)
					foreach (Persistent item in dontClear)
						cache.Add(item.ToReference(), item);
			}
		}

		/// <summary>
		/// Remove all objects, from the cache, whose class (or base class) is in the given package.
		/// </summary>
		internal static void PurgePackageObjects(Package package)
		{
			lock (cache)
			{
				List<Reference> keys = new List<Reference>();
				foreach (KeyValuePair<Reference, Persistent> item in cache)
					if (item.Value.Class.ParentPackage == package)
						keys.Add(item.Key);

				foreach (Reference key in keys)
					cache.Remove(key);
			}
		}
	}
}
