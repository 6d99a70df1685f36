/*
 * Scales a container's child controls from the layout they had at the first layout pass. That
 * first Layout call only records the client rectangle and a placement for each child other than
 * captions and attached buttons. Later calls compare the current size with that record and let
 * each placement move its control. Placements are sorted so docked controls come first, each
 * shrinking the shared remaining rectangle, and undocked controls come last. Refit records the
 * current layout afresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;

namespace Ixdevex.UI.Desktop
{
	public class PLayoutEngine : LayoutEngine
	{
		private Control layoutTarget;

		/// <summary>
		/// Smallest top edge among recorded controls that stretch vertically. It stays
		/// Int32.MaxValue when none does.
		/// </summary>
		private int firstResizeY = Int32.MaxValue;
		private bool analysedForResize = false;
		private RectangleF originalRect;
		/// <summary>
		/// Space left for the next control during a pass; docked controls shrink it as they are
		/// placed.
		/// </summary>
		private RectangleF currentRect;

		private float xFactor;
		private float yFactor;

		private List<ControlPlacement> controlPlacements;

		internal PLayoutEngine(Control layoutTarget)
		{
			this.layoutTarget = layoutTarget;
		}

		internal SizeF OriginalSize { get { return new SizeF(originalRect.Width, originalRect.Height); } }

		/// <summary>
		/// Throws for any container other than its own target. Returns false, so the parent is not
		/// asked to lay out again.
		/// </summary>
		public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
		{
			if (container != layoutTarget)
				throw new InvalidOperationException("Layout target incorrect");

			if (!analysedForResize)
				AnalyseForResize();
			else
			{
				currentRect = layoutTarget.ClientRectangle;
				// Example: a recorded width of 400 now 600 gives an xFactor of 1.5.
				xFactor = currentRect.Width / originalRect.Width;
				yFactor = currentRect.Height / originalRect.Height;

				foreach (ControlPlacement cp in controlPlacements)
					cp.Reposition(this);
			}
			return false;
		}

		internal void Refit() { AnalyseForResize(); }

		internal bool ResizeDocked
		{
			get
			{
				PContainer pc = layoutTarget as PContainer; 
				if (pc == null)
					pc = layoutTarget.Parent as PContainer;
				// Docked controls are resized unless the target, or its parent, is a PContainer
				// with ResizeDocked off.
				return pc == null || pc.ResizeDocked;
			}
		}

		private void AnalyseForResize()
		{
			originalRect = layoutTarget.ClientRectangle;

			controlPlacements = new List<ControlPlacement>();

			foreach (Control control in layoutTarget.Controls)
			{
				// Captions and attached buttons get no placement, so this engine never moves them.
				if (control is PCaption || control is PAttachedButton)
					continue;

				ControlPlacement cp = new ControlPlacement(control);

				firstResizeY = cp.CalcFirstResizeY(firstResizeY);

				controlPlacements.Add(cp);
			}

			controlPlacements.Sort();

			analysedForResize = true;
		}

		private class ControlPlacement : IComparable<ControlPlacement>
		{
			private Control control;
			private RectangleF controlBounds;
			private RectangleF captionedBounds;

			private bool shouldResizeX = true;
			private bool shouldResizeY = true;

			private float attachedWidth = 0;

			internal ControlPlacement(Control control)
			{
				this.control = control;
				IPControl pc = control as IPControl;
				IPCaptionedControl cc = control as IPCaptionedControl;

				// Negative coordinates are clamped to zero.
				controlBounds = BoundsRelative(control.Bounds);

				if (cc != null)
					captionedBounds = RectangleF.Union
						(controlBounds, BoundsRelative(cc.CaptionBounds));
				else
					captionedBounds = controlBounds;

				// IPControl implementations state their own resize directions; other controls are
				// judged by type. Labels, buttons, radio buttons and check boxes keep their width.
				// Those plus combo boxes and single-line text boxes keep their height. A flow
				// panel keeps its height when flowing horizontally, and its width otherwise.
				if (pc != null)
				{
					shouldResizeX = (pc.ShouldResize & ShouldResize.Horizontal) != 0;
					shouldResizeY = (pc.ShouldResize & ShouldResize.Vertical) != 0;
					attachedWidth = pc.AttachedControlWidth;
				}
				else
				{
					if (isOneOf(control, noResizeX))
						shouldResizeX = false;

					if ((control is TextBoxBase && !((TextBoxBase)control).Multiline)
						|| isOneOf(control, noResizeY))
						shouldResizeY = false;

					FlowLayoutPanel flp = control as FlowLayoutPanel;
					if (flp != null)
						if (flp.FlowDirection == FlowDirection.LeftToRight
							|| flp.FlowDirection == FlowDirection.RightToLeft)
							shouldResizeY = false;
						else
							shouldResizeX = false;
				}

				// Button etc. with AutoSize should always have their PrefSize
				if (control.AutoSize && !shouldResizeY)
					control.Height = control.PreferredSize.Height;
			}

			internal int CalcFirstResizeY(int currentResizeY)
			{
				return shouldResizeY ?
					Math.Min(currentResizeY, (int)controlBounds.Y) : currentResizeY;
			}

			private RectangleF BoundsRelative(Rectangle bounds)
			{
				return new RectangleF(Math.Max(bounds.X, 0), Math.Max(bounds.Y, 0),
					bounds.Width, bounds.Height);
			}

			// Sort docked items to top and for controls fixed at top reposition
			// to preserve their relative order in the Form
			public int CompareTo(ControlPlacement other)
			{
				// By DockStyle value the order is Top, Bottom, Left, Right, Fill, with undocked
				// controls (10) last. Within one dock style, bottom-docked controls run bottom up
				// so the lowest is placed first.
				int thisDockOrder = DockOrder;
				int otherDockOrder = other.DockOrder;
				int xComp = thisDockOrder.CompareTo(otherDockOrder);
				if (xComp == 0)
				{
					// Same docking
					int yComp = controlBounds.Y.CompareTo(other.controlBounds.Y);
					return control.Dock == DockStyle.Bottom ? -yComp : yComp;
				}
				else
					return xComp;
			}

			private int DockOrder
			{
				// Place at the very end for correct z-order
				get { return control.Dock == DockStyle.None ? 10 : (int)control.Dock; }
			}

			internal void Reposition(PLayoutEngine ple)
			{
				// Hidden controls and controls moved to another parent are left alone.
				if (!control.Visible || control.Parent != ple.layoutTarget)
					return;

				if (control.AutoSize && !shouldResizeY)
					control.Height = control.PreferredSize.Height;

				float xFactor = ple.xFactor;
				float yFactor = ple.yFactor;

				int firstResizeY = ple.firstResizeY;

				// Taken from the shared rectangle, so these already exclude space claimed by
				// docked controls placed earlier in the pass.
				int ylen = (int)ple.currentRect.Height;
				int xlen = (int)ple.currentRect.Width;
				int miny = (int)ple.currentRect.Top;
				int minx = (int)ple.currentRect.Left;

				bool resizeDocked = ple.ResizeDocked;

				int newX = control.Left;
				int newY = control.Top;
				int newWidth = control.Width;
				int newHeight = control.Height;

				newX = (int)(controlBounds.Left * xFactor) + minx;
				if (shouldResizeX)
					newWidth = (int)((controlBounds.Width + attachedWidth) * xFactor - attachedWidth);

				// When shrinking, or when no control stretches vertically, all tops and stretching
				// heights scale by yFactor.
				if (yFactor < 1.0d || firstResizeY == Int32.MaxValue)
				{
					newY = (int)(controlBounds.Top * yFactor) + miny;
					if (shouldResizeY)
						newHeight = (int)(controlBounds.Height * yFactor);
				}
				else if (controlBounds.Top < firstResizeY)
				{
					newY = (int)controlBounds.Top + miny;
				}
				else
				{
					// Only the space below firstResizeY stretches. Height 200, firstResizeY 50 and
					// new height 300 give 250 / 150 ≈ 1.67, so a top of 110 moves to 60 × 1.67 +
					// 50 = 150, plus miny.
					yFactor = (ylen - firstResizeY) / (ple.originalRect.Height - firstResizeY);
					newY = (int)((controlBounds.Top - firstResizeY) * yFactor) + firstResizeY + miny;
					if (shouldResizeY)
						newHeight = (int)(controlBounds.Height * yFactor);
				}

				switch (control.Dock)
				{
					case DockStyle.Top:
						control.Top = miny;
						control.Left = minx;
						control.Width = xlen;
						if (resizeDocked)
							control.Height = newHeight;
						ple.currentRect.Y += control.Height;
						ple.currentRect.Height -= control.Height;
						break;
					case DockStyle.Left:
						control.Top = miny;
						control.Left = minx;
						if (resizeDocked)
							control.Width = newWidth;
						control.Height = ylen;
						ple.currentRect.X += control.Width;
						ple.currentRect.Width -= control.Width;
						break;
					case DockStyle.Bottom:
						if (resizeDocked)
							control.Height = miny + ylen - newY;
						control.Width = xlen;
						control.Top = newY;
						control.Left = minx;
						ple.currentRect.Height -= control.Height;
						break;
					case DockStyle.Right:
						control.Height = ylen;
						if (resizeDocked)
							control.Width = newWidth;
						control.Top = miny;
						control.Left = minx + xlen - control.Width;
						ple.currentRect.Width -= control.Width;
						break;
					case DockStyle.Fill:
						control.Top = miny;
						control.Left = minx;
						control.Width = xlen;
						control.Height = ylen;
						break;
					default:
						// Container resize-dependent positioning
						control.Top = newY;
						control.Left = newX;
						control.Width = newWidth;
						control.Height = newHeight;
						break;
				}
			}

			/// <summary>
			/// IsInstanceOfType also matches subclasses of the listed types.
			/// </summary>
			private static bool isOneOf(object obj, Type[] types)
			{
				for (int i = 0; i < types.Length; i++)
					if (types[i].IsInstanceOfType(obj))
						return true;

				return false;
			}

			private readonly static Type[] noResizeX = new Type[]
				{ typeof(Label), typeof(Button), typeof(RadioButton),
					typeof(CheckBox) };
			private readonly static Type[] noResizeY = new Type[]
				{ typeof(Label), typeof(Button), typeof(RadioButton),
					typeof(CheckBox), typeof(ComboBox) };
		}
	}
}
