using System;
using Ixdevex;
namespace Ixdevex.UI.Desktop {
	partial class ConnectForm {
		private string originalProfileName;
		private string[] profileNames;
		private ConnectParameterSet cps;
		private PTextBox txtDatabaseProfile;
		private PCheckBox chkCreateRootDatabase;
		private PComboBox cboDatabaseType;
		private PTextBox txtDatabaseServer;
		private PTextBox txtRootDatabase;
		private PTextBox txtDomainName;
		private PCheckBox chkIntegratedSecurity;
		private PTextBox txtUserName;
		private PTextBox txtPassword;
		private PCheckBox chkAlwaysRequestDetails;
		private System.Windows.Forms.ComboBox profileCombo;
		private System.Windows.Forms.Label profileComboLabel;
		private System.Windows.Forms.Button deleteProfileButton;
		private System.Windows.Forms.Button newProfileButton;
		private System.Windows.Forms.ToolTip toolTip1;
		public ConnectForm() {
			InitializeComponent();
			ISourcePair[] sourcePairs = DatabaseType.sourcePairs;
			cboDatabaseType.DataSource = new System.ComponentModel.BindingList<ISourcePair>(sourcePairs);
			cboDatabaseType.DisplayMember = "text";
			cboDatabaseType.ValueMember = "multiValueOrdinal";
		}
		public override void SetBindings(IPContainer parent) {
			base.SetBindings(parent);
			cps = (ConnectParameterSet) this.DataSource;
			PopulateProfileCombo();
			SetEnables();
		}
		private void profileCombo_SelectionChangeCommitted(
				object sender, EventArgs e) {
			string newProfileName = (string)profileCombo.SelectedItem;
			ShowProfile(newProfileName);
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
			this.txtDatabaseProfile = new PTextBox();
			this.chkCreateRootDatabase = new PCheckBox();
			this.cboDatabaseType = new PComboBox();
			this.txtDatabaseServer = new PTextBox();
			this.txtRootDatabase = new PTextBox();
			this.txtDomainName = new PTextBox();
			this.chkIntegratedSecurity = new PCheckBox();
			this.txtUserName = new PTextBox();
			this.txtPassword = new PTextBox();
			this.chkAlwaysRequestDetails = new PCheckBox();
			this.profileCombo = new System.Windows.Forms.ComboBox();
			this.profileComboLabel = new System.Windows.Forms.Label();
			this.newProfileButton = new System.Windows.Forms.Button();
			this.deleteProfileButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// contentPanel
			//
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.deleteProfileButton);
			this.contentPanel.Controls.Add(this.newProfileButton);
			this.contentPanel.Controls.Add(this.txtDatabaseProfile);
			this.contentPanel.Controls.Add(this.chkCreateRootDatabase);
			this.contentPanel.Controls.Add(this.cboDatabaseType);
			this.contentPanel.Controls.Add(this.txtDatabaseServer);
			this.contentPanel.Controls.Add(this.txtRootDatabase);
			this.contentPanel.Controls.Add(this.txtDomainName);
			this.contentPanel.Controls.Add(this.chkIntegratedSecurity);
			this.contentPanel.Controls.Add(this.txtUserName);
			this.contentPanel.Controls.Add(this.txtPassword);
			this.contentPanel.Controls.Add(this.chkAlwaysRequestDetails);
			this.contentPanel.Controls.Add(this.profileCombo);
			this.contentPanel.Controls.Add(this.profileComboLabel);
			this.contentPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 21);
			this.contentPanel.Size = new System.Drawing.Size(512, 274);
			//
			// titleLabel
			//
			this.titleLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(512, 19);
			//
			// txtDatabaseProfile
			//
			this.txtDatabaseProfile.BackColor = System.Drawing.SystemColors.Window;
			this.txtDatabaseProfile.CaptionDistance = 5;
			this.txtDatabaseProfile.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtDatabaseProfile.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtDatabaseProfile.CaptionPosition = new CaptionPosition(3);
			this.txtDatabaseProfile.CaptionText = "Database Profile Name";
			this.txtDatabaseProfile.DataPropertyName = "DatabaseProfile";
			this.txtDatabaseProfile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDatabaseProfile.Format = null;
			this.txtDatabaseProfile.Location = new System.Drawing.Point(195, 44);
			this.txtDatabaseProfile.Margin = new System.Windows.Forms.Padding(10);
			this.txtDatabaseProfile.MaxLength = 100;
			this.txtDatabaseProfile.Name = "txtDatabaseProfile";
			this.txtDatabaseProfile.Size = new System.Drawing.Size(121, 20);
			this.txtDatabaseProfile.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtDatabaseProfile, "Name of the displayed database profile.  Rename using this box.");
			this.txtDatabaseProfile.Validating += new System.ComponentModel.CancelEventHandler(this.txtDatabaseProfile_Validating);
			this.txtDatabaseProfile.Validated += new System.EventHandler(this.txtDatabaseProfile_Validated);
			//
			// chkCreateRootDatabase
			//
			this.chkCreateRootDatabase.AutoSize = true;
			this.chkCreateRootDatabase.DataPropertyName = "CreateRootDatabase";
			this.chkCreateRootDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.chkCreateRootDatabase.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkCreateRootDatabase.Location = new System.Drawing.Point(34, 224);
			this.chkCreateRootDatabase.Margin = new System.Windows.Forms.Padding(10);
			this.chkCreateRootDatabase.Name = "chkCreateRootDatabase";
			this.chkCreateRootDatabase.Size = new System.Drawing.Size(132, 17);
			this.chkCreateRootDatabase.TabIndex = 11;
			this.chkCreateRootDatabase.Text = "Create Root Database";
			this.toolTip1.SetToolTip(this.chkCreateRootDatabase, "Set to create a new root database for the Ixdevex domain using this profile");
			this.chkCreateRootDatabase.CheckedChanged += new System.EventHandler(this.StateChanged);
			//
			// cboDatabaseType
			//
			this.cboDatabaseType.BackColor = System.Drawing.SystemColors.Window;
			this.cboDatabaseType.CaptionDistance = 5;
			this.cboDatabaseType.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cboDatabaseType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboDatabaseType.CaptionPosition = new CaptionPosition(3);
			this.cboDatabaseType.CaptionText = "Database Type";
			this.cboDatabaseType.DataPropertyName = "DatabaseType";
			this.cboDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabaseType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboDatabaseType.Location = new System.Drawing.Point(34, 105);
			this.cboDatabaseType.Margin = new System.Windows.Forms.Padding(10);
			this.cboDatabaseType.Name = "cboDatabaseType";
			this.cboDatabaseType.Size = new System.Drawing.Size(121, 21);
			this.cboDatabaseType.TabIndex = 5;
			this.toolTip1.SetToolTip(this.cboDatabaseType, "The DBMS system used  by this profile");
			//
			// txtDatabaseServer
			//
			this.txtDatabaseServer.BackColor = System.Drawing.SystemColors.Window;
			this.txtDatabaseServer.CaptionDistance = 5;
			this.txtDatabaseServer.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtDatabaseServer.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtDatabaseServer.CaptionPosition = new CaptionPosition(3);
			this.txtDatabaseServer.CaptionText = "Database Server";
			this.txtDatabaseServer.DataPropertyName = "DatabaseServer";
			this.txtDatabaseServer.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDatabaseServer.Format = null;
			this.txtDatabaseServer.Location = new System.Drawing.Point(195, 105);
			this.txtDatabaseServer.Margin = new System.Windows.Forms.Padding(10);
			this.txtDatabaseServer.MaxLength = 100;
			this.txtDatabaseServer.Name = "txtDatabaseServer";
			this.txtDatabaseServer.Size = new System.Drawing.Size(121, 20);
			this.txtDatabaseServer.TabIndex = 6;
			this.toolTip1.SetToolTip(this.txtDatabaseServer, "The name of the database server to connect to");
			//
			// txtRootDatabase
			//
			this.txtRootDatabase.BackColor = System.Drawing.SystemColors.Window;
			this.txtRootDatabase.CaptionDistance = 5;
			this.txtRootDatabase.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtRootDatabase.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtRootDatabase.CaptionPosition = new CaptionPosition(3);
			this.txtRootDatabase.CaptionText = "Root Database";
			this.txtRootDatabase.DataPropertyName = "RootDatabase";
			this.txtRootDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtRootDatabase.Format = null;
			this.txtRootDatabase.Location = new System.Drawing.Point(355, 104);
			this.txtRootDatabase.Margin = new System.Windows.Forms.Padding(10);
			this.txtRootDatabase.MaxLength = 100;
			this.txtRootDatabase.Name = "txtRootDatabase";
			this.txtRootDatabase.Size = new System.Drawing.Size(121, 20);
			this.txtRootDatabase.TabIndex = 7;
			this.toolTip1.SetToolTip(this.txtRootDatabase, "The name of the database / catalog / schema on the server holding the root databa" +
					"se");
			//
			// txtDomainName
			//
			this.txtDomainName.BackColor = System.Drawing.SystemColors.Window;
			this.txtDomainName.CaptionDistance = 5;
			this.txtDomainName.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtDomainName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtDomainName.CaptionPosition = new CaptionPosition(3);
			this.txtDomainName.CaptionText = "Domain Name";
			this.txtDomainName.DataPropertyName = "DomainName";
			this.txtDomainName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDomainName.Format = null;
			this.txtDomainName.Location = new System.Drawing.Point(195, 222);
			this.txtDomainName.Margin = new System.Windows.Forms.Padding(10);
			this.txtDomainName.MaxLength = 100;
			this.txtDomainName.Name = "txtDomainName";
			this.txtDomainName.Size = new System.Drawing.Size(121, 20);
			this.txtDomainName.TabIndex = 12;
			this.toolTip1.SetToolTip(this.txtDomainName, "THe name of the Ixdevex domain to create");
			//
			// chkIntegratedSecurity
			//
			this.chkIntegratedSecurity.AutoSize = true;
			this.chkIntegratedSecurity.DataPropertyName = "IntegratedSecurity";
			this.chkIntegratedSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.chkIntegratedSecurity.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkIntegratedSecurity.Location = new System.Drawing.Point(34, 167);
			this.chkIntegratedSecurity.Margin = new System.Windows.Forms.Padding(10);
			this.chkIntegratedSecurity.Name = "chkIntegratedSecurity";
			this.chkIntegratedSecurity.Size = new System.Drawing.Size(115, 17);
			this.chkIntegratedSecurity.TabIndex = 8;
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
			this.txtUserName.Location = new System.Drawing.Point(195, 165);
			this.txtUserName.Margin = new System.Windows.Forms.Padding(10);
			this.txtUserName.MaxLength = 100;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(121, 20);
			this.txtUserName.TabIndex = 9;
			this.toolTip1.SetToolTip(this.txtUserName, "The user name required to access the root database on the server");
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
			this.txtPassword.Location = new System.Drawing.Point(355, 164);
			this.txtPassword.Margin = new System.Windows.Forms.Padding(10);
			this.txtPassword.MaxLength = 100;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(121, 20);
			this.txtPassword.TabIndex = 10;
			this.toolTip1.SetToolTip(this.txtPassword, "The password required to access the root database on the server");
			//
			// chkAlwaysRequestDetails
			//
			this.chkAlwaysRequestDetails.AutoSize = true;
			this.chkAlwaysRequestDetails.DataPropertyName = "AlwaysRequestDetails";
			this.chkAlwaysRequestDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.chkAlwaysRequestDetails.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkAlwaysRequestDetails.Location = new System.Drawing.Point(355, 224);
			this.chkAlwaysRequestDetails.Margin = new System.Windows.Forms.Padding(10);
			this.chkAlwaysRequestDetails.Name = "chkAlwaysRequestDetails";
			this.chkAlwaysRequestDetails.Size = new System.Drawing.Size(137, 17);
			this.chkAlwaysRequestDetails.TabIndex = 13;
			this.chkAlwaysRequestDetails.Text = "Always Request Details";
			this.toolTip1.SetToolTip(this.chkAlwaysRequestDetails, "Set to always show this dialogue box when initialising Ixdevex");
			//
			// profileCombo
			//
			this.profileCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.profileCombo.FormattingEnabled = true;
			this.profileCombo.Location = new System.Drawing.Point(34, 44);
			this.profileCombo.Name = "profileCombo";
			this.profileCombo.Size = new System.Drawing.Size(121, 21);
			this.profileCombo.TabIndex = 1;
			this.toolTip1.SetToolTip(this.profileCombo, "Select the database profile to use to connect");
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
			// newProfileButton
			//
			this.newProfileButton.Location = new System.Drawing.Point(355, 42);
			this.newProfileButton.Name = "newProfileButton";
			this.newProfileButton.Size = new System.Drawing.Size(46, 23);
			this.newProfileButton.TabIndex = 3;
			this.newProfileButton.Text = "&New";
			this.toolTip1.SetToolTip(this.newProfileButton, "Create a new database profile");
			this.newProfileButton.UseVisualStyleBackColor = true;
			this.newProfileButton.Click += new System.EventHandler(this.newProfileButton_Click);
			//
			// deleteProfileButton
			//
			this.deleteProfileButton.Location = new System.Drawing.Point(430, 42);
			this.deleteProfileButton.Name = "deleteProfileButton";
			this.deleteProfileButton.Size = new System.Drawing.Size(46, 23);
			this.deleteProfileButton.TabIndex = 4;
			this.deleteProfileButton.Text = "&Delete";
			this.toolTip1.SetToolTip(this.deleteProfileButton, "Delete the displayed database profile");
			this.deleteProfileButton.UseVisualStyleBackColor = true;
			this.deleteProfileButton.Click += new System.EventHandler(this.deleteProfileButton_Click);
			//
			// ConnectForm
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "ConnectForm";
			this.Size = new System.Drawing.Size(516, 297);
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
