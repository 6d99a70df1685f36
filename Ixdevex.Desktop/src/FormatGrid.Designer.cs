using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public partial class FormatGrid
    {
        private System.ComponentModel.IContainer components = null;
        private PGrid ixdevexGrid;
        private BindingSource bindingSource;
        private PGridOperationColumn opColShow;
        private PGridTextBoxColumn txtColName;
        private PGridTextBoxColumn txtColDefaultFor;
        private PGridTextBoxColumn txtColAllowedIn;
        private PGridTextBoxColumn txtColMemberItemQuantity;
        private PGridTextBoxColumn txtColMemberBaseDataType;
        private PGridCheckBoxColumn chkColReadOnly;
        private PGridAccessColumn gacColImplementations;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatGrid));
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColDefaultFor = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColAllowedIn = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColMemberItemQuantity = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColMemberBaseDataType = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.chkColReadOnly = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.gacColImplementations = new Ixdevex.UI.Desktop.PGridAccessColumn();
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
            this.txtColName,
            this.txtColDefaultFor,
            this.txtColAllowedIn,
            this.txtColMemberItemQuantity,
            this.txtColMemberBaseDataType,
            this.chkColReadOnly,
            this.gacColImplementations});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle2;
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
            this.bindingSource.DataSource = typeof(Format);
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
            // txtColDefaultFor
            // 
            this.txtColDefaultFor.DataPropertyName = "DefaultFor";
            this.txtColDefaultFor.FillWeight = 224F;
            this.txtColDefaultFor.HeaderText = "Default For";
            this.txtColDefaultFor.MaxInputLength = 0;
            this.txtColDefaultFor.Name = "txtColDefaultFor";
            this.txtColDefaultFor.ReadOnly = true;
            // 
            // txtColAllowedIn
            // 
            this.txtColAllowedIn.DataPropertyName = "AllowedIn";
            this.txtColAllowedIn.FillWeight = 224F;
            this.txtColAllowedIn.HeaderText = "Allowed In";
            this.txtColAllowedIn.MaxInputLength = 0;
            this.txtColAllowedIn.Name = "txtColAllowedIn";
            this.txtColAllowedIn.ReadOnly = true;
            // 
            // txtColMemberItemQuantity
            // 
            this.txtColMemberItemQuantity.DataPropertyName = "MemberItemQuantity";
            this.txtColMemberItemQuantity.FillWeight = 224F;
            this.txtColMemberItemQuantity.HeaderText = "Member Quantity";
            this.txtColMemberItemQuantity.MaxInputLength = 0;
            this.txtColMemberItemQuantity.Name = "txtColMemberItemQuantity";
            this.txtColMemberItemQuantity.ReadOnly = true;
            // 
            // txtColMemberBaseDataType
            // 
            this.txtColMemberBaseDataType.DataPropertyName = "MemberBaseDataType";
            this.txtColMemberBaseDataType.FillWeight = 224F;
            this.txtColMemberBaseDataType.HeaderText = "Base Data Types";
            this.txtColMemberBaseDataType.MaxInputLength = 0;
            this.txtColMemberBaseDataType.Name = "txtColMemberBaseDataType";
            this.txtColMemberBaseDataType.ReadOnly = true;
            // 
            // chkColReadOnly
            // 
            this.chkColReadOnly.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColReadOnly.DataPropertyName = "ReadOnly";
            this.chkColReadOnly.HeaderText = "Read Only";
            this.chkColReadOnly.Name = "chkColReadOnly";
            this.chkColReadOnly.ReadOnly = true;
            this.chkColReadOnly.Width = 63;
            // 
            // gacColImplementations
            // 
            this.gacColImplementations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColImplementations.DataPropertyName = "Implementations";
            this.gacColImplementations.DisplayLayout = null;
            this.gacColImplementations.HeaderText = "Implementations";
            this.gacColImplementations.Image = ((System.Drawing.Image)(resources.GetObject("gacColImplementations.Image")));
            this.gacColImplementations.ImageKey = "Show";
            this.gacColImplementations.Name = "gacColImplementations";
            this.gacColImplementations.PaneName = null;
            this.gacColImplementations.Width = 89;
            // 
            // FormatGrid
            // 
            this.Name = "FormatGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = Ixdevex.BorderType.Single;
            this.TitleVisibility = Ixdevex.TitleVisibility.WhenNotTabbed;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
