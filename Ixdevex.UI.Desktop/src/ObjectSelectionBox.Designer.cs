using System;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    partial class ObjectSelectionBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectSelectionBox));
            this.outerSplit = new Ixdevex.UI.Desktop.PSplitContainer();
            this.pTreeView = new Ixdevex.UI.Desktop.PTreeView();
            this.innerSplit = new Ixdevex.UI.Desktop.PSplitContainer();
            this.selectableObjectsBox = new System.Windows.Forms.ListBox();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.removeButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.selectButton = new System.Windows.Forms.Button();
            this.selectableObjectsLabel = new System.Windows.Forms.Label();
            this.selectedObjectsBox = new System.Windows.Forms.ListBox();
            this.selectedObjectsLabel = new System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            this.outerSplit.Panel1.SuspendLayout();
            this.outerSplit.Panel2.SuspendLayout();
            this.outerSplit.SuspendLayout();
            this.innerSplit.Panel1.SuspendLayout();
            this.innerSplit.Panel2.SuspendLayout();
            this.innerSplit.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.outerSplit);
            this.contentPanel.FitControls = false;
            this.contentPanel.Location = new System.Drawing.Point(2, 2);
            this.contentPanel.Size = new System.Drawing.Size(734, 597);
            // 
            // titleLabel
            // 
            this.titleLabel.Size = new System.Drawing.Size(653, 0);
            // 
            // outerSplit
            // 
            this.outerSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outerSplit.Location = new System.Drawing.Point(0, 0);
            this.outerSplit.Name = "outerSplit";
            // 
            // outerSplit.Panel1
            // 
            this.outerSplit.Panel1.Controls.Add(this.pTreeView);
            // 
            // outerSplit.Panel2
            // 
            this.outerSplit.Panel2.Controls.Add(this.innerSplit);
            this.outerSplit.Size = new System.Drawing.Size(734, 597);
            this.outerSplit.SplitterDistance = 270;
            this.outerSplit.TabIndex = 0;
            // 
            // pTreeView
            // 
            this.pTreeView.DataPropertyName = null;
            this.pTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTreeView.ExpandManyCollections = true;
            this.pTreeView.ImageIndex = 0;
            this.pTreeView.Location = new System.Drawing.Point(0, 0);
            this.pTreeView.Name = "pTreeView";
            this.pTreeView.SelectedImageIndex = 0;
            this.pTreeView.Size = new System.Drawing.Size(270, 597);
            this.pTreeView.TabIndex = 0;
            this.pTreeView.NodeTextClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.pTreeView_NodeTextClick);
            // 
            // innerSplit
            // 
            this.innerSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerSplit.Location = new System.Drawing.Point(0, 0);
            this.innerSplit.Name = "innerSplit";
            this.innerSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // innerSplit.Panel1
            // 
            this.innerSplit.Panel1.Controls.Add(this.selectableObjectsBox);
            this.innerSplit.Panel1.Controls.Add(this.buttonPanel);
            this.innerSplit.Panel1.Controls.Add(this.selectableObjectsLabel);
            // 
            // innerSplit.Panel2
            // 
            this.innerSplit.Panel2.Controls.Add(this.selectedObjectsBox);
            this.innerSplit.Panel2.Controls.Add(this.selectedObjectsLabel);
            this.innerSplit.Size = new System.Drawing.Size(460, 597);
            this.innerSplit.SplitterDistance = 358;
            this.innerSplit.TabIndex = 0;
            // 
            // selectableObjectsBox
            // 
            this.selectableObjectsBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectableObjectsBox.FormattingEnabled = true;
            this.selectableObjectsBox.IntegralHeight = false;
            this.selectableObjectsBox.Location = new System.Drawing.Point(0, 19);
            this.selectableObjectsBox.Name = "selectableObjectsBox";
            this.selectableObjectsBox.Size = new System.Drawing.Size(460, 301);
            this.selectableObjectsBox.TabIndex = 2;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.removeButton);
            this.buttonPanel.Controls.Add(this.selectButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 320);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(460, 38);
            this.buttonPanel.TabIndex = 1;
            // 
            // removeButton
            // 
            this.removeButton.AutoSize = true;
            this.removeButton.Enabled = false;
            this.removeButton.ImageKey = "Remove.bmp";
            this.removeButton.ImageList = this.imageList;
            this.removeButton.Location = new System.Drawing.Point(177, 6);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(76, 23);
            this.removeButton.TabIndex = 1;
            this.removeButton.Text = "Remove";
            this.removeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // imageList
            // 
            this.imageList.Images.Add((System.Drawing.Image)global::Ixdevex.UI.Desktop.Properties.Resources.ResourceManager.GetObject("MoveDown"));
            this.imageList.Images.Add((System.Drawing.Image)global::Ixdevex.UI.Desktop.Properties.Resources.ResourceManager.GetObject("Remove"));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "MoveDown.bmp");
            this.imageList.Images.SetKeyName(1, "Remove.bmp");
            // 
            // selectButton
            // 
            this.selectButton.AutoSize = true;
            this.selectButton.Enabled = false;
            this.selectButton.ImageKey = "MoveDown.bmp";
            this.selectButton.ImageList = this.imageList;
            this.selectButton.Location = new System.Drawing.Point(70, 6);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(76, 23);
            this.selectButton.TabIndex = 0;
            this.selectButton.Text = "Select";
            this.selectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.selectButton_Click);
            // 
            // selectableObjectsLabel
            // 
            this.selectableObjectsLabel.AutoSize = true;
            this.selectableObjectsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.selectableObjectsLabel.Location = new System.Drawing.Point(0, 0);
            this.selectableObjectsLabel.Name = "selectableObjectsLabel";
            this.selectableObjectsLabel.Padding = new System.Windows.Forms.Padding(3);
            this.selectableObjectsLabel.Size = new System.Drawing.Size(102, 19);
            this.selectableObjectsLabel.TabIndex = 0;
            this.selectableObjectsLabel.Text = "Selectable Objects";
            this.selectableObjectsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectedObjectsBox
            // 
            this.selectedObjectsBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedObjectsBox.FormattingEnabled = true;
            this.selectedObjectsBox.IntegralHeight = false;
            this.selectedObjectsBox.Location = new System.Drawing.Point(0, 19);
            this.selectedObjectsBox.Name = "selectedObjectsBox";
            this.selectedObjectsBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.selectedObjectsBox.Size = new System.Drawing.Size(460, 216);
            this.selectedObjectsBox.TabIndex = 1;
            // 
            // selectedObjectsLabel
            // 
            this.selectedObjectsLabel.AutoSize = true;
            this.selectedObjectsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.selectedObjectsLabel.Location = new System.Drawing.Point(0, 0);
            this.selectedObjectsLabel.Name = "selectedObjectsLabel";
            this.selectedObjectsLabel.Padding = new System.Windows.Forms.Padding(3);
            this.selectedObjectsLabel.Size = new System.Drawing.Size(100, 19);
            this.selectedObjectsLabel.TabIndex = 0;
            this.selectedObjectsLabel.Text = "Selected Object(s)";
            this.selectedObjectsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ObjectSelectionBox
            // 
            this.FitControls = false;
            this.HighlightWithLayoutStyle = false;
            this.Name = "ObjectSelectionBox";
            this.Size = new System.Drawing.Size(738, 601);
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.outerSplit.Panel1.ResumeLayout(false);
            this.outerSplit.Panel2.ResumeLayout(false);
            this.outerSplit.ResumeLayout(false);
            this.innerSplit.Panel1.ResumeLayout(false);
            this.innerSplit.Panel1.PerformLayout();
            this.innerSplit.Panel2.ResumeLayout(false);
            this.innerSplit.Panel2.PerformLayout();
            this.innerSplit.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private PSplitContainer outerSplit;
        private PTreeView pTreeView;
        private PSplitContainer innerSplit;
        private Label selectedObjectsLabel;
        private ListBox selectedObjectsBox;
        private ListBox selectableObjectsBox;
        private Panel buttonPanel;
        private Label selectableObjectsLabel;
        private Button selectButton;
        private Button removeButton;
        private ImageList imageList;
    }
}
