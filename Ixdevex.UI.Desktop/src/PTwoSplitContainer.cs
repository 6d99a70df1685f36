/*
 * Hosts a three-way split of a Pane by nesting two SplitContainers. mainSplit's Panel1 is the
 * first pane, and its Panel2 holds subSplit, whose two panels are the centre and last panes.
 * MapPane validates the pane, sets orientation, fixed panels and splitter positions from the
 * children's sizes, then maps each child into a panel. Cached pixel distances and ratios let the
 * resize handler rescale the splitters. The splitter handlers shift subSplit when the first
 * splitter is dragged, so the second splitter stays in place. The resizing and mainSplitMoving
 * flags keep handlers from reacting to moves the class itself makes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
	public class PTwoSplitContainer : UserControl, IMappableContainer, IStyled
	{
		private SplitContainer mainSplit;
		private SplitContainer subSplit;

		private Pane pane;
		
		/// <summary>
		/// Cached pixel sizes of the first, centre and last panels along the split axis, refreshed
		/// by SetDistances.
		/// </summary>
		private int distance1;
		private int distance2;
		private int distance3;
		/// <summary>
		/// Zero until SetDistances first runs, from MapPane or a splitter-distance setter. The
		/// resize handler does nothing while it is zero.
		/// </summary>
		private int fullDistance;
		/// <summary>
		/// Each of the first two panel sizes divided by the full extent. The resize handler uses
		/// them to rescale both splitters when no panel is fixed.
		/// </summary>
		private double ratio1ToFull;
		private double ratio2ToFull;
		
		/// <summary>
		/// The first panel's share of first plus last, used when the centre is fixed, and its share
		/// of first plus centre, used when the last panel is fixed.
		/// </summary>
		private double ratio1To1Plus3;
		private double ratio1To1Plus2;
		
		private LayoutStyle layoutStyle;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainSplit = new System.Windows.Forms.SplitContainer();
			this.subSplit = new System.Windows.Forms.SplitContainer();
			this.mainSplit.Panel2.SuspendLayout();
			this.mainSplit.SuspendLayout();
			this.subSplit.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainSplit
			// 
			this.mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplit.Location = new System.Drawing.Point(0, 0);
			this.mainSplit.Name = "mainSplit";
			// 
			// mainSplit.Panel2
			// 
			this.mainSplit.Panel2.Controls.Add(this.subSplit);
			this.mainSplit.Size = new System.Drawing.Size(577, 400);
			this.mainSplit.SplitterDistance = 192;
			this.mainSplit.TabIndex = 0;
			this.mainSplit.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.mainSplit_SplitterMoving);
			this.mainSplit.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.mainSplit_SplitterMoved);
			// 
			// subSplit
			// 
			this.subSplit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.subSplit.Location = new System.Drawing.Point(0, 0);
			this.subSplit.Name = "subSplit";
			this.subSplit.Size = new System.Drawing.Size(381, 400);
			this.subSplit.SplitterDistance = 127;
			this.subSplit.TabIndex = 0;
			this.subSplit.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.subSplit_SplitterMoved);
			// 
			// PTwoSplitContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainSplit);
			this.Name = "PTwoSplitContainer";
			this.Size = new System.Drawing.Size(577, 400);
			this.Resize += new System.EventHandler(this.PSplitContainer_Resize);
			this.mainSplit.Panel2.ResumeLayout(false);
			this.mainSplit.ResumeLayout(false);
			this.subSplit.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private IContainer components = null;

		/// <summary>
		/// Mirrors the FixedPanels property, and the resize handler switches on it.
		/// </summary>
		private FixedPanels fixedPanels = FixedPanels.None;
		/// <summary>
		/// Set by the SplitterMoving handler and cleared after the first splitter's move is
		/// handled. While it is set, subSplit's moved handler skips its recalculation.
		/// </summary>
		private bool mainSplitMoving = false;
		/// <summary>
		/// True while the resize handler repositions splitters, so both moved handlers ignore those
		/// moves.
		/// </summary>
		private bool resizing = false;
		private bool useAppliedStyles = true;
		
		public PTwoSplitContainer()
		{
			InitializeComponent();

			this.ParentChanged += new EventHandler(PTwoSplitContainer_ParentChanged);
		}

		private void PTwoSplitContainer_ParentChanged(object sender, EventArgs e)
		{
			if (this.Parent != null)
				PWindow.ApplyEffectiveStyle(this);
		}

		#region Public interface

		[Category("Appearance")]
		[Description("The top or left panel in the PTwoSplitContainer.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public SplitterPanel Panel1
		{
			get { return mainSplit.Panel1; }
		}

		[Category("Appearance")]
		[Description("The centre panel in the PTwoSplitContainer.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		
		public SplitterPanel Panel2
		{
			// The centre panel is subSplit's first panel. mainSplit's second panel is the one that
			// holds subSplit.
			get { return subSplit.Panel1; }
		}

		[Category("Appearance")]
		[Description("The bottom or right panel in the PTwoSplitContainer.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public SplitterPanel Panel3
		{
			get { return subSplit.Panel2; }
		}
		
		
		[Category("Behavior")]
		[Description("Indicates the horizontal or vertical orientation of the PTwoSplitContainer panels.")]
		[DefaultValue(Orientation.Vertical)]

		public Orientation Orientation
		{
			get { return mainSplit.Orientation; }
			set
			{
				// Both splits must share one orientation. The getter and IsVertical read only
				// mainSplit.
				subSplit.Orientation = value;
				mainSplit.Orientation = value;
			}
		}

		[Category("Layout")]
		[Description("The distance in pixels from the edge of the PTwoSplitContainer and the left or top splitter.")]
		[DefaultValue(50)]

		public int Splitter1Distance
		{
			get { return mainSplit.SplitterDistance; }
			set
			{
				mainSplit.SplitterDistance = value;
				// SetDistances must run before SetRatios, because the ratios are computed from the
				// freshly cached distances.
				SetDistances();
				SetRatios();
			}
		}

		[Category("Layout")]
		[Description("The distance in pixels from the left or top splitter to the right or bottom splitter.")]
		[DefaultValue(50)]

		public int Splitter2Distance
		{
			get { return subSplit.SplitterDistance; }
			set
			{
				subSplit.SplitterDistance = value;
				SetDistances();
				SetRatios();
			}
		}

		[Category("Layout")]
		[Description("The minimum distance between the edge of the control and the left or top splitter.")]
		[DefaultValue(25)]

		public int Panel1MinSize
		{
			get { return mainSplit.Panel1MinSize; }
			set { mainSplit.Panel1MinSize = value; }
		}

		[Category("Layout")]
		[Description("The minimum distance between the two splitters.")]
		[DefaultValue(25)]

		public int Panel2MinSize
		{
			// The centre minimum is stored on subSplit. mainSplit's own Panel2MinSize is rewritten
			// by the splitter handlers.
			get { return subSplit.Panel1MinSize; }
			set { subSplit.Panel1MinSize = value; }
		}

		[Category("Layout")]
		[Description("The minimum distance between the edge of the control and the right or bottom splitter.")]
		[DefaultValue(25)]

		public int Panel3MinSize
		{
			get { return subSplit.Panel2MinSize; }
			set { subSplit.Panel2MinSize = value; }
		}
		
		[Category("Layout")]
		[Description("The increment of the top or left splitter movement in pixels.")]
		[DefaultValue(1)]

		public int Splitter1Increment
		{
			get { return mainSplit.SplitterIncrement; }
			set { mainSplit.SplitterIncrement = value; }
		}

		[Category("Layout")]
		[Description("The increment of the top or left splitter movement in pixels.")]
		[DefaultValue(1)]

		public int Splitter2Increment
		{
			get { return subSplit.SplitterIncrement; }
			set { subSplit.SplitterIncrement = value; }
		}
		
		[Category("Layout")]
		[Description("The width of the top or left splitter in pixels.")]
		[DefaultValue(4)]
		
		public int Splitter1Width
		{
			get { return mainSplit.SplitterWidth; }
			set { mainSplit.SplitterWidth = value; }
		}

		[Category("Layout")]
		[Description("The width of the right or bottom splitter in pixels.")]
		[DefaultValue(4)]

		public int Splitter2Width
		{
			get { return subSplit.SplitterWidth; }
			set { subSplit.SplitterWidth = value; }
		}

		[Category("Layout")]
		[Description("Indicates whether the left or top splitter is fixed or movable.")]
		[DefaultValue(false)]

		public bool IsSplitter1Fixed
		{
			get { return mainSplit.IsSplitterFixed; }
			set { mainSplit.IsSplitterFixed = value; }
		}

		[Category("Layout")]
		[Description("Indicates whether the right or bottom splitter is fixed or movable.")]
		[DefaultValue(false)]

		public bool IsSplitter2Fixed
		{
			get { return subSplit.IsSplitterFixed; }
			set { subSplit.IsSplitterFixed = value; }
		}
				
		[Category("Layout")]
		[Description("Determines which if any of the PTwoSplitContainer's panels are fixed when then the container is resized.")]
		[DefaultValue(FixedPanels.None)]

		public FixedPanels FixedPanels
		{
			get { return fixedPanels; }
			set
			{
				// Values outside the range from None to Panels2and3 throw before any split is
				// changed.
				if (value < FixedPanels.None || value > FixedPanels.Panels2and3)
					throw new ArgumentOutOfRangeException("Invalid FixedPanels value");

				fixedPanels = value;

				switch (fixedPanels)
				{
					case FixedPanels.None:
						mainSplit.FixedPanel = FixedPanel.None;
						subSplit.FixedPanel = FixedPanel.None;
						break;
					case FixedPanels.Panel1:
						mainSplit.FixedPanel = FixedPanel.Panel1;
						subSplit.FixedPanel = FixedPanel.None;
						break;
					case FixedPanels.Panel2:
						mainSplit.FixedPanel = FixedPanel.None;
						subSplit.FixedPanel = FixedPanel.Panel1;
						break;
					case FixedPanels.Panel3:
						mainSplit.FixedPanel = FixedPanel.None;
						subSplit.FixedPanel = FixedPanel.Panel2;
						break;
					case FixedPanels.Panels1and2:
						mainSplit.FixedPanel = FixedPanel.Panel1;
						subSplit.FixedPanel = FixedPanel.Panel1;
						break;
					case FixedPanels.Panels1and3:
						mainSplit.FixedPanel = FixedPanel.Panel1;
						subSplit.FixedPanel = FixedPanel.Panel2;
						break;
					// Fixing mainSplit's Panel2, which holds subSplit, keeps centre and last
					// together at a constant size, and subSplit is left free.
					case FixedPanels.Panels2and3:
						mainSplit.FixedPanel = FixedPanel.Panel2;
						subSplit.FixedPanel = FixedPanel.None;
						break;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]

		public Ixdevex.Pane Pane
		{
			get { return pane; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]

		public LayoutStyle LayoutStyle
		{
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
		[Description("Indicates whether layout styles should be applied to this control at run time.")]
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

			// The splitter bars show each SplitContainer's BackColor, so the control and both
			// splits get the splitter colour. The three panels then get the pane background.
			BackColor = style.SplitterColour;
			mainSplit.BackColor = style.SplitterColour;
			subSplit.BackColor = style.SplitterColour;
			
			Splitter1Width = style.SplitterWidth;
			Splitter2Width = style.SplitterWidth;

			Color paneBackColour = style.FormTextStyle.BackgroundColour;
			Panel1.BackColor = paneBackColour;
			Panel2.BackColor = paneBackColour;
			Panel3.BackColor = paneBackColour;
		}

		public void MapPane(Pane pane, PWindow window)
		{
			this.pane = pane;
			Dock = DockStyle.Fill;

			Pane mainOrLeft = pane.TopOrLeftChild;
			Pane centre = pane.CentreChild;
			Pane bottomOrRight = pane.BottomOrRightChild;

			// A missing first child is read as PaneType 0 rather than being dereferenced.
			// PanesCount and IsSplit then decide validity.
			PaneType mainOrLeftType = mainOrLeft == null ? (PaneType)0 : mainOrLeft.PaneType;
			if (pane.PanesCount != 3 || !mainOrLeftType.IsSplit)
				throw new ArgumentException("Pane invalid for 3 way split");

			Orientation = mainOrLeftType.IsHorizontal ? Orientation.Horizontal : Orientation.Vertical;

			// This is measured after Orientation is set, because FullDistance picks width or
			// height from the orientation.
			fullDistance = FullDistance(mainSplit);

			bool mainOrLeftFixed = mainOrLeft.FixedSize;
			bool centreFixed = centre.FixedSize;
			bool bottomOrRightFixed = bottomOrRight.FixedSize;

			// A splitter is locked if either panel beside it is fixed.
			IsSplitter1Fixed = (mainOrLeftFixed || centreFixed);
			IsSplitter2Fixed = (centreFixed || bottomOrRightFixed);
			// The Panel1, Panel2 and Panel3 values are OR-ed for each fixed child, and the
			// FixedPanels setter then validates and applies the combination.
			FixedPanels = (FixedPanels)((mainOrLeftFixed ? (int)FixedPanels.Panel1 : 0) |
				(centreFixed ? (int)FixedPanels.Panel2 : 0) |
				(bottomOrRightFixed ? (int)FixedPanels.Panel3 : 0));

			int mainOrLeftSize = mainOrLeft.SizeIn(fullDistance);
			int centreSize = centre.SizeIn(fullDistance);
			int bottomOrRightSize = bottomOrRight.SizeIn(fullDistance);

			int spareSize = fullDistance - (mainOrLeftSize + centreSize + bottomOrRightSize + Splitter1Width + Splitter2Width);
			// Example: extent 600, both splitters 4, sizes 100, 0 and 0. Then spare = 600 - 108 =
			// 492, defaultedCount = 2, and defaultSize = 246. Splitter1Distance becomes 100 and
			// Splitter2Distance 246, leaving the last panel 496 - 246 - 4 = 246. With three given
			// sizes, defaultedCount is 0 and defaultSize is 0 without dividing.
			int defaultedCount = 3 - Math.Sign(mainOrLeftSize) - Math.Sign(centreSize) - Math.Sign(bottomOrRightSize);
			int defaultSize = defaultedCount == 0 ? 0 : spareSize / defaultedCount;

			Splitter1Distance = mainOrLeftSize > 0 ? mainOrLeftSize : defaultSize;
			Splitter2Distance = centreSize > 0 ? centreSize : defaultSize;

			SetDistances();
			SetRatios();

			window.MapPane(mainOrLeft, Panel1);
			window.MapPane(centre, Panel2);
			window.MapPane(bottomOrRight, Panel3);
		}

		public void CreateHostFor(Pane newPane)
		{
			throw new InvalidOperationException();
		}

		public void RemoveHostFor(Pane child, Control host)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Rescales splitters from the cached ratios. Ratios are not updated here, so repeated
		/// resizes keep the proportions from the last mapping or splitter drag. Fixed settings not
		/// listed in the switch leave positioning to each split's FixedPanel.
		/// </summary>
		private void PSplitContainer_Resize(object sender, EventArgs e)
		{
			if (fullDistance == 0)
				return;

			resizing = true;

			double newFullDistance = FullDistance(mainSplit);

			switch (fixedPanels)
			{
				case FixedPanels.None:
					// Example: ratios 0.25 and 0.5, extent grown to 800. The first splitter goes
					// to 200 and subSplit's to 400, each raised to at least its panel minimum.
					SetDistance(mainSplit, Math.Max(Panel1MinSize, (int)(newFullDistance * ratio1ToFull)));
					SetDistance(subSplit, Math.Max(Panel2MinSize, (int)(newFullDistance * ratio2ToFull)));
					break;

				case FixedPanels.Panel2:
					newFullDistance -= distance2;
					// With the centre fixed, its cached size is removed and the rest is shared by
					// the old first-to-last proportion. Example: distances 100, 200 and 300 with a
					// new extent of 1000 give (1000 - 200) * 0.25 = 200.
					SetDistance(mainSplit, Math.Max(Panel1MinSize, (int)(newFullDistance * ratio1To1Plus3)));
					break;

				case FixedPanels.Panel3:
					newFullDistance -= distance3;
					// With the last panel fixed, its cached size is removed, and the first
					// splitter is placed by the first panel's share of first plus centre.
					SetDistance(mainSplit, Math.Max(Panel1MinSize, (int)(newFullDistance * ratio1To1Plus2)));
					break;
			}
			
			// Only the distances are refreshed after a resize, not the ratios.
			SetDistances();

			resizing = false;
		}

		private void mainSplit_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Moves during a resize, or while mainSplit's extent differs from the cached one, are
			// ignored. Only moves at the cached size update the layout.
			if (resizing || FullDistance(mainSplit) != fullDistance)
				return;

			// subSplit moves by the opposite amount so the second splitter stays put. Example:
			// distances 100 and 200 with the first splitter dragged to 150 give a subSplit
			// distance of 150.
			SetDistance(subSplit, distance1 + distance2 - mainSplit.SplitterDistance);
			// Replaces the temporary minimum set during the drag with centre minimum plus second
			// splitter width plus last minimum.
			mainSplit.Panel2MinSize = Panel2MinSize + subSplit.SplitterWidth + Panel3MinSize;

			SetDistances();
			SetRatios();

			mainSplitMoving = false;
		}

		private void subSplit_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Only moves made outside a first-splitter drag and a resize, at the cached size,
			// refresh the cache.
			if (!mainSplitMoving && !resizing && FullDistance(mainSplit) == fullDistance)
			{
				SetDistances();
				SetRatios();
			}
		}

		private void mainSplit_SplitterMoving(object sender, SplitterCancelEventArgs e)
		{
			mainSplitMoving = true;
			// During the drag, mainSplit's second half must keep room for the current last panel,
			// the second splitter and the centre minimum. This stops the first splitter from
			// shrinking the last panel.
			mainSplit.Panel2MinSize = distance3 + subSplit.SplitterWidth + Panel2MinSize;
		}

		private void SetDistances()
		{
			fullDistance = FullDistance(mainSplit);
			distance1 = mainSplit.SplitterDistance;
			distance2 = subSplit.SplitterDistance;
			// The last panel's size is what remains of subSplit after the centre and the second
			// splitter.
			distance3 = FullDistance(subSplit) - distance2 - subSplit.SplitterWidth;
		}

		private void SetRatios()
		{
			// These are double divisions, so a zero denominator yields infinity or NaN rather than
			// throwing.
			ratio1ToFull = (double)distance1 / fullDistance;
			ratio2ToFull = (double)distance2 / fullDistance;

			ratio1To1Plus3 = (double)distance1 / (distance1 + distance3);
			ratio1To1Plus2 = (double)distance1 / (distance1 + distance2);
		}

		private void SetDistance(SplitContainer split, int distance)
		{
			// Distances outside the range from Panel1MinSize up to, but not including, extent
			// minus Panel2MinSize are dropped, not clamped, and the splitter keeps its place.
			if (distance >= split.Panel1MinSize && distance < FullDistance(split) - split.Panel2MinSize)
				split.SplitterDistance = distance;
		}

		private int FullDistance(SplitContainer split)
		{
			// Width for vertical, height for horizontal, always decided by mainSplit's orientation
			// even when measuring subSplit.
			return IsVertical ? split.ClientSize.Width : split.ClientSize.Height;
		}

		private bool IsVertical
		{
			get { return mainSplit.Orientation == Orientation.Vertical; }
		}
		
		#endregion
		
		public int PaneSize(PaneType panetype)
		{
			// Types 1 and 4 give Splitter1Distance and type 3 gives Splitter2Distance. Types 2 and
			// 5 give the rest after both widths and distances, e.g. 600 - 8 - 100 - 246 = 246. Any
			// other type throws.
			int height = ((Orientation == Orientation.Horizontal ? ClientSize.Height : ClientSize.Width) - Splitter1Width - Splitter2Width);

			switch ((int)panetype)
			{
				case 1:
				case 4:
				{
					return Splitter1Distance;
				}
				case 3:
				{
					return Splitter2Distance;
				}
				case 2:
				case 5:
				{
					return height - Splitter1Distance - Splitter2Distance;
				}
				default:
					throw new ArgumentOutOfRangeException("paneNumber");
			}
		}
	}
}
