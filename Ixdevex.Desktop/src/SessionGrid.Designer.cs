using Ixdevex.UI.Desktop;
namespace Ixdevex.Desktop
{

	public class SessionGrid
		: PContainer
	{

	#region Initialization

		public SessionGrid()
		{
			InitializeComponent();
		}

	#endregion

	#region Discarding

		protected override void Dispose(
			bool disposing
			)
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

	#endregion

	#region Display

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
			this.bindingSource = new System.Windows.Forms.BindingSource( this.components );
			this.datColStartedAt = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.datColEndedAt = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.nomColPackage = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)( this.ixdevexGrid ) ).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.bindingSource ) ).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add( this.ixdevexGrid );
			this.contentPanel.Font = new System.Drawing.Font( "Segoe UI", 9F );
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point( 2, 22 );
			this.contentPanel.Size = new System.Drawing.Size( 479, 176 );
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size( 479, 20 );
			// 
			// ixdevexGrid
			// 
			this.ixdevexGrid.AllowUserToAddRows = false;
			this.ixdevexGrid.AllowUserToDeleteRows = false;
			this.ixdevexGrid.AutoGenerateColumns = false;
			this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ixdevexGrid.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
			this.datColStartedAt,
			this.datColEndedAt,
			this.nomColPackage} );
			this.ixdevexGrid.DataPropertyName = null;
			this.ixdevexGrid.DataSource = this.bindingSource;
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle11.Font = new System.Drawing.Font( "Segoe UI", 9F );
			dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle11;
			this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ixdevexGrid.Location = new System.Drawing.Point( 0, 0 );
			this.ixdevexGrid.Name = "ixdevexGrid";
			this.ixdevexGrid.RowHeadersWidth = 25;
			this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ixdevexGrid.Size = new System.Drawing.Size( 479, 176 );
			this.ixdevexGrid.TabIndex = 0;
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof( Ixdevex.Session );
			// 
			// datColStartedAt
			// 
			this.datColStartedAt.DataPropertyName = "StartedAt";
			dataGridViewCellStyle12.Format = "g";
			this.datColStartedAt.DefaultCellStyle = dataGridViewCellStyle12;
			this.datColStartedAt.FillWeight = 128F;
			this.datColStartedAt.HeaderText = "Started At";
			this.datColStartedAt.Name = "datColStartedAt";
			this.datColStartedAt.ReadOnly = true;
			// 
			// datColEndedAt
			// 
			this.datColEndedAt.DataPropertyName = "EndedAt";
			dataGridViewCellStyle13.Format = "g";
			this.datColEndedAt.DefaultCellStyle = dataGridViewCellStyle13;
			this.datColEndedAt.FillWeight = 128F;
			this.datColEndedAt.HeaderText = "Ended At";
			this.datColEndedAt.Name = "datColEndedAt";
			this.datColEndedAt.ReadOnly = true;
			// 
			// nomColPackage
			// 
			this.nomColPackage.DataPropertyName = "Package";
			this.nomColPackage.FillWeight = 224F;
			this.nomColPackage.HeaderText = "Package";
			this.nomColPackage.Name = "nomColPackage";
			this.nomColPackage.ReadOnly = true;
			// 
			// SessionGrid
			// 
			this.Name = "SessionGrid";
			this.Size = new System.Drawing.Size( 483, 200 );
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)( this.ixdevexGrid ) ).EndInit();
			((System.ComponentModel.ISupportInitialize)( this.bindingSource ) ).EndInit();
			this.ResumeLayout( false );

		}

		private System.ComponentModel.IContainer components = null;
		private PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
		private PGridTextBoxColumn datColStartedAt;
		private PGridTextBoxColumn datColEndedAt;
		private PGridTextBoxColumn nomColPackage;

	#endregion

	}

}
