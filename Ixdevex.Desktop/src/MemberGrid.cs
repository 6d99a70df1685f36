/*
 * A bordered panel with a title bar that holds a read-only grid of Member rows: a Show operation
 * column, then slot, actual quantity, friendly name and member class. The BindingSource is given
 * only the Member type, so the grid starts with columns but no rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    /// <summary>
    /// The layout is the same as the implementation grid: an 18-pixel title over a 182-pixel
    /// content panel in a 600 by 200 control, with the grid docked to fill.
    /// </summary>
    public class MemberGrid : PContainer
    {
        private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        /// <summary>
        /// A fill weight of 80 against 224 for each of the other three fill columns gives this
        /// column 80/752 of the width left after Show, about a tenth.
        /// </summary>
        private Ixdevex.UI.Desktop.PGridTextBoxColumn numColSlot;
        /// <summary>
        /// This is a combo box column but is set read-only, so the bound ActualQuantity value is
        /// shown but not changed here.
        /// </summary>
        private Ixdevex.UI.Desktop.PGridComboBoxColumn cboColActualQuantity;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColFriendlyName;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColMemberClass;
        /// <summary>
        /// This container owns the BindingSource, so Dispose releases it with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MemberGrid()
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
        /// A second cell style is used only for the Slot column, whose general "G" format applies
        /// on top of the grid's default left-aligned Arial style.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.numColSlot = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.cboColActualQuantity = new Ixdevex.UI.Desktop.PGridComboBoxColumn();
            this.txtColFriendlyName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.nomColMemberClass = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(600, 182);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(600, 18);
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
            this.numColSlot,
            this.cboColActualQuantity,
            this.txtColFriendlyName,
            this.nomColMemberClass});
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
            this.ixdevexGrid.Size = new System.Drawing.Size(600, 182);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Member);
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
            // cboColActualQuantity
            // 
            this.cboColActualQuantity.DataPropertyName = "ActualQuantity";
            this.cboColActualQuantity.FillWeight = 224F;
            this.cboColActualQuantity.HeaderText = "Actual Quantity";
            this.cboColActualQuantity.Name = "cboColActualQuantity";
            this.cboColActualQuantity.ReadOnly = true;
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
            // nomColMemberClass
            // 
            this.nomColMemberClass.DataPropertyName = "MemberClass";
            this.nomColMemberClass.FillWeight = 224F;
            this.nomColMemberClass.HeaderText = "Member Class";
            this.nomColMemberClass.Name = "nomColMemberClass";
            this.nomColMemberClass.ReadOnly = true;
            // 
            // MemberGrid
            // 
            this.Name = "MemberGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = Ixdevex.BorderType.Single;
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
