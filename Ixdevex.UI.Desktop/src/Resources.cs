/*
 * The resources of Ixdevex.UI.Desktop: the 16x16 images of PWindow.StandardImageList (tab close
 * glyphs, button images and the images of operations, keyed by operation name) and the error
 * report picture. They are the PNG files in the project's Resources folder, embedded as
 * "Ixdevex.UI.Desktop.Resources.<Key>.png" and read through an ImageResourceManager.
 */
using System.Drawing;
using System.Resources;

namespace Ixdevex.UI.Desktop.Properties
{
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal Resources()
		{
		}

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ImageResourceManager(typeof(Resources).Assembly, "Ixdevex.UI.Desktop.Resources.");
				return resourceMan;
			}
		}

		internal static Image ErrorReport
		{
			get { return (Image)ResourceManager.GetObject("ErrorReport"); }
		}
	}
}
