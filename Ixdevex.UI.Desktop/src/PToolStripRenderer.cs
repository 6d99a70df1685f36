using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// Renders menus and tool strips in the colours and font of a menu TextStyle: the strip
	/// background in the background colour, item text in the foreground colour, and the item
	/// under the mouse in the highlit colours. Without a style it renders as its base.
	/// </summary>
	public class PToolStripRenderer : ToolStripProfessionalRenderer
	{
		private TextStyle menuStyle;

		public TextStyle MenuStyle
		{
			get { return menuStyle; }
			set { menuStyle = value; }
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			if (menuStyle == null) { base.OnRenderToolStripBackground(e); return; }
			using (Brush brush = new SolidBrush(menuStyle.BackgroundColour))
				e.Graphics.FillRectangle(brush, e.AffectedBounds);
		}

		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
			if (menuStyle == null || !(e.Item.Selected || e.Item.Pressed) || !e.Item.Enabled)
			{
				base.OnRenderMenuItemBackground(e);
				return;
			}
			using (Brush brush = new SolidBrush(menuStyle.HighlitBackgroundColour))
				e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			if (menuStyle != null && e.Item.Enabled)
				e.TextColor = e.Item.Selected || e.Item.Pressed
					? (Color)menuStyle.HighlitForegroundColour
					: (Color)menuStyle.ForegroundColour;
			base.OnRenderItemText(e);
		}
	}
}
