namespace Ixdevex.Desktop {
	
	
	public class DatabaseGrid : Ixdevex.UI.Desktop.PContainer {
		
		private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		
		private System.Windows.Forms.BindingSource bindingSource;
		
		private Ixdevex.UI.Desktop.PGridOperationColumn opColShow;
		
		private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
		
		private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColConnectString;
		
		private Ixdevex.UI.Desktop.PGridComboBoxColumn cboColDatabaseType;
        
        private System.ComponentModel.IContainer components = null;
        
        public DatabaseGrid() {
            this.InitializeComponent();
        }

		protected override void Dispose(bool disposing) {
            if (((disposing && (components != null))
                        == true)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.txtColConnectString = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.cboColDatabaseType = new Ixdevex.UI.Desktop.PGridComboBoxColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.Windows.Forms.Control)(this.contentPanel)).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();

            //contentPanel

            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.Add(this.ixdevexGrid);
            ((System.Windows.Forms.Control)(this.contentPanel)).Location = new System.Drawing.Point(2, 16);
            ((System.Windows.Forms.Control)(this.contentPanel)).Size = new System.Drawing.Size(596, 182);

            //titleLabel

            titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            titleLabel.Size = new System.Drawing.Size(596, 14);

            //ixdevexGrid

            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                        this.opColShow,
                        this.txtColName,
                        this.txtColConnectString,
                        this.cboColDatabaseType});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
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
            this.ixdevexGrid.Size = new System.Drawing.Size(596, 182);
            this.ixdevexGrid.TabIndex = 0;

            //opColShow

            this.opColShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColShow.HeaderText = "Show";
            this.opColShow.Name = "opColShow";
            this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
            this.opColShow.Parameters = null;
            this.opColShow.Width = 40;

            //txtColName

            this.txtColName.DataPropertyName = "Name";
            this.txtColName.FillWeight = 224F;
            this.txtColName.HeaderText = "Name";
            this.txtColName.MaxInputLength = 100;
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;

            //txtColConnectString

            this.txtColConnectString.DataPropertyName = "ConnectString";
            this.txtColConnectString.FillWeight = 224F;
            this.txtColConnectString.HeaderText = "Connect String";
            this.txtColConnectString.MaxInputLength = 1000;
            this.txtColConnectString.Name = "txtColConnectString";
            this.txtColConnectString.ReadOnly = true;

            //cboColDatabaseType

            this.cboColDatabaseType.DataPropertyName = "DatabaseType";
            this.cboColDatabaseType.FillWeight = 224F;
            this.cboColDatabaseType.HeaderText = "Database Type";
            this.cboColDatabaseType.Name = "cboColDatabaseType";
            this.cboColDatabaseType.ReadOnly = true;

            //bindingSource

            this.bindingSource.DataSource = typeof(Ixdevex.Database);

            //DatabaseGrid

            this.Name = "DatabaseGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            ((System.Windows.Forms.Control)(this.contentPanel)).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }

    }

}
