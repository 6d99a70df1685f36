/*
 * A grid of the placements of a layout (LayoutForm, "Placements"), in their order: a Show
 * operation column, then member, caption, format and read-only flag. Only the caption and the
 * read-only flag are edited here; LayoutForm makes the whole form read-only outside the add-in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class PlacementGrid : PContainer
    {
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        /// <summary>
        /// Owned by the components container, released in Dispose; its DataSource is the Placement
        /// type, so columns bind to Placement properties by DataPropertyName.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColMember;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColCaption;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColFormat;
        private Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColReadOnly;
        private System.ComponentModel.IContainer components = null;

        public PlacementGrid()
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
        /// Rows cannot be added or deleted, so editing is limited to existing placements; Member,
        /// Caption and Format each carry fill weight 224 and split the width left after the
        /// header-sized Show and Read Only columns into equal thirds. Captions are capped at 100
        /// characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.nomColMember = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColCaption = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.nomColFormat = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.chkColReadOnly = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(519, 187);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(519, 18);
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
            this.nomColMember,
            this.txtColCaption,
            this.nomColFormat,
            this.chkColReadOnly});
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
            this.ixdevexGrid.Size = new System.Drawing.Size(519, 187);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Placement);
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
            // nomColMember
            // 
            this.nomColMember.DataPropertyName = "Member";
            this.nomColMember.FillWeight = 224F;
            this.nomColMember.HeaderText = "Member";
            this.nomColMember.Name = "nomColMember";
            this.nomColMember.ReadOnly = true;
            // 
            // txtColCaption
            // 
            this.txtColCaption.DataPropertyName = "Caption";
            this.txtColCaption.FillWeight = 224F;
            this.txtColCaption.HeaderText = "Caption";
            this.txtColCaption.MaxInputLength = 100;
            this.txtColCaption.Name = "txtColCaption";
            this.txtColCaption.ReadOnly = false;
            // 
            // nomColFormat
            // 
            this.nomColFormat.DataPropertyName = "Format";
            this.nomColFormat.FillWeight = 224F;
            this.nomColFormat.HeaderText = "Format";
            this.nomColFormat.Name = "nomColFormat";
            this.nomColFormat.ReadOnly = true;
            // 
            // chkColReadOnly
            // 
            this.chkColReadOnly.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColReadOnly.DataPropertyName = "ReadOnly";
            this.chkColReadOnly.HeaderText = "Read Only";
            this.chkColReadOnly.Name = "chkColReadOnly";
            this.chkColReadOnly.ReadOnly = false;
            this.chkColReadOnly.Width = 63;
            // 
            // PlacementGrid
            // 
            this.Name = "PlacementGrid";
            this.Size = new System.Drawing.Size(519, 205);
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
