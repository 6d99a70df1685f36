namespace Ixdevex.Desktop
{
    public partial class EnvironmentGrid : Ixdevex.UI.Desktop.PContainer
    {
		private System.ComponentModel.IContainer components = null;
		
		
        public EnvironmentGrid()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnvironmentGrid));
			this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
			this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.nomColHoldingDatabase = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.gacColProductPackages = new Ixdevex.UI.Desktop.PGridAccessColumn();
			this.gacColAvailablePackages = new Ixdevex.UI.Desktop.PGridAccessColumn();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.ixdevexGrid);
			this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 22);
			this.contentPanel.Size = new System.Drawing.Size(591, 176);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(591, 20);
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
            this.nomColHoldingDatabase,
            this.gacColProductPackages,
            this.gacColAvailablePackages});
			this.ixdevexGrid.DataPropertyName = null;
			this.ixdevexGrid.DataSource = this.bindingSource;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
			this.ixdevexGrid.Size = new System.Drawing.Size(591, 176);
			this.ixdevexGrid.TabIndex = 0;
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof(Environment);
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
			this.txtColName.FillWeight = 192F;
			this.txtColName.HeaderText = "Name";
			this.txtColName.MaxInputLength = 100;
			this.txtColName.Name = "txtColName";
			this.txtColName.ReadOnly = true;
			// 
			// nomColHoldingDatabase
			// 
			this.nomColHoldingDatabase.DataPropertyName = "HoldingDatabase";
			this.nomColHoldingDatabase.FillWeight = 192F;
			this.nomColHoldingDatabase.HeaderText = "Holding Database";
			this.nomColHoldingDatabase.Name = "nomColHoldingDatabase";
			this.nomColHoldingDatabase.ReadOnly = true;
			// 
			// gacColProductPackages
			// 
			this.gacColProductPackages.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.gacColProductPackages.DataPropertyName = "ProductPackages";
			this.gacColProductPackages.DisplayLayout = null;
			this.gacColProductPackages.HeaderText = "Product Packages";
			this.gacColProductPackages.Image = ((System.Drawing.Image)(resources.GetObject("gacColProductPackages.Image")));
			this.gacColProductPackages.ImageKey = "Show";
			this.gacColProductPackages.Name = "gacColProductPackages";
			this.gacColProductPackages.PaneName = null;
			this.gacColProductPackages.Width = 107;
			// 
			// gacColAvailablePackages
			// 
			this.gacColAvailablePackages.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.gacColAvailablePackages.DataPropertyName = "AvailablePackages";
			this.gacColAvailablePackages.DisplayLayout = null;
			this.gacColAvailablePackages.HeaderText = "Available Packages";
			this.gacColAvailablePackages.Image = ((System.Drawing.Image)(resources.GetObject("gacColAvailablePackages.Image")));
			this.gacColAvailablePackages.ImageKey = "Show";
			this.gacColAvailablePackages.Name = "gacColAvailablePackages";
			this.gacColAvailablePackages.PaneName = null;
			this.gacColAvailablePackages.Width = 113;
			// 
			// EnvironmentGrid
			// 
			this.Name = "EnvironmentGrid";
			this.Size = new System.Drawing.Size(595, 200);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			this.ResumeLayout(false);

        }
		private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
		private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
		private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
		private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColHoldingDatabase;
		private Ixdevex.UI.Desktop.PGridAccessColumn gacColProductPackages;
		private Ixdevex.UI.Desktop.PGridAccessColumn gacColAvailablePackages;


      }
}
