/*
 * A read-only grid of the sub-groups of an operation group (OperationGroupForm,
 * "OperationGroups"): a Show operation column, then slot, name and friendly name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class OperationGroupGrid : PContainer
    {
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        /// <summary>
        /// Owned by the components container, so Dispose releases it; its DataSource is the
        /// OperationGroup type, so columns bind to that type's properties by DataPropertyName
        /// before any list is given.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn numColSlot;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColFriendlyName;
        private System.ComponentModel.IContainer components = null;

        public OperationGroupGrid()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.numColSlot = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColFriendlyName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(557, 182);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(557, 18);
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
            this.opColShow,
            this.numColSlot,
            this.txtColName,
            this.txtColFriendlyName});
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
            this.ixdevexGrid.Size = new System.Drawing.Size(557, 182);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(OperationGroup);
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
            // numColSlot
            // 
            this.numColSlot.DataPropertyName = "Slot";
            dataGridViewCellStyle2.Format = "G";
            this.numColSlot.DefaultCellStyle = dataGridViewCellStyle2;
            this.numColSlot.FillWeight = 80F;
            this.numColSlot.HeaderText = "Slot";
            this.numColSlot.Name = "numColSlot";
            this.numColSlot.ReadOnly = true;
            // 
            // txtColName
            // 
            this.txtColName.DataPropertyName = "Name";
            this.txtColName.FillWeight = 224F;
            this.txtColName.HeaderText = "Name";
            this.txtColName.MaxInputLength = 100;
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;
            // 
            // txtColFriendlyName
            // 
            this.txtColFriendlyName.DataPropertyName = "FriendlyName";
            this.txtColFriendlyName.FillWeight = 224F;
            this.txtColFriendlyName.HeaderText = "Friendly Name";
            this.txtColFriendlyName.MaxInputLength = 100;
            this.txtColFriendlyName.Name = "txtColFriendlyName";
            this.txtColFriendlyName.ReadOnly = true;
            // 
            // OperationGroupGrid
            // 
            this.Name = "OperationGroupGrid";
            this.Size = new System.Drawing.Size(557, 200);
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
