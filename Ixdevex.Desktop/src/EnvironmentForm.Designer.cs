using Ixdevex.UI.Desktop;
namespace Ixdevex.Desktop
{

	public class EnvironmentForm
		: PContainer
	{

	#region Initialization

		public EnvironmentForm()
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
			this.txtName = new Ixdevex.UI.Desktop.PTextBox();
			this.nomHoldingDatabase = new Ixdevex.UI.Desktop.PTextBox();
			this.grdProductPackages = new PackageGrid();
			this.grdAvailablePackages = new PackageGrid();
			this.btnPermits = new Ixdevex.UI.Desktop.PAccessButton();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add( this.txtName );
			this.contentPanel.Controls.Add( this.nomHoldingDatabase );
			this.contentPanel.Controls.Add( this.grdProductPackages );
			this.contentPanel.Controls.Add( this.grdAvailablePackages );
			this.contentPanel.Controls.Add( this.btnPermits );
			this.contentPanel.Font = new System.Drawing.Font( "Segoe UI", 9F );
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point( 2, 22 );
			this.contentPanel.Size = new System.Drawing.Size( 637, 473 );
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size( 637, 20 );
			// 
			// txtName
			// 
			this.txtName.BackColor = System.Drawing.SystemColors.Window;
			this.txtName.CaptionDistance = 5;
			this.txtName.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtName.CaptionText = "Name";
			this.txtName.DataPropertyName = "Name";
			this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtName.Format = null;
			this.txtName.Location = new System.Drawing.Point( 86, 22 );
			this.txtName.Margin = new System.Windows.Forms.Padding( 10 );
			this.txtName.MaxLength = 100;
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new System.Drawing.Size( 181, 23 );
			this.txtName.TabIndex = 0;
			// 
			// nomHoldingDatabase
			// 
			this.nomHoldingDatabase.BackColor = System.Drawing.SystemColors.Window;
			this.nomHoldingDatabase.CaptionDistance = 5;
			this.nomHoldingDatabase.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.nomHoldingDatabase.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.nomHoldingDatabase.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.nomHoldingDatabase.CaptionText = "Holding Database";
			this.nomHoldingDatabase.DataPropertyName = "HoldingDatabase";
			this.nomHoldingDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
			this.nomHoldingDatabase.Format = null;
			this.nomHoldingDatabase.Location = new System.Drawing.Point( 440, 22 );
			this.nomHoldingDatabase.Margin = new System.Windows.Forms.Padding( 10 );
			this.nomHoldingDatabase.Name = "nomHoldingDatabase";
			this.nomHoldingDatabase.ReadOnly = true;
			this.nomHoldingDatabase.Size = new System.Drawing.Size( 181, 23 );
			this.nomHoldingDatabase.TabIndex = 1;
			// 
			// grdProductPackages
			// 
			this.grdProductPackages.BorderType = Ixdevex.BorderType.ThreeD;
			this.grdProductPackages.BoundToMasterGrid = false;
			this.grdProductPackages.ContainerLayout = null;
			this.grdProductPackages.DataPropertyName = "ProductPackages";
			this.grdProductPackages.Location = new System.Drawing.Point( 21, 105 );
			this.grdProductPackages.Name = "grdProductPackages";
			this.grdProductPackages.Padding = new System.Windows.Forms.Padding( 2 );
			this.grdProductPackages.Size = new System.Drawing.Size( 600, 161 );
			this.grdProductPackages.TabIndex = 4;
			this.grdProductPackages.Title = "Product Packages";
			this.grdProductPackages.TitleBackColor = System.Drawing.SystemColors.Control;
			this.grdProductPackages.TitleFont = new System.Drawing.Font( "Arial", 8.25F );
			this.grdProductPackages.TitleForeColor = System.Drawing.SystemColors.ControlText;
			this.grdProductPackages.TitleVisibility = Ixdevex.TitleVisibility.WhenNotTabbed;
			// 
			// grdAvailablePackages
			// 
			this.grdAvailablePackages.BorderType = Ixdevex.BorderType.ThreeD;
			this.grdAvailablePackages.BoundToMasterGrid = false;
			this.grdAvailablePackages.ContainerLayout = null;
			this.grdAvailablePackages.DataPropertyName = "AvailablePackages";
			this.grdAvailablePackages.Location = new System.Drawing.Point( 21, 289 );
			this.grdAvailablePackages.Name = "grdAvailablePackages";
			this.grdAvailablePackages.Padding = new System.Windows.Forms.Padding( 2 );
			this.grdAvailablePackages.Size = new System.Drawing.Size( 600, 161 );
			this.grdAvailablePackages.TabIndex = 5;
			this.grdAvailablePackages.Title = "Available Packages";
			this.grdAvailablePackages.TitleBackColor = System.Drawing.SystemColors.Control;
			this.grdAvailablePackages.TitleFont = new System.Drawing.Font( "Arial", 8.25F );
			this.grdAvailablePackages.TitleForeColor = System.Drawing.SystemColors.ControlText;
			this.grdAvailablePackages.TitleVisibility = Ixdevex.TitleVisibility.WhenNotTabbed;
			// 
			// btnPermits
			// 
			this.btnPermits.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnPermits.DataPropertyName = "Permits";
			this.btnPermits.DisplayLayout = null;
			this.btnPermits.Location = new System.Drawing.Point( 290, 65 );
			this.btnPermits.Margin = new System.Windows.Forms.Padding( 10 );
			this.btnPermits.Name = "btnPermits";
			this.btnPermits.PaneName = null;
			this.btnPermits.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Horizontal;
			this.btnPermits.Size = new System.Drawing.Size( 57, 25 );
			this.btnPermits.TabIndex = 3;
			this.btnPermits.Text = "Permits";
			// 
			// EnvironmentForm
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Font = new System.Drawing.Font( "Segoe UI", 9F );
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "EnvironmentForm";
			this.Size = new System.Drawing.Size( 641, 497 );
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold );
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout( false );
			this.contentPanel.PerformLayout();
			this.ResumeLayout( false );

		}

		private System.ComponentModel.IContainer components = null;
		private PTextBox txtName;
		private PTextBox nomHoldingDatabase;
		private PackageGrid grdProductPackages;
		private PackageGrid grdAvailablePackages;
		private PAccessButton btnPermits;

	#endregion

	}

}
