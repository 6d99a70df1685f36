/*
 * Wraps a System.Drawing Color so it can be stored as one long and rebuilt. Known colors are saved
 * as a flag bit plus their KnownColor number, and other colors as packed ARGB bytes, so named
 * system colors survive the round trip. Implicit conversions let it stand in for Color.
 */
using System;
using System.Drawing;

namespace Ixdevex.UI
{
	public struct PColor
	{
		/// <summary>
		/// Bit 32 lies above any packed ARGB value, so it marks the low 32 bits as a KnownColor
		/// number rather than channel bytes.
		/// </summary>
		private const long knownColorFlag = 0x0100000000;
		private Color systemColor;
		public bool IsEmpty { get { return systemColor == Color.Empty; } }
		private PColor(Color systemColor)
		{
			this.systemColor = systemColor;
		}
		public PColor(long colourData)
		{
			if ((colourData & knownColorFlag) != 0)
			{
				int data = (int)(colourData & 0xFFFFFFFF);
				systemColor = Color.FromKnownColor((KnownColor)data);
			}
			// 0 is what Color.Empty packs to, and Database reads a stored 0 as empty too.
			else if (colourData == 0)
				systemColor = Color.Empty;
			else
				systemColor = Color.FromArgb(
					(int)(colourData >> 24) & 0xff,
					(int)(colourData >> 16) & 0xff,
					(int)(colourData >> 8) & 0xff,
					(int)(colourData >> 0) & 0xff
					);
		}
		public long ToLong()
		{
			if (systemColor.IsKnownColor)
				return knownColorFlag + (int)systemColor.ToKnownColor();
			// Alpha occupies bits 24 to 31, so the result stays below the flag bit; FromArgb(255,
			// 0, 0, 0) packs to 0xFF000000.
			return
				(long)systemColor.A << 24 |
				(long)systemColor.R << 16 |
				(long)systemColor.G << 8 |
				(long)systemColor.B << 0;
		}
		public static readonly PColor Black = new PColor(Color.Black);
		public static readonly PColor White = new PColor(Color.White);
		public static readonly PColor Magenta = new PColor(Color.Magenta);
		public static readonly PColor Empty = new PColor(Color.Empty);

		public string ColorExpression
		{
			get
			{
				if (systemColor.IsSystemColor)
					return "System.Drawing.SystemColors." + systemColor.Name;
				else if (systemColor.IsNamedColor)
					return "System.Drawing.Color." + systemColor.Name;
				else
					return String.Format("System.Drawing.Color.FromArgb({0}, {1}, {2})", systemColor.R, systemColor.G, systemColor.B);
			}
		}
		public static PColor FromName(string name)
		{
			return new PColor(Color.FromName(name));
		}
		public bool IsSystemColor { get { return systemColor.IsSystemColor; } }
		public string Name { get { return systemColor.Name; } }

		public KnownColor ToKnownColor()
		{
			return systemColor.ToKnownColor();
		}

		public float GetBrightness()
		{
			return systemColor.GetBrightness();
		}

		public float GetHue()
		{
			return systemColor.GetHue();
		}

		public static implicit operator Color(PColor color) { return color.systemColor; }
		public static implicit operator PColor(Color color) { return new PColor(color); }
	}
}
