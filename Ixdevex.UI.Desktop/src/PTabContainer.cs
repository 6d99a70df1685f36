/*
 * Hosts a tabbed Pane inside a PWindow, giving each tab-type child Pane its own PTabPage. It keeps
 * the tab strip, the Pane tree and the window's mapping in step. MapPane must run first, since
 * hosting, removal, drawing and drag-drop all use the pane and window it stores. When a style is
 * in effect, the tabs are owner-drawn from its title text style, and each closable tab gets a
 * close glyph that lights under the mouse. The mouse handlers share indexUnderMouse, dragRectangle
 * and currentHighlightIndex to tell apart a close, a select, a context-menu request and a tab
 * drag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Ixdevex.UI.Desktop
{
	public class PTabContainer : TabControl, IMappableContainer, Ixdevex.IStyled
	{
		/// <summary>
		/// ImageList must be set before the glyphs are read from it by name, and glyphSize from the
		/// plain glyph sizes both glyph states. components is created before CreateContextMenu so
		/// that the menu belongs to it.
		/// </summary>
		public PTabContainer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		    ImageList = PWindow.StandardImageList;
		    closeGlyph = ImageList.Images["CloseTab"];
		    closeSelectedGlyph = ImageList.Images["CloseTabSelected"];
		    glyphSize = closeGlyph.Size;

		    components = new Container();
		    HotTrack = false;
            renderer = new PToolStripRenderer();
		    CreateContextMenu();

		    ParentChanged += PTabContainer_ParentChanged;
		    Selected += PTabContainer_Selected;
		}

        /// <summary>
        /// Selecting a tab passes focus to the PContainer hosted in its page, when the page holds
        /// one.
        /// </summary>
        private void PTabContainer_Selected(object sender, TabControlEventArgs e)
        {
            PTabPage page = (PTabPage)e.TabPage;
            PContainer container = page.PContainer as PContainer;
            if (container != null)
                container.Select();
        }

        /// <summary>
        /// The effective style is applied only once the control has a parent.
        /// </summary>
        private void PTabContainer_ParentChanged(object sender, EventArgs e)
        {
            if (Parent != null) 
                PWindow.ApplyEffectiveStyle(this);
        }
 
		#region Component Designer generated code
		/// <summary>
		/// Disposing components also disposes the context menu created in it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{ 
			SuspendLayout();
			// 
			// tabControl
			// 
			AllowDrop = true;
			Dock = System.Windows.Forms.DockStyle.Fill;
			Margin = new Padding(0);
			Multiline = true;
			Padding = new System.Drawing.Point(0, 0);
			ShowToolTips = true;
			ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// The page area spans the full width from the bottom of the tab strip down to the
        /// control's bottom edge, instead of the inset base rectangle.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Rectangle DisplayRectangle
		{
			get
			{
				int top = base.DisplayRectangle.Top;
				return new Rectangle(0, top, Width, Height - top);
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Pane Pane
        {
            get { return pane; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public LayoutStyle LayoutStyle
        {
            // An unset style falls back to PWindow.FindEffectiveStyle for this control. Assigning
            // the current value again does nothing; any other value is applied at once.
            get { return layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this); }
            set
            {
                if (value == layoutStyle) return;
                layoutStyle = value;
                PWindow.ApplyEffectiveStyle(this);
            }
        }

        [DefaultValue(true)]
        [Description("Indicates whether layout styles should be applied to this container at run time.")]
        [Category("Layout")]
        public bool UseAppliedStyles
        {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

        /// <summary>
        /// Does nothing when applied styles are off or no style is found. Otherwise the form text
        /// style sets the font, and the menu text style sets the context menu's renderer and font.
        /// </summary>
        public void ApplyLayoutStyle()
        {
            if (!useAppliedStyles) return;

            effectiveStyle = LayoutStyle;
            if (effectiveStyle == null) return;
            // The tabs are drawn here only in a style; without one the control draws its own
            DrawMode = TabDrawMode.OwnerDrawFixed;

            TextStyle ts = effectiveStyle.FormTextStyle;
            Font = (Font)ts.Font;

            TextStyle mts = effectiveStyle.MenuTextStyle;
            renderer.MenuStyle = mts;
            contextMenu.Renderer = renderer;
            contextMenu.Font = (Font)mts.Font;

            // Clears the visible surface once to the background colour; later tab painting goes
            // through OnDrawItem.
            Graphics graphics = CreateGraphics();
            graphics.Clear((Color)ts.BackgroundColour);
            graphics.Dispose();
        }

        /// <summary>
        /// The pane and window are stored first because CreateHostFor maps each page through
        /// window. The pane needs at least one child, and its first child must be a tab pane, or
        /// ArgumentException is thrown. Children of other types get no tab.
        /// </summary>
        public void MapPane(Pane pane, PWindow window)
        {
            this.pane = pane;
            this.window = window;
            ApplyLayoutStyle();
            Dock = DockStyle.Fill;

            if (pane.PanesCount <= 0 || pane.Panes[0].PaneType != PaneType.Tab)
                throw new ArgumentException("Pane invalid for tab container");
            foreach (Pane childPane in pane.Panes)
            {
                if (childPane.PaneType == PaneType.Tab)
                    CreateHostFor(childPane);
            }
        }

        /// <summary>
        /// The page is in TabPages before window.MapPane is called with the child and that page as
        /// host.
        /// </summary>
        public void CreateHostFor(Pane child)
        {
            PTabPage tabPage = new PTabPage(child);
            TabPages.Add(tabPage);
            window.MapPane(child, tabPage);
        }

        /// <summary>
        /// When this removes the last tab, the window marks this container's pane empty and the
        /// container disposes itself, so it must not be used afterwards.
        /// </summary>
        public void RemoveHostFor(Pane child, Control host)
        {
            window.UnMapPane(child);
            TabPages.Remove((PTabPage)host);
            host.Dispose();
            if (TabCount == 0)
            {
                window.SetPaneEmpty(Pane);
                Dispose();
            }
        }

		/// <summary>
		/// indexUnderMouse comes from the last move with no button held, so a box is recorded only
		/// for a press over a tab. The box is DragSize centred on the press: with a 4x4 drag size,
		/// a press at (50,10) gives a box at (48,8). OnMouseMove starts a drag once the pointer
		/// leaves the box.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
            if (indexUnderMouse >= 0)
            {
                Size dragSize = SystemInformation.DragSize;
                Size dragMargin = new Size(dragSize.Width / 2, dragSize.Height / 2);
                dragRectangle = new Rectangle(e.Location - dragMargin, dragSize);
            }
            base.OnMouseDown(e);
		}

        /// <summary>
        /// Clearing the box on release keeps a later move from starting a drag.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragRectangle = Rectangle.Empty;
            base.OnMouseUp(e);
        }

		/// <summary>
		/// A left click on a close glyph removes that tab. Any other click on a tab selects it and
		/// focuses its first control, and a right click also opens the context menu. Resetting
		/// indexUnderMouse keeps the click from being reused before the next buttonless move.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
		    MouseButtons button = e.Button;
            if (indexUnderMouse >= 0)
            {
                PTabPage tabPage = (PTabPage)TabPages[indexUnderMouse];
                if (button == MouseButtons.Left && CloseGlyphRectangle(indexUnderMouse).Contains(e.Location))
                    RemoveTab(indexUnderMouse);
                else
                {
                    SelectTab(indexUnderMouse);
                    if (tabPage.Controls.Count > 0)
                        tabPage.Controls[0].Select();
                    if (button == MouseButtons.Right)
                    {
                        bool multipleTabs = TabPages.Count > 1;
                        Pane pane = tabPage.Pane;
                        // These keys must match the names AddMenuItem builds with Utl.CamelCase
                        // from each item's text.
                        contextMenu.Items["closeTab"].Enabled = pane != null && pane.Closable;
                        contextMenu.Items["clearTab"].Enabled = pane != null && pane.Content != null;
                        contextMenu.Items["closeAllButThis"].Enabled = pane != null && multipleTabs;
                        contextMenu.Show(this, e.Location);
                    }
                    indexUnderMouse = -1;
                }
            }
		    base.OnMouseClick(e);
		}

		/// <summary>
		/// With the left button held and the pointer outside the drag box, the hovered page is
		/// dragged as move data, and a completed move clears the drag state. With no button held,
		/// the hovered index is refreshed and only the changed close glyphs are redrawn.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Left && dragRectangle != Rectangle.Empty && !dragRectangle.Contains(e.Location))
            {
                DragDropEffects result = DoDragDrop(TabPages[indexUnderMouse], DragDropEffects.Move);
                if (result == DragDropEffects.Move)
                {
                    indexUnderMouse = -1;
                    dragRectangle = Rectangle.Empty;
                }
            }
            if (e.Button == MouseButtons.None)
            {
                indexUnderMouse = IndexAtPoint(e.Location);
                // This is the hovered tab only while the pointer is on its close glyph, else -1;
                // hovering the text of tab 2 gives -1.
                int highlitIndex = indexUnderMouse < 0
                                   ? indexUnderMouse
                                   : CloseGlyphRectangle(indexUnderMouse).Contains(e.Location)
                                       ? indexUnderMouse 
                                       : -1;

                // One Graphics is created only when needed, shared by both redraws, then disposed.
                Graphics graphics = null;
                if (currentHighlightIndex != highlitIndex)
                {
                    if (currentHighlightIndex >= 0)
                    {
                        graphics = CreateGraphics();
                        DrawCloseGlyph(graphics, currentHighlightIndex, false);
                        currentHighlightIndex = -1;
                    }
                    if (highlitIndex >= 0)
                    {
                        if (graphics == null) graphics = CreateGraphics();
                        DrawCloseGlyph(graphics, highlitIndex, true);
                        currentHighlightIndex = highlitIndex;
                    }
                }
                if (graphics != null) graphics.Dispose();
            }
			base.OnMouseMove(e);
		}

        /// <summary>
        /// No move event arrives after the pointer leaves, so any lit glyph is unlit here.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (currentHighlightIndex >= 0)
            {
                Graphics graphics = CreateGraphics();
                DrawCloseGlyph(graphics, currentHighlightIndex, false);
                currentHighlightIndex = -1;
                graphics.Dispose();
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Only a dragged PTabPage is accepted, whether it comes from this container or another
        /// PTabContainer.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(PTabPage)))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
            base.OnDragOver(e);
        }

        /// <summary>
        /// Moves the dropped page from its source container to the tab under the drop point, or to
        /// the end when over no tab, then moves its Pane in the tree to match. A source left with
        /// no tabs is marked empty and disposed.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(PTabPage)))
            {
                PTabPage tabPage = (PTabPage)e.Data.GetData(typeof(PTabPage));
                PTabContainer container = (PTabContainer)tabPage.Parent;
                Point point = PointToClient(new Point(e.X, e.Y));
                int index = IndexAtPoint(point);
                container.TabPages.Remove(tabPage);
                if (index >= 0 && index < TabCount)
                    TabPages.Insert(index, tabPage);
                else
                    TabPages.Add(tabPage);
                SelectTab(tabPage);
                tabPage.Select();
                Pane draggedPane = tabPage.Pane;
                if (draggedPane != null)
                {
                    // With 3 child panes, a drop on tab 1 passes 1, and a drop past the tabs
                    // passes -1.
                    int pindex = index < pane.PanesCount ? index : -1; 
                    draggedPane.Move("Panes", pane, "Panes", pindex);
                }
                if (container.TabCount == 0)
                {
                    window.SetPaneEmpty(container.Pane);
                    container.Dispose();
                }
            }
            base.OnDragDrop(e);
        }

        /// <summary>
        /// Out-of-range indexes and panes that are not closable are ignored. Removal goes through
        /// window.RemovePane, and the stale hover and highlight indexes are cleared afterwards.
        /// </summary>
        private void RemoveTab(int index)
        {
            if (index < 0 || index >= TabCount) return;
            Pane childPane = ((PTabPage)TabPages[index]).Pane;
            if (childPane != null && childPane.Closable)
            {
                window.RemovePane(childPane);
                if (currentHighlightIndex == index)
                    currentHighlightIndex = -1;
                if (indexUnderMouse == index)
                    indexUnderMouse = -1;
            }
        }

	    /// <summary>
	    /// Only the draw call for the selected tab is acted on, and that call repaints the whole
	    /// strip.
	    /// </summary>
	    protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) != 0)
                DrawAllTabs(e.Index, e.Graphics);
        }

	    internal void DrawTab(PTabPage tabPage)
	    {
	        for (int index = 0; index < TabCount; index++)
                if (TabPages[index] == tabPage)
                {
                    DrawTab(index);
                    break;
                }
	    }

        /// <summary>
        /// The selected tab is drawn last so that it lies over its neighbours.
        /// </summary>
        private void DrawAllTabs(int selectedIndex, Graphics graphics)
        {
            using (Brush backgroundBrush = new SolidBrush(effectiveStyle.FormTextStyle.BackgroundColour))
                graphics.FillRectangle(backgroundBrush, ClientRectangle);
            for (int index = TabCount - 1; index >= 0; index--)
                if (index != selectedIndex)
                    DrawTab(index);
            DrawTab(selectedIndex);
        }

        /// <summary>
        /// The rectangle grows 2 pixels down, and the text starts 4 pixels in, centred vertically.
        /// For example, a 20-high tab at top 2 with 14-high text places the text top at 2 + 23/2 -
        /// 7 = 6.
        /// </summary>
        private void DrawTab(int index)
        {
            if (index >= TabCount || index < 0 || effectiveStyle == null) return;
            bool selected = index == SelectedIndex;
            TextStyle style = effectiveStyle.TitleTextStyle;
            Color backgroundColour = BackgroundColour(index);
            Brush backgroundBrush = new SolidBrush(backgroundColour);
            Brush foreBrush = selected
                                  ? new SolidBrush(style.HighlitForegroundColour)
                                  : new SolidBrush(style.ForegroundColour);
            Rectangle rect = GetTabRect(index);
            rect.Height += 2;
            PointF location = new PointF(rect.Left + 4, rect.Top + (rect.Height + 1)/2 - style.TextHeight()/2);
            Font font = (Font)style.Font;
            Graphics graphics = CreateGraphics();
            graphics.FillRectangle(backgroundBrush, rect);
            graphics.DrawString(TabPages[index].Text, font, foreBrush, location);
            DrawCloseGlyph(graphics, index, false);
            graphics.Dispose();
            backgroundBrush.Dispose();
            foreBrush.Dispose();
        }

        /// <summary>
        /// The highlight background goes only to the selected tab, and only while the selected
        /// page's pane is the window's active pane.
        /// </summary>
        private Color BackgroundColour(int index)
        {
            bool selected = SelectedIndex == index;
            PTabPage page = SelectedTab as PTabPage;
            Pane pane = page != null ? page.Pane : null;
            bool selectedPane = pane != null && pane == window.ActivePane;
            return selected && selectedPane 
                ? effectiveStyle.TitleTextStyle.HighlitBackgroundColour
                : effectiveStyle.TitleTextStyle.BackgroundColour;
        }

        /// <summary>
        /// A glyph is drawn only for closable panes while a style is in effect. The area is
        /// refilled first so the lit and plain images do not overlap.
        /// </summary>
        private void DrawCloseGlyph(Graphics graphics, int index, bool highlit)
        {
            Pane pane = ((PTabPage)TabPages[index]).Pane;
            if (pane != null && pane.Closable && effectiveStyle != null)
            {
                Image glyph = highlit ? closeSelectedGlyph : closeGlyph;
                Rectangle rect = CloseGlyphRectangle(index);
                using (Brush brush = new SolidBrush(BackgroundColour(index)))
                    graphics.FillRectangle(brush, rect);
                graphics.DrawImage(glyph, rect);
            }
        }

        /// <summary>
        /// Returns the first tab whose rectangle holds the point, or -1.
        /// </summary>
        private int IndexAtPoint(Point point)
        {
            for (int index = 0; index < TabPages.Count; index++)
            {
                if (GetTabRect(index).Contains(point))
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// For example, a tab spanning x 0 to 100 and y 2 to 22 with a 16x16 glyph puts the glyph
        /// at (100-16-4, 2+10-8) = (80, 4).
        /// </summary>
        private Rectangle CloseGlyphRectangle(int index)
        {
            Rectangle rect = GetTabRect(index);
            Point point = new Point(rect.Right - glyphSize.Width - 4, rect.Top + (rect.Height + 1) / 2 - glyphSize.Height / 2);
            return new Rectangle(point, glyphSize);
        }

        private void CreateContextMenu()
        {
            contextMenu = new ContextMenuStrip(components);
            contextMenu.Renderer = renderer;
            AddMenuItem("Close Tab", "Close", CloseTab_Click);
            AddMenuItem("Close All But This", "", CloseAllButThis_Click);
            AddMenuSeparator();
            AddMenuItem("Clear Tab", "", ClearTab_Click);
        }

        /// <summary>
        /// The item Name built here is what OnMouseClick looks items up by.
        /// </summary>
        private void AddMenuItem(string text, string imageName, EventHandler handler)
        {
            Image image = ImageList.Images[imageName];
            ToolStripMenuItem item = new ToolStripMenuItem(text, image, handler);
            item.Name = Utl.CamelCase(text);
            item.ImageTransparentColor = ImageList.TransparentColor;
            contextMenu.Items.Add(item);
        }

        private void AddMenuSeparator()
        {
            contextMenu.Items.Add("-");
        }

        private void CloseTab_Click(object sender, EventArgs e)
        {
            RemoveTab(SelectedIndex);
        }

        /// <summary>
        /// Removal runs from last to first so that removals do not shift indexes still to visit.
        /// Tabs whose panes are not closable remain.
        /// </summary>
        private void CloseAllButThis_Click(object sender, EventArgs e)
        {
            TabPage keep = SelectedTab;
            for (int i = TabPages.Count - 1; i >= 0; i--)
                if (TabPages[i] != keep) RemoveTab(i);
        }

        private void ClearTab_Click(object sender, EventArgs e)
        {
            PTabPage tabPage = SelectedTab as PTabPage;
            if (tabPage != null && tabPage.Pane != null)
                window.ClearPane(tabPage.Pane);
        }

        public int PaneSize(PaneType panetype)
        {
            return 0;
        }

	    private Pane pane;
        private ContextMenuStrip contextMenu;
		private IContainer components = null;
	    /// <summary>
	    /// Set to -1 when no tab is under the pointer.
	    /// </summary>
	    private int indexUnderMouse = -1;
	    private PWindow window;
        private Image closeGlyph;
        private Image closeSelectedGlyph;
        private Size glyphSize;
        private int currentHighlightIndex = -1;
        /// <summary>
        /// Rectangle.Empty means no press is waiting to become a drag.
        /// </summary>
        private Rectangle dragRectangle = Rectangle.Empty;
        private LayoutStyle layoutStyle;
        /// <summary>
        /// Null until ApplyLayoutStyle finds a style, and while it is null DrawTab and
        /// DrawCloseGlyph draw nothing.
        /// </summary>
        private LayoutStyle effectiveStyle;
        private PToolStripRenderer renderer;
        private bool useAppliedStyles = true;
	}
}
