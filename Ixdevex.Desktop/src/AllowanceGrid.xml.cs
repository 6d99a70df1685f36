/*
 * Shows Allowance objects in a titled grid bound through a BindingSource, with Show, Delete and
 * Remove operation columns, access columns for Operations and Layouts, and access-string and
 * recursion-type columns. Dispose frees the component container, which owns the binding source.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class AllowanceGrid : PContainer
    {
        public AllowanceGrid()
        {
            InitializeComponent();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Private Values

        /// <summary>
        /// Column auto-generation is off, so only the seven columns listed here appear. The two
        /// columns without a header-based size mode split the leftover width 224:192 (access string
        /// to recursion type).
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dgvcsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllowanceGrid));
            this.components = new System.ComponentModel.Container();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.opColDelete = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.opColRemove = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.gacColOperations = new Ixdevex.UI.Desktop.PGridAccessColumn();
            this.txtColAccessString = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.gacColLayouts = new Ixdevex.UI.Desktop.PGridAccessColumn();
            this.cboColRecursionType = new Ixdevex.UI.Desktop.PGridComboBoxColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(576, 182);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(576, 18);
            // 
            // ixdevexGrid
            // 
            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.opColShow,
            this.opColDelete,
            this.opColRemove,
            this.gacColOperations,
            this.txtColAccessString,
            this.gacColLayouts,
            this.cboColRecursionType});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dgvcsDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvcsDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvcsDefaultCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvcsDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvcsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvcsDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvcsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dgvcsDefaultCellStyle;
            this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
            this.ixdevexGrid.Name = "ixdevexGrid";
            this.ixdevexGrid.RowHeadersWidth = 25;
            this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ixdevexGrid.Size = new System.Drawing.Size(576, 182);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // opColShow
            // 
            this.opColShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColShow.HeaderText = "Show";
            this.opColShow.Name = "opColShow";
            this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
            this.opColShow.Parameters = null;
            this.opColShow.Width = 40;
            // 
            // opColDelete
            // 
            this.opColDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColDelete.HeaderText = "Delete";
            this.opColDelete.Name = "opColDelete";
            this.opColDelete.OperationName = "Ixdevex.Persistent.Collection.Delete";
            this.opColDelete.Parameters = null;
            this.opColDelete.Width = 44;
            // 
            // opColRemove
            // 
            this.opColRemove.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColRemove.HeaderText = "Remove";
            this.opColRemove.Name = "opColRemove";
            this.opColRemove.OperationName = "Ixdevex.Persistent.Collection.Remove";
            this.opColRemove.Parameters = null;
            this.opColRemove.Width = 53;
            // 
            // gacColOperations
            // 
            this.gacColOperations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColOperations.DataPropertyName = "Operations";
            this.gacColOperations.DisplayLayout = null;
            this.gacColOperations.HeaderText = "Operations";
            this.gacColOperations.Image = ((System.Drawing.Image)(resources.GetObject("gacColOperations.Image")));
            this.gacColOperations.ImageKey = "Show";
            this.gacColOperations.Name = "gacColOperations";
            this.gacColOperations.PaneName = null;
            this.gacColOperations.Width = 64;
            // 
            // txtColAccessString
            // 
            this.txtColAccessString.DataPropertyName = "AccessString";
            this.txtColAccessString.FillWeight = 224F;
            this.txtColAccessString.HeaderText = "Access String";
            this.txtColAccessString.MaxInputLength = 1000;
            this.txtColAccessString.Name = "txtColAccessString";
            // 
            // gacColLayouts
            // 
            this.gacColLayouts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColLayouts.DataPropertyName = "Layouts";
            this.gacColLayouts.DisplayLayout = null;
            this.gacColLayouts.HeaderText = "Layouts";
            this.gacColLayouts.Image = ((System.Drawing.Image)(resources.GetObject("gacColLayouts.Image")));
            this.gacColLayouts.ImageKey = "Show";
            this.gacColLayouts.Name = "gacColLayouts";
            this.gacColLayouts.PaneName = null;
            this.gacColLayouts.Width = 50;
            // 
            // cboColRecursionType
            // 
            this.cboColRecursionType.DataPropertyName = "RecursionType";
            this.cboColRecursionType.FillWeight = 192F;
            this.cboColRecursionType.HeaderText = "Recursion Type";
            this.cboColRecursionType.Name = "cboColRecursionType";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Allowance);
            // 
            // AllowanceGrid
            // 
            this.Name = "AllowanceGrid";
            this.Size = new System.Drawing.Size(576, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = BorderType.ThreeD;
            this.TitleVisibility = TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColDelete;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColRemove;
        private Ixdevex.UI.Desktop.PGridAccessColumn gacColOperations;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColAccessString;
        private Ixdevex.UI.Desktop.PGridAccessColumn gacColLayouts;
        private Ixdevex.UI.Desktop.PGridComboBoxColumn cboColRecursionType;
        private System.ComponentModel.IContainer components = null;
        #endregion Private Values
    }
}
