/*
 * The connect dialogue of a viewer: the user picks a stored connection profile of the bound
 * ConnectParameterSet and edits the host of the Ixdevex domain server and the credentials. A viewer
 * only connects to an existing domain, so CreateRootDatabase is cleared on binding; profiles are
 * created, renamed and deleted with ConnectForm.
 */
using System;
using System.ComponentModel;
using Ixdevex;
namespace Ixdevex.UI.Desktop {
	public class ViewerConnectForm : PContainer {
		private ConnectParameterSet cps;
		private PTextBox txtDomainHostName;
		private PCheckBox chkIntegratedSecurity;
		private PTextBox txtUserName;
		private PTextBox txtPassword;
		private PCheckBox chkAlwaysRequestDetails;
		private System.Windows.Forms.ComboBox profileCombo;
		private System.Windows.Forms.Label profileComboLabel;
		private System.Windows.Forms.ToolTip toolTip1;
		public ViewerConnectForm() {
			InitializeComponent();
		}
		/// <summary>
		/// DataSource must be a ConnectParameterSet for the cast to work. CreateRootDatabase is
		/// cleared before the combo is filled. SetEnables runs last so that the credential boxes
		/// match the bound IntegratedSecurity value.
		/// </summary>
		public override void SetBindings(IPContainer parent) {
			base.SetBindings(parent);
			cps = (ConnectParameterSet) this.DataSource;
			cps.CreateRootDatabase = false;
			PopulateProfileCombo();
			SetEnables();
		}
		/// <summary>
		/// Fires only on a user's choice, so setting SelectedItem in PopulateProfileCombo does not
		/// reload. The profile's values are read from the registry, and CreateRootDatabase is
		/// cleared after the read because the read may overwrite it. RefreshAllFromDataSource then
		/// shows the new values in the boxes.
		/// </summary>
		private void profileCombo_SelectionChangeCommitted(
				object sender, EventArgs e) {
			cps.DatabaseProfile = (string)profileCombo.SelectedItem;
			cps.ReadFromRegistry();
			cps.CreateRootDatabase = false;
			RefreshAllFromDataSource();
			SetEnables();
		}
		private void StateChanged(object sender, EventArgs e) {
			SetEnables();
		}
		private void PopulateProfileCombo() {
			profileCombo.Items.Clear();
			profileCombo.Items.AddRange(cps.GetProfileNames());
			// Selects the profile cps already holds; if that name is not in the list, nothing is
			// selected.
			profileCombo.SelectedItem = cps.DatabaseProfile;
		}
		/// <summary>
		/// User name and password can be edited only while integrated security is off. This runs on
		/// every check change through StateChanged.
		/// </summary>
		private void SetEnables() {
			bool needCredentials = !chkIntegratedSecurity.Checked;
			txtUserName.Enabled = needCredentials;
			txtPassword.Enabled = needCredentials;
		}
		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.txtDomainHostName = new PTextBox();
			this.chkIntegratedSecurity = new PCheckBox();
			this.txtUserName = new PTextBox();
			this.txtPassword = new PTextBox();
			this.chkAlwaysRequestDetails = new PCheckBox();
			this.profileCombo = new System.Windows.Forms.ComboBox();
			this.profileComboLabel = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// contentPanel
			//
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.txtDomainHostName);
			this.contentPanel.Controls.Add(this.chkIntegratedSecurity);
			this.contentPanel.Controls.Add(this.txtUserName);
			this.contentPanel.Controls.Add(this.txtPassword);
			this.contentPanel.Controls.Add(this.chkAlwaysRequestDetails);
			this.contentPanel.Controls.Add(this.profileCombo);
			this.contentPanel.Controls.Add(this.profileComboLabel);
			this.contentPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 21);
			this.contentPanel.Size = new System.Drawing.Size(512, 214);
			//
			// titleLabel
			//
			this.titleLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(512, 19);
			//
			// txtDomainHostName
			//
			this.txtDomainHostName.BackColor = System.Drawing.SystemColors.Window;
			this.txtDomainHostName.CaptionDistance = 5;
			this.txtDomainHostName.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtDomainHostName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtDomainHostName.CaptionPosition = new CaptionPosition(3);
			this.txtDomainHostName.CaptionText = "Domain Host";
			this.txtDomainHostName.DataPropertyName = "DomainHostName";
			this.txtDomainHostName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDomainHostName.Format = null;
			this.txtDomainHostName.Location = new System.Drawing.Point(195, 44);
			this.txtDomainHostName.Margin = new System.Windows.Forms.Padding(10);
			this.txtDomainHostName.MaxLength = 100;
			this.txtDomainHostName.Name = "txtDomainHostName";
			this.txtDomainHostName.Size = new System.Drawing.Size(281, 20);
			this.txtDomainHostName.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtDomainHostName, "The name of the host serving the Ixdevex domain");
			//
			// chkIntegratedSecurity
			//
			this.chkIntegratedSecurity.AutoSize = true;
			this.chkIntegratedSecurity.DataPropertyName = "IntegratedSecurity";
			this.chkIntegratedSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.chkIntegratedSecurity.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkIntegratedSecurity.Location = new System.Drawing.Point(34, 107);
			this.chkIntegratedSecurity.Margin = new System.Windows.Forms.Padding(10);
			this.chkIntegratedSecurity.Name = "chkIntegratedSecurity";
			this.chkIntegratedSecurity.Size = new System.Drawing.Size(115, 17);
			this.chkIntegratedSecurity.TabIndex = 3;
			this.chkIntegratedSecurity.Text = "Integrated Security";
			this.toolTip1.SetToolTip(this.chkIntegratedSecurity, "Set to use Windows authentication, clear to use user name and password");
			this.chkIntegratedSecurity.CheckedChanged += new System.EventHandler(this.StateChanged);
			//
			// txtUserName
			//
			this.txtUserName.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserName.CaptionDistance = 5;
			this.txtUserName.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtUserName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtUserName.CaptionPosition = new CaptionPosition(3);
			this.txtUserName.CaptionText = "User Name";
			this.txtUserName.DataPropertyName = "UserName";
			this.txtUserName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtUserName.Format = null;
			this.txtUserName.Location = new System.Drawing.Point(195, 105);
			this.txtUserName.Margin = new System.Windows.Forms.Padding(10);
			this.txtUserName.MaxLength = 100;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(121, 20);
			this.txtUserName.TabIndex = 4;
			this.toolTip1.SetToolTip(this.txtUserName, "The user name required to access the domain");
			//
			// txtPassword
			//
			this.txtPassword.BackColor = System.Drawing.SystemColors.Window;
			this.txtPassword.CaptionDistance = 5;
			this.txtPassword.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtPassword.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtPassword.CaptionPosition = new CaptionPosition(3);
			this.txtPassword.CaptionText = "Password";
			this.txtPassword.DataPropertyName = "Password";
			this.txtPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPassword.Format = null;
			this.txtPassword.Location = new System.Drawing.Point(355, 104);
			this.txtPassword.Margin = new System.Windows.Forms.Padding(10);
			this.txtPassword.MaxLength = 100;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(121, 20);
			this.txtPassword.TabIndex = 5;
			this.toolTip1.SetToolTip(this.txtPassword, "The password required to access the domain");
			//
			// chkAlwaysRequestDetails
			//
			this.chkAlwaysRequestDetails.AutoSize = true;
			this.chkAlwaysRequestDetails.DataPropertyName = "AlwaysRequestDetails";
			this.chkAlwaysRequestDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.chkAlwaysRequestDetails.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkAlwaysRequestDetails.Location = new System.Drawing.Point(34, 164);
			this.chkAlwaysRequestDetails.Margin = new System.Windows.Forms.Padding(10);
			this.chkAlwaysRequestDetails.Name = "chkAlwaysRequestDetails";
			this.chkAlwaysRequestDetails.Size = new System.Drawing.Size(137, 17);
			this.chkAlwaysRequestDetails.TabIndex = 6;
			this.chkAlwaysRequestDetails.Text = "Always Request Details";
			this.toolTip1.SetToolTip(this.chkAlwaysRequestDetails, "Set to always show this dialogue box when starting the viewer");
			//
			// profileCombo
			//
			this.profileCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.profileCombo.FormattingEnabled = true;
			this.profileCombo.Location = new System.Drawing.Point(34, 44);
			this.profileCombo.Name = "profileCombo";
			this.profileCombo.Size = new System.Drawing.Size(121, 21);
			this.profileCombo.TabIndex = 1;
			this.toolTip1.SetToolTip(this.profileCombo, "Select the profile to use to connect");
			this.profileCombo.SelectionChangeCommitted += new System.EventHandler(this.profileCombo_SelectionChangeCommitted);
			//
			// profileComboLabel
			//
			this.profileComboLabel.AutoSize = true;
			this.profileComboLabel.Location = new System.Drawing.Point(35, 27);
			this.profileComboLabel.Name = "profileComboLabel";
			this.profileComboLabel.Size = new System.Drawing.Size(69, 13);
			this.profileComboLabel.TabIndex = 0;
			this.profileComboLabel.Text = "Select Profile";
			//
			// ViewerConnectForm
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "ViewerConnectForm";
			this.Size = new System.Drawing.Size(516, 237);
			this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
			this.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
