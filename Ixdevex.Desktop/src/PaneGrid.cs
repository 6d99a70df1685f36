/*
 * A read-only grid of the child panes of a pane (PaneForm, "Panes"): a Show operation column, then
 * name, pane type, size, whether the size is a percentage, and the layout shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class PaneGrid : PContainer
    {
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        /// <summary>
        /// Owned by the components container, which Dispose releases; its DataSource is the Pane
        /// type, so the six columns bind to Pane properties by DataPropertyName.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColPaneType;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn numColPaneSize;
        private Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColSizeIsPercent;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColLayout;
        private System.ComponentModel.IContainer components = null;

        public PaneGrid()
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
        /// Show and the % check box size to their headers; the other four share the remaining width
        /// by fill weights 224, 224, 80 and 224, so of 752 units Size gets 80, about 11 percent,
        /// and each text column about 30.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColPaneType = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.numColPaneSize = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.chkColSizeIsPercent = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.nomColLayout = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(480, 182);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(480, 18);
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
            this.txtColName,
            this.txtColPaneType,
            this.numColPaneSize,
            this.chkColSizeIsPercent,
            this.nomColLayout});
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
            this.ixdevexGrid.Size = new System.Drawing.Size(480, 182);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Pane);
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
            // txtColName
            // 
            this.txtColName.DataPropertyName = "Name";
            this.txtColName.FillWeight = 224F;
            this.txtColName.HeaderText = "Name";
            this.txtColName.MaxInputLength = 100;
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;
            // 
            // txtColPaneType
            // 
            this.txtColPaneType.DataPropertyName = "PaneType";
            this.txtColPaneType.FillWeight = 224F;
            this.txtColPaneType.HeaderText = "Pane Type";
            this.txtColPaneType.MaxInputLength = 0;
            this.txtColPaneType.Name = "txtColPaneType";
            this.txtColPaneType.ReadOnly = true;
            // 
            // numColPaneSize
            // 
            this.numColPaneSize.DataPropertyName = "PaneSize";
            dataGridViewCellStyle2.Format = "G";
            this.numColPaneSize.DefaultCellStyle = dataGridViewCellStyle2;
            this.numColPaneSize.FillWeight = 80F;
            this.numColPaneSize.HeaderText = "Size";
            this.numColPaneSize.Name = "numColPaneSize";
            this.numColPaneSize.ReadOnly = true;
            // 
            // chkColSizeIsPercent
            // 
            this.chkColSizeIsPercent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColSizeIsPercent.DataPropertyName = "SizeIsPercent";
            this.chkColSizeIsPercent.HeaderText = "%";
            this.chkColSizeIsPercent.Name = "chkColSizeIsPercent";
            this.chkColSizeIsPercent.ReadOnly = true;
            this.chkColSizeIsPercent.Width = 27;
            // 
            // nomColLayout
            // 
            this.nomColLayout.DataPropertyName = "Layout";
            this.nomColLayout.FillWeight = 224F;
            this.nomColLayout.HeaderText = "Layout";
            this.nomColLayout.Name = "nomColLayout";
            this.nomColLayout.ReadOnly = true;
            // 
            // PaneGrid
            // 
            this.Name = "PaneGrid";
            this.Size = new System.Drawing.Size(480, 200);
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
