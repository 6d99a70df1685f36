using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public partial class OperationGrid : PContainer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OperationGrid()
        {
            InitializeComponent();
        }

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 =
                new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new PGrid();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColFriendlyName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.chkColStandardOperation = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.chkColCollective = new Ixdevex.UI.Desktop.PGridCheckBoxColumn();
            this.txtColOperationVisibility = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(570, 176);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(570, 20);
            // 
            // ixdevexGrid
            // 
            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
            {
                this.opColShow, this.txtColName, this.txtColFriendlyName, this.chkColStandardOperation,
                this.chkColCollective, this.txtColOperationVisibility
            });
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
            this.ixdevexGrid.Name = "ixdevexGrid";
            this.ixdevexGrid.RowHeadersWidth = 25;
            this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ixdevexGrid.Size = new System.Drawing.Size(570, 176);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Ixdevex.Operation);
            // 
            // opColShow
            // 
            this.opColShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColShow.HeaderText = "Show";
            this.opColShow.Name = "opColShow";
            this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
            this.opColShow.Parameters = null;
            this.opColShow.Width = 42;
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
            // chkColStandardOperation
            // 
            this.chkColStandardOperation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColStandardOperation.DataPropertyName = "StandardOperation";
            this.chkColStandardOperation.HeaderText = "Standard";
            this.chkColStandardOperation.Name = "chkColStandardOperation";
            this.chkColStandardOperation.ReadOnly = true;
            this.chkColStandardOperation.Width = 60;
            // 
            // chkColCollective
            // 
            this.chkColCollective.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.chkColCollective.DataPropertyName = "Collective";
            this.chkColCollective.HeaderText = "Collective";
            this.chkColCollective.Name = "chkColCollective";
            this.chkColCollective.ReadOnly = true;
            this.chkColCollective.Width = 65;
            // 
            // txtColOperationVisibility
            // 
            this.txtColOperationVisibility.DataPropertyName = "OperationVisibility";
            this.txtColOperationVisibility.FillWeight = 192F;
            this.txtColOperationVisibility.HeaderText = "Visibility";
            this.txtColOperationVisibility.MaxInputLength = 0;
            this.txtColOperationVisibility.Name = "txtColOperationVisibility";
            this.txtColOperationVisibility.ReadOnly = true;
            // 
            // OperationGrid
            // 
            this.Name = "OperationGrid";
            this.Size = new System.Drawing.Size(574, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private PGrid ixdevexGrid;
        private System.Windows.Forms.BindingSource bindingSource;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColFriendlyName;
        private Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColStandardOperation;
        private Ixdevex.UI.Desktop.PGridCheckBoxColumn chkColCollective;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColOperationVisibility;
    }
}
