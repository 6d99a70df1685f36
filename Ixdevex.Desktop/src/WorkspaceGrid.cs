/*
 * A grid of the workspaces of a principal (PrincipalForm, "Workspaces"): name, layout style and
 * whether it is the startup workspace. Workspaces are made by saving one, so there is no Show
 * column.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    /// <summary>
    /// Shows Workspace objects through bindingSource. Users can edit Name and the startup check
    /// box, but they cannot add or delete rows.
    /// </summary>
    public class WorkspaceGrid : PContainer
    {
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
        /// <summary>
        /// Read-only text column, so LayoutStyle can be seen here but not changed.
        /// </summary>
        private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColLayoutStyle;
        /// <summary>
        /// Bound to StartupWorkspace. It is sized by its header, not by the fill weights that the
        /// two text columns share.
        /// </summary>
        private Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColStartupWorkspace;
        private System.ComponentModel.IContainer components = null;

        public WorkspaceGrid()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so Workspace properties other than Name, LayoutStyle and
        /// StartupWorkspace never get columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.nomColLayoutStyle = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.chkColStartupWorkspace = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(511, 182);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(511, 18);
            // 
            // ixdevexGrid
            // 
            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtColName,
            this.nomColLayoutStyle,
            this.chkColStartupWorkspace});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle;
            this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
            this.ixdevexGrid.Name = "ixdevexGrid";
            this.ixdevexGrid.RowHeadersWidth = 25;
            this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ixdevexGrid.Size = new System.Drawing.Size(511, 182);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Workspace);
            // 
            // txtColName
            // 
            this.txtColName.DataPropertyName = "Name";
            this.txtColName.FillWeight = 224F;
            this.txtColName.HeaderText = "Name";
            this.txtColName.MaxInputLength = 100;
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = false;
            // 
            // nomColLayoutStyle
            // 
            this.nomColLayoutStyle.DataPropertyName = "LayoutStyle";
            this.nomColLayoutStyle.FillWeight = 224F;
            this.nomColLayoutStyle.HeaderText = "Layout Style";
            this.nomColLayoutStyle.Name = "nomColLayoutStyle";
            this.nomColLayoutStyle.ReadOnly = true;
            // 
            // chkColStartupWorkspace
            // 
            this.chkColStartupWorkspace.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColStartupWorkspace.DataPropertyName = "StartupWorkspace";
            this.chkColStartupWorkspace.HeaderText = "Startup";
            this.chkColStartupWorkspace.Name = "chkColStartupWorkspace";
            this.chkColStartupWorkspace.ReadOnly = false;
            this.chkColStartupWorkspace.Width = 50;
            // 
            // WorkspaceGrid
            // 
            this.Name = "WorkspaceGrid";
            this.Size = new System.Drawing.Size(511, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
