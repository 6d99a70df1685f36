namespace Ixdevex.Desktop {
	
	
	public class WorkspaceSaveDialogue : Ixdevex.UI.Desktop.PContainer {
		
		private Ixdevex.UI.Desktop.PTextBox txtName;
		
		private Ixdevex.UI.Desktop.PCheckBox chkStartupWorkspace;

		
		System.ComponentModel.IContainer components = null;
		
		public WorkspaceSaveDialogue() {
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
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.chkStartupWorkspace = new Ixdevex.UI.Desktop.PCheckBox();
            ((System.Windows.Forms.Control)(this.contentPanel)).SuspendLayout();
            this.SuspendLayout();

            //contentPanel

            ((System.Windows.Forms.Control)(this.contentPanel)).BackColor = System.Drawing.SystemColors.Control;
            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.Add(this.txtName);
            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.Add(this.chkStartupWorkspace);
            ((System.Windows.Forms.Control)(this.contentPanel)).Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            ((System.Windows.Forms.Control)(this.contentPanel)).ForeColor = System.Drawing.SystemColors.ControlText;
            ((System.Windows.Forms.Control)(this.contentPanel)).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)(this.contentPanel)).Size = new System.Drawing.Size(281, 105);

            //titleLabel

            titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            titleLabel.Size = new System.Drawing.Size(281, 0);

            //txtName

            ((System.Windows.Forms.Control)(this.txtName)).BackColor = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance = 5;
            this.txtName.CaptionFont = new System.Drawing.Font("Arial", 8.25F);
            this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtName.CaptionText = "Name";
            this.txtName.DataPropertyName = "Name";
            ((System.Windows.Forms.Control)(this.txtName)).ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Format = null;
            ((System.Windows.Forms.Control)(this.txtName)).Location = new System.Drawing.Point(57, 23);
            ((System.Windows.Forms.Control)(this.txtName)).Margin = new System.Windows.Forms.Padding(10);
            ((System.Windows.Forms.TextBoxBase)(this.txtName)).MaxLength = 100;
            ((System.Windows.Forms.Control)(this.txtName)).Name = "txtName";
            ((System.Windows.Forms.Control)(this.txtName)).Size = new System.Drawing.Size(192, 20);
            ((System.Windows.Forms.Control)(this.txtName)).TabIndex = 0;

            //chkStartupWorkspace

            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).AutoSize = true;
            this.chkStartupWorkspace.DataPropertyName = "StartupWorkspace";
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).ForeColor = System.Drawing.SystemColors.ControlText;
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).Location = new System.Drawing.Point(57, 63);
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).Margin = new System.Windows.Forms.Padding(10);
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).Name = "chkStartupWorkspace";
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).Size = new System.Drawing.Size(119, 18);
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).TabIndex = 5;
            ((System.Windows.Forms.Control)(this.chkStartupWorkspace)).Text = "Startup Workspace";

            //WorkspaceSaveDialogue

            this.Name = "WorkspaceSaveDialogue";
            this.Size = new System.Drawing.Size(281, 105);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.BorderType = Ixdevex.BorderType.None;
            this.TitleVisibility = Ixdevex.TitleVisibility.NotVisible;
            ((System.Windows.Forms.Control)(this.contentPanel)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.contentPanel)).PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
