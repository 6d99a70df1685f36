/*
 * Hosts a bound data object inside a titled, optionally bordered panel and keeps focus, styling
 * and data in step with it. Setting DataSource unhooks the previous object from the pane and its
 * Modified event, then calls SetBindings, which sets the title, pushes bindings down to every
 * nested IPControl and fills the form menu. A container with BoundToMasterGrid set instead finds
 * the main grid of the container two parent levels up and rebinds to a property of that grid's
 * current row each time the row changes. Focus changes update the owning PWindow's active
 * container and pane and restyle the title. Validation runs on leaving unless the form is a
 * DialogContainer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Ixdevex;
using Ixdevex.Util;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// Displays one or more Ixdevexs.  Used to co-ordinate layout of the
	/// PContainers and any contained child PContainers.
	/// </summary>
	public class PContainer: UserControl, IPContainer, IPControl, IStyled, ITitled
	{
		/// <summary>
		/// The bound object. SetBindings(parent) can assign this field directly, which skips the
		/// pane and Modified registration done by the DataSource setter.
		/// </summary>
		private IClassified dataSource;
		private string dataPropertyName;
		/// <summary>
		/// Kept so that the exact delegate added to Modified can be removed again in the DataSource
		/// setter and in Dispose.
		/// </summary>
		private PersistentEventHandler boundObjectModified;
		/// <summary>
		/// Cache for BoundClass; cleared whenever DataSource is set so it is re-read from the new
		/// object.
		/// </summary>
		private ObjectClass boundClass;
		private DesktopUserInterface ui;
		private string title;
		/// <summary>
		/// Either set explicitly or cached by the Pane getter from the first ancestor container
		/// that has one.
		/// </summary>
		private Pane pane;
		private Layout layout;
		/// <summary>
		/// Explicit style; when set it takes precedence over the layout's style and the effective
		/// style found through PWindow.
		/// </summary>
		private LayoutStyle layoutStyle;
		private ContextMenuStrip titleContextMenu;
		private bool boundToMasterGrid;
		private PGrid masterGrid;
		/// <summary>
		/// True when the parent is a PFittedPanel, such as another container's contentPanel; such
		/// containers get form styling instead of focus highlighting.
		/// </summary>
		private bool subContainer;
		private PToolStripRenderer renderer;
		private IContainer components;
		private ContextMenuStrip contextMenuStrip;
		private ToolTip toolTip;
		protected PFittedPanel contentPanel;
		protected Label titleLabel;

		/// <summary>
		/// Default constructor used for design-time support.
		/// </summary>
		public PContainer()
		{
			InitializeComponent();
			// The renderer must exist before CreateContextMenu, which assigns it to the title
			// menu. InitializeComponent must run first, since that menu needs components and
			// titleLabel.
			renderer = new PToolStripRenderer();
			contextMenuStrip.Renderer = renderer;
			CreateContextMenu();
			MouseDown += new MouseEventHandler(PContainer_MouseDown);
		}

		/// <summary>
		/// For runtime support.
		/// </summary>
		public PContainer(DesktopUserInterface ui): this()
		{
			this.ui = ui;
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Styling is applied at load rather than in the constructor because the effective
			// style is looked up through the control's place in the form.
			PWindow.ApplyEffectiveStyle(this);
			SetTitleHighlight(false);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Title visibility depends on whether the parent is a PTabPage, so it is recalculated
			// on every reparenting.
			titleLabel.Visible = TitleIsVisible;
			titleLabel.Height = TitleHeight;
			subContainer = Parent is PFittedPanel;
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			// Makes this container the window's active container and pane, then redraws a hosting
			// tab page so its tab reflects the change.
			SetTitleHighlight(true);
			PWindow window = FindForm() as PWindow;
			if (window != null) 
			{
				window.ActiveContainer = this;
				window.ActivePane = this.Pane;
				PTabPage tp = Parent as PTabPage;
				if (tp != null) tp.RedrawTab();
			}
			if (!ExecutionContext.IsUnix) 
				this.SelectNextControl(contentPanel, true, true, true, false);
			Logger.LogVerbose("Entering {0}", GetType().Name);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			SetTitleHighlight(false);
			PWindow window = FindForm() as PWindow;
			if (window != null) 
			{
				// Parent is expected to be an outer container's contentPanel, so Parent.Parent is
				// that outer container. It becomes active again, or null when there is none.
				IPContainer container = Parent.Parent as IPContainer;
				window.ActiveContainer = container;
				window.ActivePane = container == null ? null : container.Pane;
				PTabPage tp = Parent as PTabPage;
				if (tp != null) tp.RedrawTab();
			}
			Logger.LogVerbose("Leaving {0}", GetType().Name);		
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Validate returns null when the object is valid, otherwise an error text. Cancelling
			// the event keeps focus from leaving the container.
			base.OnValidating(e);
			// DialogContainers must handle this on their own so don't do it for them.
			if (FindForm() is DialogContainer) return;
			Persistent p = dataSource as Persistent;
			if (p != null) 
			{
				string error = p.Validate();
				if (error != null)
				{
					UI.Warn(error);
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Shared by the container, its title label and its content panel, which all register this
		/// handler. The sender tells which one was clicked.
		/// </summary>
		private void PContainer_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicking on a PContainer at design time causes weird side effects.
			if (DesignMode) return;
			// In the case of the title label, the label is always the first control clicked
			// so the two-stage selection idiom doesn't work very well.
			if (ActiveControl is IPContainer || sender == titleLabel || sender == contentPanel) 
				Select(true, true);
		}

		/// <summary>
		/// Refit the controls in this container to the content panel.
		/// </summary>
		public void Refit()
		{
			// Only a PLayoutEngine can refit; with any other engine this does nothing.
			if (contentPanel.LayoutEngine is PLayoutEngine)
			{
				((PLayoutEngine)contentPanel.LayoutEngine).Refit();
			}
		}

		/// <summary>
		/// The DesktopUserInterface that this PContainer belongs to.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DesktopUserInterface UI
		{
			get
			{
				// Resolved lazily from the owning PWindow and cached after that. It stays null
				// while the container is not on a PWindow.
				if (ui == null)
				{
					PWindow window = FindForm() as PWindow;
					if (window != null) ui = window.UI;
				}
				return ui;
			}
		}

		/// <summary>
		/// Make sure to clean up any references that we may have left.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Undoes the registrations made by the DataSource setter, so the pane and the bound
			// object keep no reference to a disposed control. The Pane getter caches into pane, so
			// pane is set whenever Pane is non-null.
			if (disposing)
			{
				if (components != null) components.Dispose();
				if (masterGrid != null)
				{
					BindingSource masterSource = masterGrid.DataSource as BindingSource;
					if (masterSource != null) masterSource.CurrentChanged -= new EventHandler(masterSource_CurrentChanged);
				}
				if (!DesignMode && dataSource != null) 
				{
					if (Pane != null) pane.Visibles.Remove(dataSource);
					if (dataSource is Persistent && boundObjectModified != null)
						((Persistent)dataSource).Modified -= boundObjectModified;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Persistent that this control binds to.
		/// </summary>
		[DefaultValue(null), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IClassified DataSource
		{
			get { return dataSource; }
			set
			{
				// The old object is removed from the pane and unsubscribed before the new value
				// replaces it; otherwise it would still raise refreshes on this control.
				if (dataSource != null) 
				{
					if (this.Pane != null) pane.Visibles.Remove(dataSource);
					if (dataSource is Persistent && boundObjectModified != null)
						((Persistent)dataSource).Modified -= boundObjectModified;
				}
				dataSource = value;
				boundClass = null;
				if (dataSource != null)
				{
					// Passing null rebinds the children to the new object without pulling a value
					// from a parent. For a master-bound container whose grid is not yet found, it
					// starts BindToMasterGrid instead.
					SetBindings(null);
					if (Pane != null) pane.Visibles.Add(dataSource);
					if (dataSource is Persistent)
					{
						// The handler is stored so the same delegate instance can be removed
						// later.
						boundObjectModified = new PersistentEventHandler(dataSource_Modified);
						((Persistent)dataSource).Modified += boundObjectModified;
					}
				}
			}
		}

		/// <summary>
		/// The pane that this container belongs to. If not explicitly set, will
		/// search up the Control heirarchy to find a pane.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
		public Pane Pane
		{
			get
			{
				// Only the ancestors' pane fields are checked, not their Pane getters; the loop
				// still reaches every ancestor. The first match is cached, so a later move to
				// another parent does not change the result.
				if (pane != null) return pane;
				// Search up Control heirarchy to find a pane.
				for (Control parent = this.Parent; parent != null; parent = parent.Parent)
				{
					PContainer p = parent as PContainer;
					if (p != null && p.pane != null) 
					{
						pane = p.pane;
						return pane;
					}
				}
				return null;
			}
			set { pane = value; }
		}

		/// <summary>
		/// Defines whether controls will be repositioned and resized at run time to fit into the container.
		/// </summary>
		[Category("Layout"), Description("Indicates whether controls will be repositioned and resized at run time to fit into the container."), DefaultValue(true)]
		public bool FitControls
		{
			get { return contentPanel.FitControls; }
			set { contentPanel.FitControls = value; }
		}

		private bool resizeDocked = true;
		/// <summary>
		/// Defines whether controls docked to top bottom left or right of the PContainer 
		/// should be resized.
		/// </summary>
		[Category("Layout"), Description("Indicates whether controls docked to top bottom left or right of the PContainer should be resized."), DefaultValue(true)]
		public bool ResizeDocked 
		{
			get { return resizeDocked; }
			set { resizeDocked = value; }
		}
		
		private ShouldResize shouldResize = ShouldResize.Both;
		/// <summary>
		/// Defines how this container should resize when its parent containers 
		/// size changes.
		/// </summary>
		[Category("Layout"), Description("Indicates how this container should resize when its parent container size changes."), DefaultValue(ShouldResize.Both)]
		public ShouldResize ShouldResize
		{
			get { return shouldResize; }
			set { shouldResize = value; }
		}
		
		/// <summary>
		/// The title of the PContainer.
		/// </summary>
		[Category("Appearance"), Description("The title of the PContainer."), DefaultValue(null)]
		public string Title
		{
			get { return title; }
			set 
			{
				title = value;
				titleLabel.Text = title;
			}
		}
		
		private BorderType borderType = BorderType.None;
		/// <summary>
		/// Determines the way that the border around the title and content is displayed.
		/// </summary>
		[Category("Appearance"), Description("Determines the way that the border around the title and content is displayed."), DefaultValue(BorderType.None)]
		public BorderType BorderType
		{
			get { return borderType; }
			set 
			{
				borderType = value;
				// Each case puts the border on exactly one of the container and contentPanel and
				// clears the other. A value outside these five leaves both unchanged.
				switch (borderType)
				{
					case BorderType.None: 
						// No border around the title or the content.
						contentPanel.BorderStyle = BorderStyle.None;
						BorderStyle = BorderStyle.None;
						break;
					case BorderType.Single:
						// A single pixel border around both the title and the content.
						contentPanel.BorderStyle = BorderStyle.None;
						BorderStyle = BorderStyle.FixedSingle;
						break;
					case BorderType.ThreeD:
						// A three-dimensional border around both the title and the content.
						contentPanel.BorderStyle = BorderStyle.None;
						BorderStyle = BorderStyle.Fixed3D;
						break;
					case BorderType.SingleContent:
						// A single pixel border around the content but no border around the title.
						BorderStyle = BorderStyle.None;
						contentPanel.BorderStyle = BorderStyle.FixedSingle;
						break;
					case BorderType.ThreeDContent:
						// A three-dimensional border around the content but no border around the title.
						BorderStyle = BorderStyle.None;
						contentPanel.BorderStyle = BorderStyle.Fixed3D;
						break;
				}
			}
		}
		
		private TitleVisibility titleVisibility = TitleVisibility.WhenNotTabbed;
		/// <summary>
		/// Determines when and if the title is displayed.
		/// </summary>
		[Category("Appearance"), Description("Determines when and if the title is displayed."), DefaultValue(TitleVisibility.WhenNotTabbed)]
		public TitleVisibility TitleVisibility 
		{
			get { return titleVisibility; }
			set 
			{
				titleVisibility = value;
				// The height is recalculated together with visibility because TitleHeight is zero
				// while the title is hidden.
				titleLabel.Visible = TitleIsVisible;
				titleLabel.Height = TitleHeight;
			}
		}
		
		/// <summary>
		/// Determines the font in which the title is displayed.
		/// </summary>
		[Category("Appearance"), Description("Determines the font in which the title is displayed.")]
		public Font TitleFont
		{
			get { return titleLabel.Font; }
			set 
			{
				titleLabel.Font = value;
				// A new font changes the label's preferred height, so the title height is
				// recomputed.
				titleLabel.Height = TitleHeight;
			}
		}

		/// <summary>
		/// Should the title be shown?
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool TitleIsVisible
		{
			get 
			{
				// Any unrecognised value hides the title.
				switch (titleVisibility)
				{
					case TitleVisibility.AlwaysVisible:
						return true;
					case TitleVisibility.WhenNotTabbed:
						// If we're hosted in a PTabPage we don't want a title on this one.
						// Otherwise, it will get a title of its own.
						return !(Parent is PTabPage);
					case TitleVisibility.NotVisible:
						return false;
					default:
						return false;
				}
			}
		}
		
		/// <summary>
		/// Read-only accessor to allow a menu to grab this automatically.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TitleHeight
		{
			// Adds six pixels of padding to the label's preferred height. For example, a preferred
			// height of 17 gives 23; a hidden title or a missing font gives 0.
			get { return TitleFont != null && TitleIsVisible ? titleLabel.PreferredHeight + 6 : 0; }
		}

		/// <summary>
		/// Determines the background colour of the title.
		/// </summary>
		[Category("Appearance"), Description("Determines the background colour of the title.")]
		public Color TitleBackColor
		{
			get { return titleLabel.BackColor; }
			set { titleLabel.BackColor = value; }
		}
		
		/// <summary>
		/// Determines the foreground colour of the title.
		/// </summary>
		[Category("Appearance"), Description("Determines the foreground colour of the title.")]
		public Color TitleForeColor
		{
			get { return titleLabel.ForeColor; }
			set { titleLabel.ForeColor = value; }
		}

		private bool highlightWithLayoutStyle = true;
		[Category("Appearance"), Description("Indicates whether the applied LayoutStyle should be used to determine the title and border appearance."), DefaultValue(true)]
		public bool HighlightWithLayoutStyle
		{
			get { return highlightWithLayoutStyle; }
			set { highlightWithLayoutStyle = value; }
		}

		[Category("Data"), Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing IPContainer's DataSource.  " +
			"Null if this is top level container.")]
		public string DataPropertyName
		{
			get { return dataPropertyName; }
			set { dataPropertyName = value; }
		}

		[Category("Data"), Description("Indicates whether this container is bound dynamically to a master grid."), DefaultValue(false)]
		public bool BoundToMasterGrid
		{
			get { return boundToMasterGrid; }
			set { boundToMasterGrid = value; }
		}

		// Always false for a container.
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
		public bool ReadOnly
		{
			// The setter ignores its value. Use SetReadOnly to make the contents read-only.
			get { return false; } 
			set { }
		}

		public void SetReadOnly()
		{
			// Nested containers are checked before IPControl because a PContainer is also an
			// IPControl, and its ReadOnly setter would ignore the value instead of recursing.
			foreach (Control c in contentPanel.Controls)
			{
				if (c is PContainer)
					((PContainer)c).SetReadOnly();
				else if (c is IPControl)
					((IPControl)c).ReadOnly = true;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Persistent ActiveObject
		{
			get 
			{ 
				// A grid, when one is found, wins even if the data source is itself a Persistent.
				// Its active row is returned rather than the container's object.
				PGrid g = FindGrid();
				if (dataSource is Persistent && g == null) 
					return (Persistent)dataSource; 
				else if (g != null)
					return g.ActiveObject; 
				else return null;
			}
		}

		/// <summary>
		/// The ActiveCollection for a PContainer is on the PGrid that currently has focus,
		/// or if none, on the main grid.  If there is no appropriate grid, returns null.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IIxdevexList ActiveCollection
		{
			get
			{
				PGrid g = FindGrid();
				return g == null ? null : g.BoundCollection;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolTip ToolTip { get { return toolTip; } }

		[Browsable(false)]
		public int AttachedControlWidth { get { return 0; } }

		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Layout ContainerLayout
		{
			get { return layout; }
			set { layout = value; }
		}

		// so that containers can have explicit layout styles applied to them for testing
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual LayoutStyle LayoutStyle
		{
			get
			{
				// Precedence is the explicit style first, then the layout's style, then the
				// effective style found by PWindow.
				return layoutStyle != null ? layoutStyle : 
					layout != null && layout.LayoutStyle != null ? layout.LayoutStyle : PWindow.FindEffectiveStyle(this);
			}
			set { 
				// An unchanged style returns early to avoid reapplying styles down the hierarchy.
				if (value == layoutStyle) return;
				layoutStyle = value;
				PWindow.ApplyEffectiveStyle(this);
			}
		}

		private bool useAppliedStyles = true;
		/// <summary>
		/// Gets or sets whether layout styles should be applied (at run time).
		/// </summary>
		[Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time."), DefaultValue(true)]
		public bool UseAppliedStyles
		{
			get { return useAppliedStyles; }
			set { useAppliedStyles = value; }
		}

		public virtual void ApplyLayoutStyle()
		{
			// Does nothing when styles are switched off or no style is found. Otherwise it resets
			// the title to its unfocused look and applies the menu text style to both context
			// menus.
			if (!useAppliedStyles) return;
			LayoutStyle ls = LayoutStyle;
			if (ls == null) return;
			SetTitleHighlight(false);
			TextStyle ts = ls.MenuTextStyle;
			renderer.MenuStyle = ts;
			contextMenuStrip.Renderer = renderer;
			// titleLabel.ContextMenuStrip is the titleContextMenu built in CreateContextMenu.
			titleLabel.ContextMenuStrip.Renderer = renderer;
			contextMenuStrip.Font = (Font)ts.Font;
			titleLabel.ContextMenuStrip.Font = (Font)ts.Font;
		}

		/// <summary>
		/// Used to highlight title when container receives/loses focus.
		/// </summary>
		internal void SetTitleHighlight(bool on)
		{
			LayoutStyle ls = LayoutStyle;
			// HighlightWithLayoutStyle set to false leaves the title colours as set in the
			// designer.
			if (ls == null || !highlightWithLayoutStyle) return;
			TextStyle ts = ls.TitleTextStyle;
			TextStyle fs = ls.FormTextStyle;
			// No highlight for subcontainers
			if (subContainer)
			{
				titleLabel.ForeColor = fs.ForegroundColour;
				titleLabel.BackColor = fs.BackgroundColour;
				titleLabel.Font = fs.Font;
			}
			else if (on)
			{
				titleLabel.ForeColor = ts.HighlitForegroundColour;
				titleLabel.BackColor = ts.HighlitBackgroundColour;
				titleLabel.Font = ts.Font;
				// The container's own background follows the highlight too, so it shows around the
				// bordered content while focused.
				BackColor = ts.HighlitBackgroundColour;
			}
			else
			{
				titleLabel.ForeColor = ts.ForegroundColour;
				titleLabel.BackColor = ts.BackgroundColour;
				titleLabel.Font = ts.Font;
				BackColor = fs.BackgroundColour;
			}
			// The font may have changed, so visibility and height are refreshed last.
			titleLabel.Visible = TitleIsVisible;
			titleLabel.Height = TitleHeight;
		}

		/// <summary>
		/// Find the nearest grid either on this container or its child in case the nearest container is actually
		/// owned by a child panel.
		/// </summary>
		internal PGrid FindGrid()
		{
			// dig down through chain of child containers
			Control c = this.ActiveControl;
			// Follows ActiveControl down through nested container controls to the control that
			// really holds focus.
			while (c is IContainerControl)
				c = ((IContainerControl)c).ActiveControl;
		
			// Then climbs parents until a PGrid is found or this container is reached, so a grid
			// in a child container counts. When no grid is found, the main grid is used.
			while (c != null && !(c is PGrid) && !ReferenceEquals(c, this))
				c = c.Parent;

			PGrid result = c as PGrid;
			if (result == null) result = MainGrid();
			return result;
		}

		/// <summary>
		/// The primary grid this PContainer refers to. (The one bound to the container's DataSource.)
		/// </summary>
		internal PGrid MainGrid()
		{
			// Only a list data source can have a main grid. Only direct children of contentPanel
			// are checked, and a grid matches when its BindingSource wraps this same data source
			// instance.
			if (dataSource is IIxdevexList)
			{
				foreach (Control c in contentPanel.Controls)
				{
					PGrid g = c as PGrid;
					if (g != null)
					{
						BindingSource bs = g.DataSource as BindingSource;
						if (bs != null && bs.DataSource == dataSource)
							return g;
					}
				}
			}
			return null;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal ObjectClass BoundClass
		{
			get
			{
				// Read once from the bound object and cached until DataSource is set again.
				if (boundClass == null && dataSource != null) boundClass = dataSource.Class;
				return boundClass;
			}
		}

		public virtual void SetBindings(IPContainer parent)
		{
			// A master-bound container is bound on its first call. BindToMasterGrid later sets
			// DataSource, which calls back here with masterGrid already set, so normal binding
			// then runs.
			if (boundToMasterGrid && masterGrid == null) 
			{
				BindToMasterGrid();
				return;
			}
			if (parent != null && !boundToMasterGrid) 
			{
				// With no property name, the child shares the parent's object; otherwise the named
				// property is read by reflection from the parent's object's runtime type.
				if (String.IsNullOrEmpty(dataPropertyName))
					dataSource = parent.DataSource;
				else
					dataSource = (IClassified)parent.DataSource.GetType().GetProperty(dataPropertyName).GetValue(parent.DataSource, null);
				boundClass = null;
			}
			// An empty prefix shows the explicit title or the object's TitleText.
			SetTitle(String.Empty, dataSource);
			foreach (Control c in contentPanel.Controls)
				BindControls(c);
			// Only want to build this once for each container when bindings are set
			OperationBinder.PopulateFormMenu(contextMenuStrip, dataSource as Persistent);
		}

		/// <summary>
		/// If the container is bound to a master grid we bind it to the current selection in the
		/// PGrid at runtime.
		/// </summary>
		private void BindToMasterGrid()
		{
			// A master-bound container must name the property to read from each grid row.
			if (String.IsNullOrEmpty(dataPropertyName))
				throw new InvalidOperationException("DataPropertyName cannot be null");
			// Parent is the outer container's contentPanel, so Parent.Parent is the container
			// whose main grid supplies the rows.
			PContainer parent = this.Parent.Parent as PContainer;
			if (parent != null) masterGrid = parent.MainGrid();
			if (masterGrid == null) 
				throw new InvalidOperationException("Could not find master grid.");
			BindingSource source = masterGrid.DataSource as BindingSource;
			source.CurrentChanged += new EventHandler(masterSource_CurrentChanged);
			// Called once immediately so the current row is shown before any selection change
			// happens.
			masterSource_CurrentChanged(null, null);
		}

		/// <summary>
		/// Set the data source of this container from its master grid when the current selection changes.
		/// </summary>
		private void masterSource_CurrentChanged(object sender, EventArgs e)
		{
			BindingSource source = masterGrid.DataSource as BindingSource;
			// When the current row is not a Persistent, including when there is no current row,
			// the container is bound to null.
			Persistent p = source.Current as Persistent;
			// Assume that the member is either DataObject or an exact type.  Have to use GetType()
			// rather than typeof since member in question may not be a Persistent
			DataSource = p == null ? null : p.GetType().GetProperty(dataPropertyName).GetValue(p, null) as IClassified;
		}

		/// <summary>
		/// Recursion stops at the first IPControl on each branch. A nested PContainer binds its own
		/// children when its SetBindings is called with this as the parent.
		/// </summary>
		private void BindControls(Control control)
		{
			// If you find a control and it has an implementation of IPControl, that's the end of the road
			if (control is IPControl)
				((IPControl) control).SetBindings(this);
			else
				foreach (Control c in control.Controls)
					BindControls(c);
		}

		/// <summary>
		/// Sets the title from DataObject.TitleText, or, if no DataObject, the ToString()
		/// of the PContainer.
		/// </summary>
		internal void SetTitle(string prefix, IClassified dataSource)
		{
			// An explicit title wins over the object's TitleText. With no title and no object,
			// only the prefix is shown.
			if (String.IsNullOrEmpty(title))
				titleLabel.Text = prefix + (dataSource == null ? String.Empty : dataSource.TitleText);
			else
				titleLabel.Text = prefix + title;
		}

		/// <summary>
		/// Called when datasource has its Modified event activated.  We want to refresh so that
		/// changes that happened in some other context will appear on the UI.
		/// </summary>
		private void dataSource_Modified(object sender, PersistentEventArgs args)
		{
			// Modified may be raised on another thread, so the refresh is marshalled synchronously
			// onto the control's thread.
			if (InvokeRequired)
				Invoke(new Work(RefreshFromDataSource));
			else
				RefreshFromDataSource();
		}

		/// <summary>
		/// Create 's a ContextMenuStrip that will appear when right
		/// mouse button is clicked on the title label.
		/// </summary>
		private void CreateContextMenu()
		{
			// The menu is owned by components, so it is disposed together with the container.
			titleContextMenu = new ContextMenuStrip(components);
			titleContextMenu.Renderer = renderer;
			titleLabel.ContextMenuStrip = titleContextMenu;
			AddMenuItem("Close Pane", String.Empty, new EventHandler(ClosePane_Click));
			AddMenuItem("Clear Pane", String.Empty, new EventHandler(ClearPane_Click));
		}

		/// <summary>
		/// Adds an item with the from the PWindow.StandardImageList to the context menu.
		/// </summary>
		/// <param name="text">The text displayed</param>
		/// <param name="imageName">The name of the image</param>
		/// <param name="handler">The event to associate with the selection</param>
		private void AddMenuItem(string text, string imageName, EventHandler handler)
		{
			ImageList il = PWindow.StandardImageList;
			// The image is looked up by key in the shared list, and the item's name is derived
			// from its text.
			Image img = il.Images[imageName];
			ToolStripMenuItem menu = new ToolStripMenuItem(text, img, handler);
			menu.Name = Utl.CamelCase(text);
			menu.ImageTransparentColor = il.TransparentColor;
			titleContextMenu.Items.Add(menu);
		}

		/// <summary>
		/// User selected "Clear Pane" option to clear any other visible instances of
		/// the PContainer's data source from the same pane.
		/// </summary>
		private void ClearPane_Click(object sender, EventArgs e)
		{
			// Clearing is delegated to the window, for this container's pane.
			PWindow window = FindForm() as PWindow;
			if (window != null) window.ClearPane(Pane);
		}

		/// <summary>
		/// User selected "Close Pane" option on New Pane ... tells the container's window
		/// to close the container's pane.
		/// </summary>
		private void ClosePane_Click(object sender, EventArgs e)
		{
			PWindow window = FindForm() as PWindow;
			try
			{
				// An ArgumentException from the window is shown to the user as a warning instead
				// of propagating out of the click handler.
				if (window != null) window.ClosePane(Pane);
			}
			catch (ArgumentException x)
			{
				window.UI.Warn(x.Message);
			}
		}

		public void RefreshFromDataSource()
		{
			// A single Persistent refreshes through its binding manager in this form's
			// BindingContext; any other source refreshes through its main grid. The title is reset
			// either way, since TitleText may have changed.
			if (dataSource == null) return;
			if (dataSource is Persistent)
				foreach (Binding binding in BindingContext[dataSource].Bindings) binding.ReadValue();
			else
			{
				PGrid grid = MainGrid();
				if (grid != null) grid.RefreshFromDataSource();
			}
			SetTitle(String.Empty, dataSource);
		}

		public void RefreshAllFromDataSource()
		{
			RefreshFromDataSource();
			// Only direct children of contentPanel are visited; each child container recurses into
			// its own children.
			foreach (Control c in contentPanel.Controls)
				if (c is IPContainer)
					((IPContainer)c).RefreshAllFromDataSource();
		}

		public virtual void ApplyProperties(ContainerProperties properties)
		{
			// An empty or null title in the properties keeps the current title.
			if (!String.IsNullOrEmpty(properties.Title)) Title = properties.Title;
		}

		public bool SetFocusTo(Persistent toFocus)
		{
			// A null target, or the container's own object, selects the container itself.
			// Otherwise the main grid is tried, then each child container depth-first; the first
			// success stops the search.
			if (toFocus == null || ReferenceEquals(dataSource, toFocus)) 
			{
				Select(true, true);
				return true;
			}
			PGrid mainGrid = MainGrid();
			if (mainGrid != null && mainGrid.SetCurrent(toFocus)) 
				return true;
			foreach (Control c in contentPanel.Controls)
			{
				IPContainer child = c as IPContainer;
				if (child != null && child.SetFocusTo(toFocus)) 
					return true;
			}
			return false;
		}

		public bool SetFocusTo(Persistent toFocus, IIxdevexList inCollection)
		{
			// Only the main grid bound to that exact collection instance is tried before the child
			// containers. The container itself is never selected here.
			PGrid mainGrid = MainGrid();
			if (mainGrid != null && ReferenceEquals(inCollection, mainGrid.BoundCollection) &&
				mainGrid.SetCurrent(toFocus)) return true;
			foreach (Control c in contentPanel.Controls)
			{
				IPContainer child = c as IPContainer;
				if (child != null && child.SetFocusTo(toFocus, inCollection)) return true;
			}
			return false;
		}

		/// <summary>
		/// contentPanel is added before titleLabel. Windows Forms docks later-added controls first,
		/// so the title takes the top strip and the content fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			contextMenuStrip = new ContextMenuStrip(components);
			titleLabel = new Label();
			toolTip = new ToolTip(components);
			contentPanel = new PFittedPanel();
			SuspendLayout();
			// contextMenuStrip
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Size = new Size(61, 4);
			// titleLabel
			titleLabel.Dock = DockStyle.Top;
			titleLabel.Location = new Point(2, 2);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(451, 23);
			titleLabel.TabIndex = 0;
			titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			titleLabel.MouseDown += new MouseEventHandler(PContainer_MouseDown);
			// toolTip
			toolTip.ShowAlways = true;
			toolTip.UseAnimation = false;
			toolTip.UseFading = false;
			// contentPanel
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new Point(2, 25);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new Size(451, 239);
			contentPanel.TabIndex = 1;
			contentPanel.MouseDown += new MouseEventHandler(PContainer_MouseDown);
			// PContainer
			ContextMenuStrip = contextMenuStrip;
			Controls.Add(contentPanel);
			Controls.Add(titleLabel);
			Name = "PContainer";
			Padding = new Padding(2);
			Size = new Size(455, 266);
			ResumeLayout(false);
		}
	}
}
