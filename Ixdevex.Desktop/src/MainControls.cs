/*
 * Builds the main File and View menus and a toolbar, each item tagged with an operation name
 * string. Every click goes to Item_Click, which hands it to OperationBinder. Every menu opening
 * goes to Item_DropDownOpening, which asks OperationBinder to check the presence of that menu's
 * items against the hosting PWindow. The constructor gives the menu strip to the tool strip panel
 * only after InitializeComponent has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixdevex;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
	public class MainControls : System.Windows.Forms.UserControl
	{
		private PToolStripPanel pToolStripPanel;
		private MenuStrip menuStrip;
		private ToolStrip toolStrip;
		private ToolStripMenuItem itmExit;
		/// <summary>
		/// Save is the only item given a shortcut key, Ctrl+S; every other item sets ShortcutKeys
		/// to Keys.None.
		/// </summary>
		private ToolStripMenuItem itmSave;
		private ToolStripMenuItem itmRevert;
		private ToolStripMenuItem mnuFile;
		private ToolStripButton btnExit;
		private ToolStripButton btnSave;
		private ToolStripMenuItem itmBack;
		private ToolStripMenuItem itmForward;
		private ToolStripMenuItem itmParent;
		private ToolStripMenuItem itmSaveWorkspace;
		private ToolStripMenuItem itmRestoreWorkspace;
		private ToolStripMenuItem itmMaintainWorkspaces;
		private ToolStripMenuItem itmSelectContainer;
		private ToolStripMenuItem itmAddTab;
		private ToolStripMenuItem itmApplyStyle;
		private ToolStripMenuItem itmToLeft;
		private ToolStripMenuItem itmToRight;
		private ToolStripMenuItem itmAbove;
		private ToolStripMenuItem itmBelow;
		/// <summary>
		/// A submenu inside View with its own DropDownOpening subscription, so its four
		/// pane-position items are passed to CheckPresence when it opens, while View's check sees
		/// mnuAddPane as one of View's own items.
		/// </summary>
		private ToolStripMenuItem mnuAddPane;
		private ToolStripMenuItem mnuView;
		private ToolStripButton btnBack;
		private ToolStripButton btnForward;
		private ToolStripButton btnParent;
		/// <summary>
		/// New, Delete, Add, Remove, Insert, Move up and Move down exist only as toolbar buttons
		/// with Collection tags; having no menu entry, they are never passed to CheckPresence by
		/// any drop-down opening in this control.
		/// </summary>
		private ToolStripButton btnNew;
		private ToolStripButton btnDelete;
		private ToolStripButton btnAdd;
		private ToolStripButton btnRemove;
		private ToolStripButton btnInsert;
		private ToolStripButton btnMoveUp;
		private ToolStripButton btnMoveDown;
		private System.ComponentModel.IContainer components = null;

		#region Initialization

		public MainControls()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which sets ClassMenuStrip to null; assigning
			// it here replaces that with the built menu strip.
			this.pToolStripPanel.ClassMenuStrip = menuStrip;
			this.pToolStripPanel.AttachStandardImages();
		}
		#endregion

		#region Order Item_Click()
		//<summary>Find the operation to which a click should be directed.</summary>
		//<param name="sender">I don't know. It was passed here. It could be a ToolStripButton.</param>
		//<param name="e">I don't know. It was passed here.</param>
		private void Item_Click(object sender, System.EventArgs e)
		{
			// A menu item and a toolbar button for the same action carry the same Tag string, and
			// both are routed here.
			OperationBinder.OperationSelected(sender, e);
		}
		#endregion

		#region Order Item_DropDownOpening()
		// Called when the File, View or Add Pane menu is opened.
		private void Item_DropDownOpening( object sender, System.EventArgs e )
		{
			// Only the File, View and Add Pane menu items subscribe to this handler, so the cast
			// holds; wiring any other item type here would throw.
			ToolStripDropDownItem menuItem = (ToolStripMenuItem) sender;
			// FindForm can return null or a form that is not a PWindow, and in either case null is
			// passed.
			OperationBinder.CheckPresence( menuItem.DropDown.Items, this.FindForm() as PWindow );
		}
		#endregion


		//<summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Layout is suspended on the panel, both strips and the control while items are built and
		/// resumed at the end, so layout runs once. Both strips use DockStyle.None so the panel
		/// places them: the 24-high menu strip at y 0, then the toolbar at (3, 24), matching the
		/// 3-pixel left RowMargin and using 49 of the control's 50 pixels.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControls));
			this.pToolStripPanel = new PToolStripPanel();
			this.menuStrip = new MenuStrip();
			this.toolStrip = new ToolStrip();
			this.itmExit = new ToolStripMenuItem();
			this.itmSave = new ToolStripMenuItem();
			this.itmRevert = new ToolStripMenuItem();
			this.mnuFile = new ToolStripMenuItem();
			this.btnExit = new ToolStripButton();
			this.btnSave = new ToolStripButton();
			this.itmBack = new ToolStripMenuItem();
			this.itmForward = new ToolStripMenuItem();
			this.itmParent = new ToolStripMenuItem();
			this.itmSaveWorkspace = new ToolStripMenuItem();
			this.itmRestoreWorkspace = new ToolStripMenuItem();
			this.itmMaintainWorkspaces = new ToolStripMenuItem();
			this.itmSelectContainer = new ToolStripMenuItem();
			this.itmAddTab = new ToolStripMenuItem();
			this.itmApplyStyle = new ToolStripMenuItem();
			this.itmToLeft = new ToolStripMenuItem();
			this.itmToRight = new ToolStripMenuItem();
			this.itmAbove = new ToolStripMenuItem();
			this.itmBelow = new ToolStripMenuItem();
			this.mnuAddPane = new ToolStripMenuItem();
			this.mnuView = new ToolStripMenuItem();
			this.btnBack = new ToolStripButton();
			this.btnForward = new ToolStripButton();
			this.btnParent = new ToolStripButton();
			this.btnNew = new ToolStripButton();
			this.btnDelete = new ToolStripButton();
			this.btnAdd = new ToolStripButton();
			this.btnRemove = new ToolStripButton();
			this.btnInsert = new ToolStripButton();
			this.btnMoveUp = new ToolStripButton();
			this.btnMoveDown = new ToolStripButton();
			this.pToolStripPanel.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// pToolStripPanel
			// 
			this.pToolStripPanel.ClassMenuStrip = null;
			this.pToolStripPanel.Controls.Add(this.menuStrip);
			this.pToolStripPanel.Controls.Add(this.toolStrip);
			this.pToolStripPanel.Dock = DockStyle.Fill;
			this.pToolStripPanel.Location = new Point(0, 0);
			this.pToolStripPanel.Name = "pToolStripPanel";
			this.pToolStripPanel.Orientation = Orientation.Horizontal;
			this.pToolStripPanel.RowMargin = new Padding(3, 0, 0, 0);
			this.pToolStripPanel.Size = new Size(450, 50);
			// 
			// itmExit
			// 
			this.itmExit.Click += new System.EventHandler(this.Item_Click);
			this.itmExit.Name = "itmExit";
			this.itmExit.ShortcutKeys = Keys.None;
			this.itmExit.Tag = "Ixdevex.Persistent.File.Exit";
			this.itmExit.Text = "Exit";
			// 
			// itmSave
			// 
			this.itmSave.Click += new System.EventHandler(this.Item_Click);
			this.itmSave.Name = "itmSave";
			this.itmSave.ShortcutKeys = ((Keys)((Keys.Control | Keys.S)));
			this.itmSave.Tag = "Ixdevex.Persistent.File.Save";
			this.itmSave.Text = "Save";
			// 
			// itmRevert
			// 
			this.itmRevert.Click += new System.EventHandler(this.Item_Click);
			this.itmRevert.Name = "itmRevert";
			this.itmRevert.ShortcutKeys = Keys.None;
			this.itmRevert.Tag = "Ixdevex.Persistent.File.Revert";
			this.itmRevert.Text = "Revert";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownOpening += new System.EventHandler(this.Item_DropDownOpening);
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Text = "File";
			this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.itmExit,
				this.itmSave,
				this.itmRevert});
			// 
			// btnExit
			// 
			this.btnExit.Click += new System.EventHandler(this.Item_Click);
			this.btnExit.ImageTransparentColor = Color.Magenta;
			this.btnExit.Name = "btnExit";
			this.btnExit.Tag = "Ixdevex.Persistent.File.Exit";
			this.btnExit.Text = "Exit";
			// 
			// btnSave
			// 
			this.btnSave.Click += new System.EventHandler(this.Item_Click);
			this.btnSave.ImageTransparentColor = Color.Magenta;
			this.btnSave.Name = "btnSave";
			this.btnSave.Tag = "Ixdevex.Persistent.File.Save";
			this.btnSave.Text = "Save";
			// 
			// itmBack
			// 
			this.itmBack.Click += new System.EventHandler(this.Item_Click);
			this.itmBack.Name = "itmBack";
			this.itmBack.ShortcutKeys = Keys.None;
			this.itmBack.Tag = "Ixdevex.Persistent.View.Back";
			this.itmBack.Text = "Back";
			// 
			// itmForward
			// 
			this.itmForward.Click += new System.EventHandler(this.Item_Click);
			this.itmForward.Name = "itmForward";
			this.itmForward.ShortcutKeys = Keys.None;
			this.itmForward.Tag = "Ixdevex.Persistent.View.Forward";
			this.itmForward.Text = "Forward";
			// 
			// itmParent
			// 
			this.itmParent.Click += new System.EventHandler(this.Item_Click);
			this.itmParent.Name = "itmParent";
			this.itmParent.ShortcutKeys = Keys.None;
			this.itmParent.Tag = "Ixdevex.Persistent.View.Parent";
			this.itmParent.Text = "Parent";
			// 
			// itmSaveWorkspace
			// 
			this.itmSaveWorkspace.Click += new System.EventHandler(this.Item_Click);
			this.itmSaveWorkspace.Name = "itmSaveWorkspace";
			this.itmSaveWorkspace.ShortcutKeys = Keys.None;
			this.itmSaveWorkspace.Tag = "Ixdevex.Persistent.View.SaveWorkspace";
			this.itmSaveWorkspace.Text = "Save workspace";
			// 
			// itmRestoreWorkspace
			// 
			this.itmRestoreWorkspace.Click += new System.EventHandler(this.Item_Click);
			this.itmRestoreWorkspace.Name = "itmRestoreWorkspace";
			this.itmRestoreWorkspace.ShortcutKeys = Keys.None;
			this.itmRestoreWorkspace.Tag = "Ixdevex.Persistent.View.RestoreWorkspace";
			this.itmRestoreWorkspace.Text = "Restore workspace";
			// 
			// itmMaintainWorkspaces
			// 
			this.itmMaintainWorkspaces.Click += new System.EventHandler(this.Item_Click);
			this.itmMaintainWorkspaces.Name = "itmMaintainWorkspaces";
			this.itmMaintainWorkspaces.ShortcutKeys = Keys.None;
			this.itmMaintainWorkspaces.Tag = "Ixdevex.Persistent.View.MaintainWorkspaces";
			this.itmMaintainWorkspaces.Text = "Maintain workspaces";
			// 
			// itmSelectContainer
			// 
			this.itmSelectContainer.Click += new System.EventHandler(this.Item_Click);
			this.itmSelectContainer.Name = "itmSelectContainer";
			this.itmSelectContainer.ShortcutKeys = Keys.None;
			this.itmSelectContainer.Tag = "Ixdevex.Persistent.View.SelectContainer";
			this.itmSelectContainer.Text = "Select container";
			// 
			// itmAddTab
			// 
			this.itmAddTab.Click += new System.EventHandler(this.Item_Click);
			this.itmAddTab.Name = "itmAddTab";
			this.itmAddTab.ShortcutKeys = Keys.None;
			this.itmAddTab.Tag = "Ixdevex.Persistent.View.AddTab";
			this.itmAddTab.Text = "Add tab";
			// 
			// itmApplyStyle
			// 
			this.itmApplyStyle.Click += new System.EventHandler(this.Item_Click);
			this.itmApplyStyle.Name = "itmApplyStyle";
			this.itmApplyStyle.ShortcutKeys = Keys.None;
			this.itmApplyStyle.Tag = "Ixdevex.Persistent.View.ApplyStyle";
			this.itmApplyStyle.Text = "Apply style";
			// 
			// itmToLeft
			// 
			this.itmToLeft.Click += new System.EventHandler(this.Item_Click);
			this.itmToLeft.Name = "itmToLeft";
			this.itmToLeft.ShortcutKeys = Keys.None;
			this.itmToLeft.Tag = "Ixdevex.Persistent.View.AddPane.ToLeft";
			this.itmToLeft.Text = "To left";
			// 
			// itmToRight
			// 
			this.itmToRight.Click += new System.EventHandler(this.Item_Click);
			this.itmToRight.Name = "itmToRight";
			this.itmToRight.ShortcutKeys = Keys.None;
			this.itmToRight.Tag = "Ixdevex.Persistent.View.AddPane.ToRight";
			this.itmToRight.Text = "To right";
			// 
			// itmAbove
			// 
			this.itmAbove.Click += new System.EventHandler(this.Item_Click);
			this.itmAbove.Name = "itmAbove";
			this.itmAbove.ShortcutKeys = Keys.None;
			this.itmAbove.Tag = "Ixdevex.Persistent.View.AddPane.Above";
			this.itmAbove.Text = "Above";
			// 
			// itmBelow
			// 
			this.itmBelow.Click += new System.EventHandler(this.Item_Click);
			this.itmBelow.Name = "itmBelow";
			this.itmBelow.ShortcutKeys = Keys.None;
			this.itmBelow.Tag = "Ixdevex.Persistent.View.AddPane.Below";
			this.itmBelow.Text = "Below";
			// 
			// mnuAddPane
			// 
			this.mnuAddPane.DropDownOpening += new System.EventHandler(this.Item_DropDownOpening);
			this.mnuAddPane.Name = "mnuAddPane";
			this.mnuAddPane.Text = "Add Pane";
			this.mnuAddPane.DropDownItems.AddRange(new ToolStripItem[] {
				this.itmToLeft,
				this.itmToRight,
				this.itmAbove,
				this.itmBelow});
			// 
			// mnuView
			// 
			this.mnuView.DropDownOpening += new System.EventHandler(this.Item_DropDownOpening);
			this.mnuView.Name = "mnuView";
			this.mnuView.Text = "View";
			this.mnuView.DropDownItems.AddRange(new ToolStripItem[] {
				this.itmBack,
				this.itmForward,
				this.itmParent,
				this.itmSaveWorkspace,
				this.itmRestoreWorkspace,
				this.itmMaintainWorkspaces,
				this.itmSelectContainer,
				this.itmAddTab,
				this.itmApplyStyle,
				this.mnuAddPane});
			// 
			// btnBack
			// 
			this.btnBack.Click += new System.EventHandler(this.Item_Click);
			this.btnBack.ImageTransparentColor = Color.Magenta;
			this.btnBack.Name = "btnBack";
			this.btnBack.Tag = "Ixdevex.Persistent.View.Back";
			this.btnBack.Text = "Back";
			// 
			// btnForward
			// 
			this.btnForward.Click += new System.EventHandler(this.Item_Click);
			this.btnForward.ImageTransparentColor = Color.Magenta;
			this.btnForward.Name = "btnForward";
			this.btnForward.Tag = "Ixdevex.Persistent.View.Forward";
			this.btnForward.Text = "Forward";
			// 
			// btnParent
			// 
			this.btnParent.Click += new System.EventHandler(this.Item_Click);
			this.btnParent.ImageTransparentColor = Color.Magenta;
			this.btnParent.Name = "btnParent";
			this.btnParent.Tag = "Ixdevex.Persistent.View.Parent";
			this.btnParent.Text = "Parent";
			// 
			// btnNew
			// 
			this.btnNew.Click += new System.EventHandler(this.Item_Click);
			this.btnNew.ImageTransparentColor = Color.Magenta;
			this.btnNew.Name = "btnNew";
			this.btnNew.Tag = "Ixdevex.Persistent.Collection.New";
			this.btnNew.Text = "New";
			// 
			// btnDelete
			// 
			this.btnDelete.Click += new System.EventHandler(this.Item_Click);
			this.btnDelete.ImageTransparentColor = Color.Magenta;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Tag = "Ixdevex.Persistent.Collection.Delete";
			this.btnDelete.Text = "Delete";
			// 
			// btnAdd
			// 
			this.btnAdd.Click += new System.EventHandler(this.Item_Click);
			this.btnAdd.ImageTransparentColor = Color.Magenta;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Tag = "Ixdevex.Persistent.Collection.Add";
			this.btnAdd.Text = "Add";
			// 
			// btnRemove
			// 
			this.btnRemove.Click += new System.EventHandler(this.Item_Click);
			this.btnRemove.ImageTransparentColor = Color.Magenta;
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Tag = "Ixdevex.Persistent.Collection.Remove";
			this.btnRemove.Text = "Remove";
			// 
			// btnInsert
			// 
			this.btnInsert.Click += new System.EventHandler(this.Item_Click);
			this.btnInsert.ImageTransparentColor = Color.Magenta;
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Tag = "Ixdevex.Persistent.Collection.Insert";
			this.btnInsert.Text = "Insert";
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Click += new System.EventHandler(this.Item_Click);
			this.btnMoveUp.ImageTransparentColor = Color.Magenta;
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Tag = "Ixdevex.Persistent.Collection.MoveUp";
			this.btnMoveUp.Text = "Move up";
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Click += new System.EventHandler(this.Item_Click);
			this.btnMoveDown.ImageTransparentColor = Color.Magenta;
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Tag = "Ixdevex.Persistent.Collection.MoveDown";
			this.btnMoveDown.Text = "Move down";
			// 
			// menuStrip
			// 
			this.menuStrip.Dock = DockStyle.None;
			this.menuStrip.Items.AddRange(new ToolStripItem[] {
				this.mnuFile,
				this.mnuView});
			this.menuStrip.Location = new Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new Size(450, 24);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = "menuStrip";
			// 
			// toolStrip
			// 
			this.toolStrip.Dock = DockStyle.None;
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.btnExit,
				this.btnSave,
				this.btnBack,
				this.btnForward,
				this.btnParent,
				this.btnNew,
				this.btnDelete,
				this.btnAdd,
				this.btnRemove,
				this.btnInsert,
				this.btnMoveUp,
				this.btnMoveDown});
			this.toolStrip.Location = new Point(3, 24);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new Size(35, 25);
			this.toolStrip.TabIndex = 1;
			// 
			// MainControls
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pToolStripPanel);
			this.Name = "MainControls";
			this.Size = new Size(450, 50);
			this.pToolStripPanel.ResumeLayout(false);
			this.pToolStripPanel.PerformLayout();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
