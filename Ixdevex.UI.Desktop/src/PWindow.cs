using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Ixdevex.UI.Desktop.Properties;
using Ixdevex.Util;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// PWindow is the Windows Form which serves as a universal window for applications.
	/// </summary>
	public class PWindow : Form, IPWindow, IStatusTarget, IStyled
	{
		#region Local fields
		Workspace workspace;
		Dictionary<string, Pane> nameToPane;
		Dictionary<Pane, Control> paneToHost;
		Dictionary<IClassified, IPContainer> contentToContainer;
		DesktopUserInterface ui;
		bool modal;
		PStatusStrip statusStrip;
		LayoutStyle layoutStyle;
		IPContainer activeContainer;
		Pane activePane;
		Pane highlitPane;
		int windowNumber;
		BackStack backStack;
		static ImageList standardImageList;
		static PWindow lastActive;
		private string status;
		private static int lastNameAllocated = -1;
		#endregion

		#region Constructors
		protected PWindow()
			: this(null, true)
		{
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) Application.Idle -= Application_Idle;
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 364);
            this.Name = "PWindow";
            this.ResumeLayout(false);
        }
        #endregion

		internal PWindow(DesktopUserInterface ui, bool modal)
		{
			this.ui = ui;
			this.modal = modal;
			backStack = new BackStack(this);
			InitializeComponent();

			nameToPane = new Dictionary<string, Pane>();
			paneToHost = new Dictionary<Pane, Control>();
			contentToContainer = new Dictionary<IClassified, IPContainer>();
			if (!modal) FormClosed += new FormClosedEventHandler(PWindow_FormClosed);
			if (ui != null && ui.Session != null)
			{
				Package pack = ui.Session.RunningPackage;
				this.layoutStyle = (pack == null)
					? null
					: pack.DefaultLayoutStyle;

				Application.Idle += Application_Idle;
				this.Resize += PWindow_Resize;
			}
		}
		#endregion

		#region Public properties
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int WindowNumber
		{
			get { return windowNumber; }
			internal set { windowNumber = value; }
		}

		#endregion

		#region Event handlers
		private void Application_Idle(object sender, EventArgs e)
		{
			HighlightPane(this.ActivePane);
		}

		private void PWindow_Resize(object sender, EventArgs e)
		{
			this.HighlightPane(null);
		}

		private void PWindow_FormClosed(object sender, FormClosedEventArgs e)
		{
			ui.WindowClosed(this);
			Application.ExitThread();
		}

		protected override void OnActivated(EventArgs e)
		{
			lastActive = this;
			if (!modal) ui.SetMainWindow(this);
			base.OnActivated(e);
		}
		#endregion

		#region Interface properties
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal static PWindow LastActive
		{
			get { return lastActive; }
			set { lastActive = value; }
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LayoutStyle LayoutStyle
		{
			get { return this.layoutStyle; }
			set
			{
				if (value == this.layoutStyle) return;
				this.layoutStyle = value;
				ApplyEffectiveStyle(this);
			}
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseAppliedStyles
		{
			get { return false; }
			set { }
		}

		//Interface IPWindow
		public virtual void ApplyLayoutStyle()
		{
		}
		#endregion

		#region Interface methods
		internal static LayoutStyle FindEffectiveStyle(Control control)
		{
			do
			{
				control = control.Parent;
			} while (control != null && !(control is IStyled));
			return control == null ? null : ((IStyled)control).LayoutStyle;
		}

		internal static void ApplyEffectiveStyle(Control control)
		{
			if (control is IStyled) ((IStyled)control).ApplyLayoutStyle();
			if (control.Controls.Count > 0)
			{
				control.SuspendLayout();
				foreach (System.Windows.Forms.Control underControl in control.Controls)
					ApplyEffectiveStyle(underControl);
				control.ResumeLayout();
			}
		}
		#endregion

		#region Interface IPWindow : properties

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Workspace Workspace
		{
			get { return this.GetWorkspace(); }
			set { this.SetWorkspace(value); }
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPContainer ActiveContainer
		{
			get { return this.activeContainer; }
			internal set { this.activeContainer = value; }
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Pane ActivePane
		{
			get { return this.activePane; }
			set { this.activePane = value; }
		}

		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal virtual System.Windows.Forms.Control RootHost
		{
			get { return this; }
		}

		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal PStatusStrip StatusStrip
		{
			get { return statusStrip; }
			set { statusStrip = value; }
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DesktopUserInterface UI
		{
			get { return this.ui; }
			internal set { this.ui = value; }
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UserInterface UserInterface
		{
			get { return ui; }
		}

		//Interface IPWindow
		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BackStack BackStack
		{
			get { return this.backStack; }
		}
		#endregion
		
		#region Interface IPWindow : methods
		
		private Workspace GetWorkspace()
		{
			workspace.RootPane.CallTree(new CallTreeData(new TreeCallContained(SaveSizes), new object[0]));
			workspace.DefaultSize = RootHost.ClientSize;
			workspace.LayoutStyle = this.LayoutStyle;

			return workspace;
		}

		private bool SaveSizes(IClassified target, int slot, CallTreeData callTreeData)
		{
			Pane pane = target as Pane;
			if (pane != null && pane.PaneType.IsSplit)
			{
				Control host = paneToHost[pane];
				Control parent = host.Parent;    // a three-way split hosts its panes in inner SplitContainers
				while (parent != null && !(parent is IMappableContainer)) parent = parent.Parent;
				IMappableContainer split = parent as IMappableContainer;
				if (split != null)
				{
					pane.PaneSize = split.PaneSize(pane.PaneType);
					pane.SizeIsPercent = false;
				}
			}
			return true;
		}

		private bool TakeContent(IClassified target, int slot, CallTreeData callTreeData)
		{
			Pane pane = target as Pane, shown;
			if (pane != null && pane.Content == null && nameToPane.TryGetValue(pane.Name, out shown))
			{
				pane.Content = shown.Content;
				pane.Layout = shown.Layout;
			}
			return true;
		}

		private void SetWorkspace(Workspace newWorkspace)
		{
			if (InvokeRequired)
			{
				Invoke(new Work<Workspace>(SetWorkspace), new object[] { newWorkspace });
				return;
			}

			activeContainer = null;
			HighlightPane(null);

			if (newWorkspace.IsPersisted) newWorkspace = newWorkspace.DeepClone();
			if (workspace != null)
			{
				// a stored workspace keeps no content: each pane shows what the pane of its name showed
				newWorkspace.RootPane.CallTree(new CallTreeData(new TreeCallContained(TakeContent), new object[0]));
				foreach (Control control in RootHost.Controls) control.Dispose();
				RootHost.Controls.Clear();
				nameToPane.Clear();
				paneToHost.Clear();
				contentToContainer.Clear();
			}

			workspace = newWorkspace;
			RootHost.ClientSize = newWorkspace.DefaultSize;
			if (newWorkspace.LayoutStyle != null) this.LayoutStyle = newWorkspace.LayoutStyle;
			// Temporary control to avoid display flicker
			//
			Panel markTemp = new Panel();
			if (this.layoutStyle != null) markTemp.BackColor = (Color)this.layoutStyle.FormTextStyle.BackgroundColour;
			markTemp.Dock = DockStyle.Fill;
			RootHost.Controls.Add(markTemp);
			markTemp.BringToFront();
			MapPane(workspace.RootPane, RootHost);
			RootHost.Controls.Remove(markTemp);             //PDesign
		}

		internal void MapPane(Pane pane, Control host)
		{
			// Marshal call to MapPane() to the right thread (because we may have control updates
			//	cascading right down to the leaf).
			//
			if (this.InvokeRequired)
			{
				this.Invoke(new Work<Pane, Control>(MapPane), new object[] { pane, host });
				return;
			}

			SetMappings(pane, host);
			int paneCount = pane.PanesCount;
			if (paneCount == 0)
			{
				ShowPaneContent(pane);
			}
			else
			{
				PaneType paneType = pane.Panes[0].PaneType;
				IMappableContainer container = null;
				if (paneType.IsSplit)
				{
					if (paneCount == 2) container = new PSplitContainer();
					else if (paneCount == 3) container = new PTwoSplitContainer();
				}
				else if (paneType == PaneType.Tab)
					container = new PTabContainer();

				host.Controls.Add((Control)container);
				container.MapPane(pane, this);
			}
		}

		internal void UnMapPane(Pane pane)
		{
			foreach (Pane child in pane.Panes)
				UnMapPane(child);
			nameToPane.Remove(pane.Name);
			paneToHost.Remove(pane);
			IClassified content = pane.Content;
			if (content != null) contentToContainer.Remove(content);
		}

		private void SetMappings(Pane pane, Control host)
		{
			nameToPane[pane.Name] = pane;
			paneToHost[pane] = host;
		}

		//Interface IPWindow
		public string AddTab(string parentPaneName)
		{
			// Naming is not thread safe, but:
			//	there are other issues here so it's not worth doing anything
			//	about now.
			//
			string tabPaneName = NewPaneName();
			AddTab(parentPaneName, tabPaneName);
			return tabPaneName;
		}

		//Interface IPWindow
		public void AddTab(string parentPaneName, string newPaneName)
		{
			if (this.InvokeRequired)
			{
				Invoke(new Work<string, string>(AddTab), new object[] { parentPaneName, newPaneName });
				return;
			}

			Pane parentPane;
			//
			//	First up, do stuff at the document level until we have to touch the screen
			//
			if (String.IsNullOrEmpty(parentPaneName))
				parentPane = this.ActivePane;
			else
				this.nameToPane.TryGetValue(parentPaneName, out parentPane);
			if (parentPane == null)
				throw new ArgumentException("No pane could be found to add a tab to");
			if (nameToPane.ContainsKey(newPaneName))
				throw new ArgumentException("Name supplied for new pane is already used");

			Control parentControl = paneToHost[parentPane];
			PTabContainer tabControl = null;
			// Tab in tab means peeling back to the outer tab control
			//
			if (parentControl is PTabPage)
			{
				tabControl = (PTabContainer)parentControl.Parent;
				parentControl = tabControl.Parent;
				parentPane = parentPane.Parent as Pane;         // guaranteed because we have a tab
																// control parent that wraps the panel
			}
			else if (parentControl.Controls.Count > 0)
			{
				// Do we add this tab to an existing tab page control?
				// ... or start a tab page control at the top with the existing
				//   pane content being tab 1. ???
				//
				Control control = parentControl.Controls[0];
				if (control is PTabContainer)
					tabControl = (PTabContainer)control;
				else if (control is PEmptyContainer)
					parentControl.Controls.Clear();
				else
					throw new ArgumentException("Cannot add tab to non tabbed pane");
			}
			bool reMapParentPane = (tabControl == null);
			if (reMapParentPane)
			{
				tabControl = new PTabContainer();
				parentControl.Controls.Add(tabControl);
			}

			Pane newPane = CreatePane(newPaneName, PaneType.Tab);
			parentPane.Panes.Add(newPane);

			if (reMapParentPane)
				tabControl.MapPane(parentPane, this);
			else
				tabControl.CreateHostFor(newPane);

			SetFocus(newPane.Name);
		}
		
		//Interface IPWindow
		public string SplitPane(string originalPaneName, PaneType emptyPaneType)
		{
			// Naming is not thread safe, but:
			//	there are other issues here so it's not worth doing anything
			//	about now.
			//
			string emptyPaneName = this.NewPaneName();
			string replacementPaneName = NewPaneName();
			this.SplitPane(originalPaneName, replacementPaneName, emptyPaneName, emptyPaneType);
			return emptyPaneName;                           //		return the pane that the
															//		  program should remap
		}

		//Interface IPWindow
		public void SplitPane(string originalPaneName,
							  string replacementPaneName,
							  string emptyPaneName,
							  PaneType emptyPaneType)
		{
			if (this.InvokeRequired)
			{
				Invoke(new Work<string, string, string, PaneType>(SplitPane),
					   new object[] { originalPaneName, replacementPaneName, emptyPaneName, emptyPaneType });
				return;
			}

			HighlightPane(null);
			Pane originalPane;
			//
			//	First up, do stuff at the document level until we have to touch the screen
			//
			if (String.IsNullOrEmpty(originalPaneName))
				originalPane = this.ActivePane;
			else
				this.nameToPane.TryGetValue(originalPaneName, out originalPane);
			if (originalPane == null)
				throw new ArgumentException("No pane could be found to split");
			if (!originalPane.Splittable)
				throw new ArgumentException("Specified original pane is not splittable");
			if (nameToPane.ContainsKey(replacementPaneName))
				throw new ArgumentException("Name supplied for replacement pane is already used");
			if (nameToPane.ContainsKey(emptyPaneName))
				throw new ArgumentException("Name supplied for empty pane is already used");

			if (originalPane.Parent is Workspace)
				throw new ArgumentException("A workspace root pane cannot be split");

			Control originalHost = paneToHost[originalPane];
			Control originalContainer = originalHost.Controls.Count == 0
				? null
				: originalHost.Controls[0];
			// The scheme is that: after the split, the original pane is the one that gets
			// 'emptied'.  Accordingly, the original.PaneType is changed to an 'empty' one here.
			//
			IndexedList<Pane> originalParentPanes = ((Pane)originalPane.Parent).Panes;
			originalHost.SuspendLayout();
			originalHost.Controls.Remove(originalContainer);
			Pane replacementPane = CreatePane(replacementPaneName, originalPane.PaneType);
			originalParentPanes.Add(replacementPane);
			PSplitContainer splitContainer = new PSplitContainer();
			splitContainer.SuspendLayout();
			splitContainer.Orientation = emptyPaneType.IsVertical
				? Orientation.Vertical
				: Orientation.Horizontal;
			splitContainer.Dock = DockStyle.Fill;
			originalHost.Controls.Add(splitContainer);
			SetMappings(replacementPane, originalHost);
			Pane newEmptyPane = CreatePane(emptyPaneName, emptyPaneType);           // emptyPane is an empty pane of the
																					// specified split direction/type

			// These lines build the sub-tree to show in the new split container panes.  Pane1/Pane2
			// is chosen based on the direction that the split is being requested.
			//
			originalPane.PaneType = emptyPaneType.Opposite;
			if (emptyPaneType.IsTopOrLeft)
			{
				replacementPane.Panes.Add(newEmptyPane);
				MapPane(newEmptyPane, splitContainer.Panel1);
				originalPane.Move("Panes", replacementPane, "Panes");
				splitContainer.Panel2.Controls.Add(originalContainer);
				SetMappings(originalPane, splitContainer.Panel2);
			}
			else
			{
				// Move the original pane to be the content of the 'replacement'' pane
				//
				originalPane.Move("Panes", replacementPane, "Panes");
				splitContainer.Panel1.Controls.Add(originalContainer);
				SetMappings(originalPane, splitContainer.Panel1);
				// Set the new blank pane into the placed new split container
				//
				replacementPane.Panes.Add(newEmptyPane);
				MapPane(newEmptyPane, splitContainer.Panel2);
			}
			
			// Allow the re-structured display to lay itself out correctly
			//
			originalHost.ResumeLayout();
			splitContainer.ResumeLayout();

			SetFocus(originalPane.Name);
		}

		internal void ClosePane(Pane paneToClose)
		{
			if (InvokeRequired)
			{
				Invoke(new Work<Pane>(ClosePane), new object[] { paneToClose });
				return;
			}

			HighlightPane(null);
			if (paneToClose == null)
				throw new ArgumentException("No pane could be found to close");
			if (!paneToClose.Closable)
				throw new ArgumentException("This pane is not closable");
			if (paneToClose.Parent is Workspace)
				throw new ArgumentException("A workspace root pane cannot be closed");
			if (paneToClose.PanesCount > 0)
				throw new ArgumentException("Cannot close a pane that contains other panes");
			// Get rid of the contents (prepping for back button)
			//
			ClearPane(paneToClose);
			// Remove the admin for this pane.  Note that we leave this paneToClose assigned to its
			//	container in preparation for the possibilty that the back button is pressed.  When
			//	(and not unless) backbutton is pushed/pressed/clicked/whatever then this pane is
			//	brought back into the fray with its Content and Layout (now set to the 'back',
			//	previous one).
			//
			nameToPane.Remove(paneToClose.Name);
			paneToHost.Remove(paneToClose);
			Pane parentPane = (Pane)paneToClose.Parent;
			Control parentHost = paneToHost[parentPane];
			IndexedList<Pane> siblings = parentPane.Panes;
			Pane siblingPane = siblings[0] == paneToClose ? siblings[1] : siblings[0];
			Control siblingHost = paneToHost[siblingPane];
			Control siblingContainer = siblingHost.Controls.Count == 0
				? null
				: siblingHost.Controls[0];
			siblingHost.Controls.Clear();					// This control would otherwise get recycled
															// In spite of the next 'Add()' because C#
															// control Add() preserves the Parent.
			Control removedSplit = parentHost.Controls.Count == 0
				? null
				: parentHost.Controls[0];
			parentHost.Controls.Clear();
			if (removedSplit != null) removedSplit.Dispose();
			parentHost.Controls.Add(siblingContainer);
			Pane grandParentPane = (Pane)parentPane.Parent;
			siblingPane.Move("Panes", grandParentPane, "Panes");
			grandParentPane.Panes.Remove(parentPane);
			nameToPane.Remove(parentPane.Name);
			paneToHost.Remove(parentPane);
			paneToHost[siblingPane] = parentHost;
			SetFocus(siblingPane.Name);
		}

		private Pane CreatePane(string name, PaneType type)
		{
			return new Pane
			{
				Name = name,
				Closable = true,
				// tabs are not considered splittable
				//
				Splittable = type != PaneType.Tab,
				PaneType = type,
				Declared = false
			};
		}

		//Interface IPWindow
		public void RemovePane(string paneName)
		{
			Pane pane;
			if (!nameToPane.TryGetValue(paneName, out pane))
				throw new ArgumentException("Pane with given name not found");
			RemovePane(pane);
		}

		internal void RemovePane(Pane pane)
		{
			if (InvokeRequired)
			{
				Invoke(new Work<Pane>(RemovePane), new object[] { pane });
				return;
			}

			Pane parent = pane.Parent as Pane;
			if (parent == null) throw new InvalidOperationException("Cannot remove pane from its parent");
			Control parentHost = paneToHost[parent];
			IMappableContainer mappableContainer = parentHost.Controls[0] as IMappableContainer;

			HighlightPane(null);
			parent.Panes.Remove(pane);
			Control host = paneToHost[pane];
			mappableContainer.RemoveHostFor(pane, host);
		}

		//Interface IPWindow
		public Pane GetPane(string paneName)
		{
			Pane pane;
			nameToPane.TryGetValue(paneName, out pane);
			return pane;
		}

		internal void ClearPane(Pane pane)
		{
			backStack.Push(pane);
			pane.Content = null;
			ShowPaneContent(pane);
		}

		private string NewPaneName()
		{
			int lastAllocated = Math.Max(lastNameAllocated + 1, nameToPane.Count);
			for (int i = lastAllocated; ; i++)
			{
				string paneName = String.Format("Pane_{0:0000}", i);
				if (!this.nameToPane.ContainsKey(paneName))
				{
					lastNameAllocated = i;
					return paneName;
				}
			}
		}
		#endregion

		#region Interface IPWindow : Show() methods

		//Interface IPWindow
		public void Show(IClassified toShow)
		{
			Show(toShow, null, null);
		}

		//Interface IPWindow
		public void Show(IClassified toShow, Layout layout)
		{
			Show(toShow, layout, null);
		}

		//Interface IPWindow
		public void Show(IClassified toShow, string paneName)
		{
			Show(toShow, null, paneName);
		}

		//Interface IPWindow
		public void Show(IClassified toShow, Layout layout, string paneName)
		{
			if (toShow == null && layout != null) toShow = layout.ParentObjectClass.EmptyObject;
			if (toShow == null) throw new ArgumentNullException("toShow");

			if (this.InvokeRequired)
			{
				this.Invoke(new Work<IClassified, Layout, string>(Show),
							new object[] { toShow, layout, paneName });
				return;
			}

			Layout currentLayout = this.activeContainer == null
				? null
				: this.activeContainer.Pane.Layout;
			if (currentLayout != null &&
				activeContainer.DataSource == toShow &&
				currentLayout == layout &&
				currentLayout.LayoutType != LayoutType.Grid)
				return;

			HighlightPane(null);

			if (layout == null) layout = toShow.GetDefaultLayout();
			if (layout == null) throw new IxdevexUserException("No layout could be found to show item");

			Pane pane = null;
			bool setSelectionOnly = false;
			if (String.IsNullOrEmpty(paneName))
			{
				pane = FindPaneContaining(toShow, layout);
				if (pane == null)
					pane = FindPaneFor(toShow, layout);
				else
					setSelectionOnly = true;
			}
			else nameToPane.TryGetValue(paneName, out pane);
			if (pane == null) throw new IxdevexUserException("No pane could be found to show item");

			if (!setSelectionOnly)
			{
				backStack.Push(pane);
				pane.Layout = layout;
				pane.Content = toShow;
				ShowPaneContent(pane);
			}
			SetFocus(pane.Name);
		}

		private Pane FindPaneContaining(IClassified toShow, Layout layout)
		{
			foreach (Pane pane in nameToPane.Values)
				if (Object.ReferenceEquals(pane.Layout, layout) && Object.ReferenceEquals(pane.Content, toShow)) return pane;
			return null;
		}

		private Pane FindPaneFor(IClassified toShow, Layout layout)
		{
			// For each compatibility level from max down to min, see if there's a pane
			// of each type that has that level.  The pane list is shuffled to ensure
			// that the first pane examined is a random pane: if compatibilities are tied
			// for first place, it makes for a nice presentation.
			//
			for (int compat = 5; compat >= 0; compat--)
			{
				// shuffle a new list
				//
				int count = nameToPane.Count;
				Pane[] testList = new Pane[count];
				Random random = new Random();
				foreach (Pane original in nameToPane.Values)
				{
					Pane pane = original;
					int place = random.Next(count);
					while (testList[place] != null) place = (place + 1) % count;
					testList[place] = pane;
				}
				// find first matching entry
				//
				foreach (Pane original in testList)
				{
					Pane pane = original;
					if (pane.Compatibility(toShow, layout) == compat) return pane;
				}
			}
			return null;
		}

		private void ShowPaneContent(Pane pane)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Work<Pane>(ShowPaneContent), new object[] { pane });
				return;
			}

			Layout layout = pane.Layout;
			IClassified dataSource = pane.Content;
			if (pane.PanesCount > 0) throw new InvalidOperationException("Cannot show item in pane with children");
			Control host = paneToHost[pane];

			host.SuspendLayout();
			IPContainer container = null;
			if (host.Controls.Count > 0)
			{
				container = host.Controls[0] as IPContainer;
				host.Controls.Clear();
				if (container != null)
				{
					IClassified removing = container.DataSource;
					if (removing != null) contentToContainer.Remove(removing);
					container.Dispose();
				}
			}

			Control newContent = null;

			if (dataSource == null) newContent = new PEmptyContainer();
			else
			{
				if (layout == null)
					throw new IxdevexUserException("No default layout is available");

				if (layout.LayoutType == LayoutType.BuiltIn)
				{
					switch (layout.Name)
					{
						case "StatusStrip":
						case "PStatusStrip":
							newContent = new PStatusStrip();
							break;
						case "DiverseLookup":
						case "PDiverseLookup":
							newContent = new PDiverseLookup { OperationName = "Show", AllowNew = true };
							break;
						default:
							throw new InvalidOperationException("Built in layout not supported: " + layout.Name);
					}
				}
				else
					newContent = (Control)Activator.CreateInstance(layout.FormType(ModuleType.DesktopUi));
			}

			container = newContent as IPContainer;
			if (container != null)
			{
				container.ContainerLayout = layout;
				container.Pane = pane;
				container.DataSource = dataSource;
				if (dataSource != null) contentToContainer[dataSource] = container;
			}
			newContent.SuspendLayout();

			AddingContentToHost(host, newContent);

			host.Controls.Add(newContent);
			newContent.ResumeLayout();
			host.ResumeLayout();
			if (newContent is PStatusStrip) statusStrip = (PStatusStrip)newContent;
		}

		internal virtual void AddingContentToHost(Control host, Control content)
		{
			content.Dock = DockStyle.Fill;
		}

		internal void SetPaneEmpty(Pane pane)
		{
			if (pane.PanesCount > 0 || pane.Content != null)
				throw new InvalidOperationException("Cannot set a pane empty if it has child panes or content");
			backStack.Push(pane);
			Control paneControl;
			if (paneToHost.TryGetValue(pane, out paneControl))
			{
				paneControl.Controls.Clear();
				ShowPaneContent(pane);
				SetFocus(pane.Name);
			}
		}

		
		internal void HighlightPane(Pane pane)
		{
			if (ReferenceEquals(pane, highlitPane)) return;
			Control host;
			if (highlitPane != null && paneToHost.TryGetValue(highlitPane, out host))
			{
				PContainer container = host.Controls.Count == 0
					? null
					: host.Controls[0] as PContainer;
				if (container != null) container.SetTitleHighlight(false);
			}
			if (pane != null && paneToHost.TryGetValue(pane, out host))
			{
				PContainer container = host.Controls.Count == 0
					? null
					: host.Controls[0] as PContainer;
				if (container != null) container.SetTitleHighlight(true);
			}
			highlitPane = pane;
		}
	    #endregion

	    #region IPWindow implementation : status, request answering, misc
		internal void HandleExecutionResult(ExecutionResult result)
		{
			if (this.IsDisposed) return;
			this.UI.SetStatus(result.Status, result.PercentComplete);
			switch (result.ResultAction)
			{
				case ResultAction.NoAction:
				case ResultAction.Commit:
				case ResultAction.HardCommit:
				case ResultAction.ReExecute:
					if (!String.IsNullOrEmpty(result.SimpleMessage))
						this.UI.Inform(result.SimpleMessage, new object[] { });
					break;

				case ResultAction.Warning:
				case ResultAction.CommitWarning:
				case ResultAction.HardCommitWarning:
				case ResultAction.Rollback:
					if (!String.IsNullOrEmpty(result.SimpleMessage))
						this.ui.Warn(result.SimpleMessage, new object[] { });
					break;

				case ResultAction.Exception:
					if (!String.IsNullOrEmpty(result.SimpleMessage))
						this.ui.ReportError(result.SimpleMessage, result.DetailMessage);
					break;
			}
		}

		internal static ExecutionResultHandler FindHandler(Control control)
		{
			PWindow window = control.FindForm() as PWindow;
			if (window == null) return null;
			return new ExecutionResultHandler(window.HandleExecutionResult);
		}

		[Browsable(false)]                                      //PDesign
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ImageList StandardImageList
		{
			get
			{
				if (standardImageList == null)
				{
					standardImageList = new ImageList();
					standardImageList.ColorDepth = ColorDepth.Depth8Bit;
					standardImageList.ImageSize = new Size(16, 16);
					standardImageList.TransparentColor = Color.Magenta;
					System.Resources.ResourceManager rm = Ixdevex.UI.Desktop.Properties.Resources.ResourceManager;
					AddResourceImages(standardImageList, rm);
				}
				return standardImageList;
			}
		}

		/// <summary>
		/// Add images from the given resource manager to the standard image list (in case
		/// other resource streams, iconCodes of a different size, etc., are needed).
		/// </summary>
		/// <param name="manager">Resource manager of a resources file holding the images.</param>
		public static void AddResourceImages(ResourceManager manager)
		{
			AddResourceImages(StandardImageList, manager);
		}

		protected static void AddResourceImages(ImageList imageList, ResourceManager manager)
		{
			ResourceSet set = manager.GetResourceSet(System.Threading.Thread.CurrentThread.CurrentUICulture,	true, true);
			System.Collections.IDictionaryEnumerator enumerator = set.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string key = (string)enumerator.Key;
				Image image = enumerator.Value as Image;
				if (image != null && !imageList.Images.ContainsKey(key) && image.Size == imageList.ImageSize)
					imageList.Images.Add(key, image);
			}
		}
		
		public void SetIcon(string resourceFileName)
		{
			Stream stream = null;
			Icon icon = null;
			try
			{
				stream = Utl.GetResourceStream(Assembly.GetCallingAssembly(), resourceFileName);
				icon = new Icon(stream);
			}
			finally
			{
				if (stream != null) stream.Close();
			}
			if (icon != null)
			{
				if (this.InvokeRequired)
					this.BeginInvoke(new Work<Icon>(DoSetIcon), new object[] { icon });
				else
					DoSetIcon(icon);
			}
		}

		private void DoSetIcon(Icon icon)
		{
			this.Icon = icon;
		}

		/// <summary>
		/// Set the focus to the given ixdevex.
		/// </summary>
		/// <param name="toFocus">Item to focus on</param>
		/// <returns>Was the item found and focus set?</returns>
		public bool SetFocus(Persistent toFocus)
		{
			if (this.InvokeRequired)
				return (bool)Invoke(new Function<Persistent, bool>(SetFocus), new object[] { toFocus });
			else if (activeContainer != null && activeContainer.DataSource == toFocus)
				return activeContainer.SetFocusTo(toFocus);
			else
			{
				IPContainer container;
				if (contentToContainer.TryGetValue(toFocus as IClassified, out container))
					return container.SetFocusTo(toFocus);
			}
			return false;
		}

		//Interface IPWindow
		public bool SetFocus(Persistent toFocus, IIxdevexList list)
		{
			if (this.InvokeRequired)
				return (bool)Invoke(new Function<Persistent, IIxdevexList, bool>(SetFocus), new object[] { toFocus, list });
			else if (activeContainer != null && activeContainer.DataSource == list)
				return activeContainer.SetFocusTo(toFocus, list);
			else
			{
				IPContainer container;
				if (contentToContainer.TryGetValue(list as IClassified, out container))
					return container.SetFocusTo(toFocus, list);
				else if (contentToContainer.TryGetValue(list.Parent as IClassified, out container))
					return container.SetFocusTo(toFocus, list);
			}
			return false;
		}

		//Interface IPWindow
		public void SetFocus(string paneName)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Work<string>(SetFocus), new object[] { paneName });
			}
			else
			{
				Control paneHost;
				Pane pane;
				if (nameToPane.TryGetValue(paneName, out pane) &&
					paneToHost.TryGetValue(pane, out paneHost) &&
					paneHost.Controls.Count > 0)			
				{
					if (paneHost is PTabPage)
					{
						PTabContainer tabContainer = paneHost.Parent as PTabContainer;
						tabContainer.SelectTab((PTabPage)paneHost);
					}

					PContainer container = paneHost.Controls[0] as PContainer;
					if (container != null) container.SetFocusTo(null);
				}
			}
		}

		internal IPContainer ContainerWithContent(IClassified content)
		{
			IPContainer container;
			contentToContainer.TryGetValue(content, out container);
			return container;
		}

		//Interface IPWindow
		public void SelectContainer()
		{
			if (this.activePane != null && this.activePane.Parent.Parent is Pane)
				this.activePane = (Pane)this.activePane.Parent;
		}

		/// <summary>
		/// This is used to set those things that one expects when this is the app's
		/// main app and there's a status bar and stuff.  Otherwise, pull this in, it's
		/// a modal dialog window and around here you put stuff in this method to make it
		/// behave the way it should for diffferent situations (no statusstrip, say).
		/// </summary>
		/// <param name="message">Status text to show</param>
		/// <param name="percentComplete">Progress of the current operation</param>
		/// <param name="count">Number of items processed</param>
		public virtual void SetStatus(String message, float percentComplete, int count)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Work<string, float, int>(SetStatus), new object[] { message, percentComplete, count });
			}
			else
			{
				if (this.statusStrip != null)
				{
					this.statusStrip.SetStatus(message, percentComplete, count);
					Application.DoEvents();
				}
				else
					status = message;
			}
		}

		/// <summary>
		/// Get the current status message, from the status strip if there is one.
		/// </summary>
		/// <returns>The current status message</returns>
		public virtual string GetStatus()
		{
			if (this.InvokeRequired)
				return (string)Invoke(new Function<string>(GetStatus));
			else if (statusStrip != null)
				return statusStrip.GetStatus();
			else
				return status;
		}

		/// <summary>
		/// Force a recalculation of all data in all visible panes
		/// </summary>
		public void RefreshAllPanes()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Work(RefreshAllPanes));
			}
			else
			{
				foreach (IPContainer container in contentToContainer.Values)
					container.RefreshAllFromDataSource();
			}
		}

		// Handy to drop in when visual inspection useful for appraising correctness
		//
		private string DumpPanes(Workspace ws)
		{
			System.Text.StringBuilder report = new System.Text.StringBuilder();
			report.Append("contentToContainer count ");
			report.Append(contentToContainer.Count);
			report.Append("   nameToPane count ");
			report.Append(nameToPane.Count);
			report.Append("   paneToHost count ");
			report.Append(paneToHost.Count);
			report.AppendLine();
			AppendPane(ws.RootPane, report, 0);

			return report.ToString();
		}

		private void AppendPane(Pane pane, System.Text.StringBuilder builder, int level)
		{
			string indent = new string(' ', level * 3);
			Control host;
			string hostType = paneToHost.TryGetValue(pane, out host)
				? host.GetType().Name
				: "NOT FOUND!";
			string mismatch = ((nameToPane.ContainsKey(pane.Name) && nameToPane[pane.Name] == pane))
				? String.Empty
				: "NAME NOT FOUND  ";
			string content = "<none>";
			if (host != null && host.Controls.Count > 0)
			{
				PContainer container = host.Controls[0] as PContainer;
				if (container != null && container.DataSource != null)
					content = container.DataSource.NominativeText;
			}
			builder.AppendFormat("{0}Pane: {1}  Type: {2}  Host: {3}  {4}content: {5}\n",
								 indent, pane.Name, pane.PaneType, hostType, mismatch, content);
			foreach (Pane child in pane.Panes) AppendPane(child, builder, level + 1);
		}
		#endregion
	}
}
