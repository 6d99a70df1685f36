/*
 * A ResourceManager over the PNG images embedded in an assembly, for assemblies built with the
 * dotnet SDK, which cannot compile images held in a .resx on every platform. Each manifest resource
 * named <prefix><Key>.png is one image resource, keyed <Key>; the same set serves every culture.
 * Callers use it as they would a generated one: GetObject(key), or GetResourceSet(...) to walk
 * all the images (PWindow.AddResourceImages).
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Ixdevex.UI.Desktop
{
	public class ImageResourceManager : ResourceManager
	{
		private readonly Assembly assembly;
		private readonly string prefix;
		private ImageResourceSet imageSet;

		/// <param name="assembly">The assembly holding the images</param>
		/// <param name="prefix">The start of their manifest resource names, e.g. "Ixdevex.UI.Desktop.Resources."</param>
		public ImageResourceManager(Assembly assembly, string prefix)
		{
			this.assembly = assembly;
			this.prefix = prefix;
		}

		private ImageResourceSet ImageSet
		{
			get
			{
				lock (this)
				{
					if (imageSet == null) imageSet = new ImageResourceSet(assembly, prefix);
					return imageSet;
				}
			}
		}

		public override ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			return ImageSet;
		}

		protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			return ImageSet;
		}

		public override object GetObject(string name, CultureInfo culture)
		{
			return ImageSet.GetObject(name);
		}

		private class ImageResourceSet : ResourceSet
		{
			internal ImageResourceSet(Assembly assembly, string prefix)
			{
				foreach (string resourceName in assembly.GetManifestResourceNames())
				{
					if (!resourceName.StartsWith(prefix, StringComparison.Ordinal) ||
						!resourceName.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) continue;
					string key = resourceName.Substring(prefix.Length, resourceName.Length - prefix.Length - 4);
					// The bitmap is copied so that it does not depend on the stream staying open.
					using (Stream stream = assembly.GetManifestResourceStream(resourceName))
					using (Image image = Image.FromStream(stream))
						Table[key] = new Bitmap(image);
				}
			}
		}
	}
}
