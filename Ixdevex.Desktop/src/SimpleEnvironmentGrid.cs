/*
 * Shows Environment items in a container whose title is always visible, as a Name column capped at
 * 100 characters and a read-only Holding Database column, both weighted 224 so they share the
 * width equally.
 */
namespace Ixdevex.Desktop
{
	public class SimpleEnvironmentGrid : Ixdevex.UI.Desktop.PContainer
	{
		private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
		private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColName;
		private Ixdevex.UI.Desktop.PGridTextBoxColumn nomColHoldingDatabase;
		private System.ComponentModel.IContainer components = null;

		public SimpleEnvironmentGrid()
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
			this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.txtColName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.nomColHoldingDatabase = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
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
			// 
			// ixdevexGrid
			// 
			this.ixdevexGrid.AllowUserToAddRows = false;
			this.ixdevexGrid.AllowUserToDeleteRows = false;
			this.ixdevexGrid.AutoGenerateColumns = false;
			this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ixdevexGrid.DataPropertyName = null;
			this.ixdevexGrid.DataSource = this.bindingSource;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle1;
			this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
			this.ixdevexGrid.Name = "ixdevexGrid";
			this.ixdevexGrid.RowHeadersWidth = 25;
			this.ixdevexGrid.TabIndex = 0;
			this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtColName,
            this.nomColHoldingDatabase});
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof(Ixdevex.Environment);
			// 
			// txtColName
			// 
			this.txtColName.DataPropertyName = "Name";
			this.txtColName.FillWeight = 224F;
			this.txtColName.HeaderText = "Name";
			this.txtColName.MaxInputLength = 100;
			this.txtColName.Name = "txtColName";
			// 
			// nomColHoldingDatabase
			// 
			this.nomColHoldingDatabase.DataPropertyName = "HoldingDatabase";
			this.nomColHoldingDatabase.FillWeight = 224F;
			this.nomColHoldingDatabase.HeaderText = "Holding Database";
			this.nomColHoldingDatabase.Name = "nomColHoldingDatabase";
			this.nomColHoldingDatabase.ReadOnly = true;
			// 
			// SimpleEnvironmentGrid
			// 
			this.Name = "SimpleEnvironmentGrid";
			this.Size = new System.Drawing.Size(448, 220);
			this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
			this.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
