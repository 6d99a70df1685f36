using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    partial class PLookupControl {
        
        /// <summary>
        /// The ChoiceGrid contained in this control
        /// </summary>
        protected ChoiceGrid choiceGrid;

        /// <summary>
        /// The Reset Button.
        /// </summary>
        private Button btnReset;

        /// <summary>
        /// The Search Button.
        /// </summary>
        private Button btnSearch;

        /// <summary>
        /// The Select(n) Button
        /// </summary>
        private Button btnSelect;
        private Button btnNew;
        protected PFlowLayoutPanel lookupButtonPanel;
        private Button btnCheckAll;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) components.Dispose();
                if (collectionChanged != null && manyCollection != null) manyCollection.Changed -= collectionChanged;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.choiceGrid = new global::Ixdevex.UI.Desktop.ChoiceGrid();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.lookupButtonPanel = new Ixdevex.UI.Desktop.PFlowLayoutPanel();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.contentPanel.SuspendLayout();
            this.lookupButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.lookupButtonPanel);
            this.contentPanel.Controls.Add(this.choiceGrid);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Size = new System.Drawing.Size(576, 366);
            // 
            // titleLabel
            // 
            this.titleLabel.Size = new System.Drawing.Size(576, 23);
            // 
            // choiceGrid
            // 
            this.choiceGrid.BorderType = global::Ixdevex.BorderType.Single;
            this.choiceGrid.DataPropertyName = null;
            this.choiceGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.choiceGrid.Location = new System.Drawing.Point(0, 241);
            this.choiceGrid.Name = "choiceGrid";
            this.choiceGrid.Padding = new System.Windows.Forms.Padding(2);
            this.choiceGrid.Size = new System.Drawing.Size(576, 125);
            this.choiceGrid.TabIndex = 1004;
            this.choiceGrid.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.choiceGrid.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.choiceGrid.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.choiceGrid.TitleVisibility = global::Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = true;
            this.btnReset.Location = new System.Drawing.Point(105, 10);
            this.btnReset.Margin = new System.Windows.Forms.Padding(10);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 24);
            this.btnReset.TabIndex = 1001;
            this.btnReset.Text = "&Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.AutoSize = true;
            this.btnSearch.Location = new System.Drawing.Point(10, 10);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 24);
            this.btnSearch.TabIndex = 1000;
            this.btnSearch.Text = "&Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.AutoSize = true;
            this.btnSelect.Enabled = false;
            this.btnSelect.Location = new System.Drawing.Point(295, 10);
            this.btnSelect.Margin = new System.Windows.Forms.Padding(10);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 24);
            this.btnSelect.TabIndex = 1003;
            this.btnSelect.Text = "S&elect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnNew
            // 
            this.btnNew.AutoSize = true;
            this.btnNew.Location = new System.Drawing.Point(390, 10);
            this.btnNew.Margin = new System.Windows.Forms.Padding(10);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 24);
            this.btnNew.TabIndex = 1004;
            this.btnNew.Text = "&New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Visible = false;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // lookupButtonPanel
            // 
            this.lookupButtonPanel.Controls.Add(this.btnSearch);
            this.lookupButtonPanel.Controls.Add(this.btnReset);
            this.lookupButtonPanel.Controls.Add(this.btnCheckAll);
            this.lookupButtonPanel.Controls.Add(this.btnSelect);
            this.lookupButtonPanel.Controls.Add(this.btnNew);
            this.lookupButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lookupButtonPanel.Location = new System.Drawing.Point(0, 196);
            this.lookupButtonPanel.Name = "lookupButtonPanel";
            this.lookupButtonPanel.Size = new System.Drawing.Size(576, 45);
            this.lookupButtonPanel.TabIndex = 1005;
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.AutoSize = true;
            this.btnCheckAll.Enabled = false;
            this.btnCheckAll.Location = new System.Drawing.Point(200, 10);
            this.btnCheckAll.Margin = new System.Windows.Forms.Padding(10);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(75, 24);
            this.btnCheckAll.TabIndex = 1002;
            this.btnCheckAll.Text = "Check &All";
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Visible = false;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // PLookupControl
            // 
            this.Name = "PLookupControl";
            this.Size = new System.Drawing.Size(580, 393);
            this.contentPanel.ResumeLayout(false);
            this.lookupButtonPanel.ResumeLayout(false);
            this.lookupButtonPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
