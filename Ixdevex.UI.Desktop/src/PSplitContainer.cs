/*
 * Hosts a two-way split of a Pane in a standard SplitContainer. MapPane checks that the pane has
 * two children and a split type. It then sets orientation and the fixed panel from the children's
 * FixedSize flags, and places the splitter from the children's sizes. Finally it hands each child
 * back to the window to fill Panel1 and Panel2. The layout style is reapplied through PWindow
 * whenever the control gains a parent or its LayoutStyle is assigned a different value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
	public class PSplitContainer : SplitContainer, IMappableContainer, IStyled
	{
		private Ixdevex.Pane pane;
		private LayoutStyle layoutStyle;
		private bool useAppliedStyles = true;

		public PSplitContainer()
		{
		    this.ParentChanged += new System.EventHandler(this.PSplitContainer_ParentChanged);
		}

		private void PSplitContainer_ParentChanged(object sender, System.EventArgs e)
		{
		    if (this.Parent != null) PWindow.ApplyEffectiveStyle(this);
		}

		#region Public interface
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]

		public Pane Pane
		{
			get { return pane; }
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]

		public LayoutStyle LayoutStyle
		{
			// With no style set on this control, the result of PWindow.FindEffectiveStyle is
			// returned instead, which may itself be null.
			get { return layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this); }
			set
			{
				if (value == layoutStyle)
					return;

				layoutStyle = value;
				PWindow.ApplyEffectiveStyle(this);
			}
		}

		[Category("Layout")]
		[Description("Indicates whether layout styles should be applied to this container at run time.")]
		[DefaultValue(true)]

		public bool UseAppliedStyles
		{
			get { return useAppliedStyles; }
			set { useAppliedStyles = value; }
		}
		
		public void ApplyLayoutStyle()
		{
			if (!useAppliedStyles)
				return;

			LayoutStyle style = this.LayoutStyle;
			if (style == null)
				return;

			BackColor = style.SplitterColour;
			Color paneBackColour = style.FormTextStyle.BackgroundColour;
			Panel1.BackColor = paneBackColour;
			Panel2.BackColor = paneBackColour;
			SplitterWidth = style.SplitterWidth;
		}

		public void MapPane(Ixdevex.Pane pane, PWindow window)
		{
			this.pane = pane;
			Dock = DockStyle.Fill;

			Ixdevex.Pane topOrLeft = pane.TopOrLeftChild;
			Ixdevex.Pane bottomOrRight = pane.BottomOrRightChild;

			// A missing first child is read as PaneType 0 instead of being dereferenced. The check
			// below then decides validity from PanesCount and IsSplit.
			PaneType paneType = topOrLeft == null ? (PaneType)0 : topOrLeft.PaneType;
			if (pane.PanesCount != 2 || !paneType.IsSplit)
				throw new ArgumentException("Pane invalid for 2 way split");

			Orientation = paneType.IsHorizontal ? Orientation.Horizontal : Orientation.Vertical;

			bool topOrLeftFixed = topOrLeft.FixedSize;
			bool bottomOrRightFixed = bottomOrRight.FixedSize;

			IsSplitterFixed = (topOrLeftFixed || bottomOrRightFixed);
			// Panel1 takes precedence when both children are fixed. The splitter is locked
			// whenever either child is fixed.
			FixedPanel = topOrLeftFixed ? FixedPanel.Panel1 : (bottomOrRightFixed ? FixedPanel.Panel2 : FixedPanel.None);

			// The extent is taken along the split axis chosen from the same pane type as the
			// Orientation just set.
			int fullDistance = paneType.IsHorizontal ? ClientSize.Height : ClientSize.Width;

			int topLeftSize = topOrLeft.SizeIn(fullDistance);
			int bottomRightSize = bottomOrRight.SizeIn(fullDistance);

			int spareSize = fullDistance - (topLeftSize + bottomRightSize + SplitterWidth);
			// Example: extent 400, SplitterWidth 4, first size 0, second size 100. Then spare =
			// 400 - 104 = 296, defaultedCount = 2 - 0 - 1 = 1, and SplitterDistance = 296. When
			// the first size is positive it is used directly, and the division is never evaluated.
			int defaultedCount = 2 - Math.Sign(topLeftSize) - Math.Sign(bottomRightSize);
			SplitterDistance = topLeftSize > 0 ? topLeftSize : spareSize / defaultedCount;

			// Children are mapped only after the splitter is positioned. Each one is passed to the
			// window together with the panel it should fill.
			window.MapPane(topOrLeft, Panel1);
			window.MapPane(bottomOrRight, Panel2);
		}

		public void CreateHostFor(Pane newPane)
		{
			// This container never creates or removes hosts; both calls always throw.
			throw new InvalidOperationException();
		}

		public void RemoveHostFor(Pane child, Control host)
		{
			throw new InvalidOperationException();
		}
		
		#endregion

		public int PaneSize(PaneType panetype)
		{
			// Types 1 and 4 give SplitterDistance, and types 2 and 5 give the remainder after the
			// splitter. Example: extent 400, splitter 4, distance 150 gives 246. Any other type
			// throws.
			int height = ((Orientation == Orientation.Horizontal ? ClientSize.Height : ClientSize.Width) - SplitterWidth);

			switch ((int)panetype)
			{
				case 1:
				case 4:
				{
					return SplitterDistance;
				}
				case 2:
				case 5:
				{
					return height - SplitterDistance;
				}
				default:
					throw new ArgumentOutOfRangeException("paneNumber");
			}		
		}
	}
}
