namespace Ixdevex.Desktop {
	
	
	public class PrincipalLookup : Ixdevex.UI.Desktop.PLookupControl {
		
		private Ixdevex.UI.Desktop.PTextBox txtIdentification;

		System.ComponentModel.IContainer components = null;
		
		public PrincipalLookup() {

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

            this.txtIdentification = new Ixdevex.UI.Desktop.PTextBox();
            ((System.Windows.Forms.Control)(this.contentPanel)).SuspendLayout();
            this.SuspendLayout();

            //choiceGrid

            ((System.Windows.Forms.Control)(this.choiceGrid)).Location = new System.Drawing.Point(0, 103);
            ((System.Windows.Forms.Control)(this.choiceGrid)).Size = new System.Drawing.Size(342, 125);

            //lookupButtonPanel

            ((System.Windows.Forms.Control)(this.lookupButtonPanel)).Location = new System.Drawing.Point(0, 58);
            ((System.Windows.Forms.Control)(this.lookupButtonPanel)).Size = new System.Drawing.Size(342, 45);

            //contentPanel

            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.Add(this.txtIdentification);
            ((System.Windows.Forms.Control)(this.contentPanel)).Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            ((System.Windows.Forms.Control)(this.contentPanel)).Location = new System.Drawing.Point(2, 23);
            ((System.Windows.Forms.Control)(this.contentPanel)).Size = new System.Drawing.Size(342, 228);
            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.SetChildIndex(((System.Windows.Forms.Control)(this.txtIdentification)), 0);
            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.SetChildIndex(this.choiceGrid, 0);
            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.SetChildIndex(this.lookupButtonPanel, 0);

            //titleLabel

            titleLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            titleLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            titleLabel.Size = new System.Drawing.Size(342, 21);

            //txtIdentification

            ((System.Windows.Forms.Control)(this.txtIdentification)).BackColor = System.Drawing.SystemColors.Window;
            this.txtIdentification.CaptionDistance = 5;
            this.txtIdentification.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.txtIdentification.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtIdentification.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtIdentification.CaptionText = "Identification";
            this.txtIdentification.DataPropertyName = "*/E*/PIxdevex/PPrincipal/Identification";
            ((System.Windows.Forms.Control)(this.txtIdentification)).ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtIdentification.Format = null;
            ((System.Windows.Forms.Control)(this.txtIdentification)).Location = new System.Drawing.Point(102, 20);
            ((System.Windows.Forms.Control)(this.txtIdentification)).Margin = new System.Windows.Forms.Padding(10);
            ((System.Windows.Forms.TextBoxBase)(this.txtIdentification)).MaxLength = 100;
            ((System.Windows.Forms.Control)(this.txtIdentification)).Name = "txtIdentification";
            ((System.Windows.Forms.Control)(this.txtIdentification)).Size = new System.Drawing.Size(224, 23);
            ((System.Windows.Forms.Control)(this.txtIdentification)).TabIndex = 0;

            //PrincipalLookup

            this.AllowNew = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "PrincipalLookup";
            this.OperationName = "Show";
            this.SearchClassName = "Ixdevex.Principal";
            this.SelectImageKey = "Go";
            this.SetAutoHeaders = true;
            this.Size = new System.Drawing.Size(346, 253);
            this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
            this.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            ((System.Windows.Forms.Control)(this.contentPanel)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.contentPanel)).PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
