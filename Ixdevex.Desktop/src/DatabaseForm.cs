/*
 * Editing panel for a database definition. Each field binds by DataPropertyName to a like-named
 * property of the data source. The four numeric fields use text boxes with the "G" format. The
 * type combo box and the CreatedOnServer box are read-only. Apart from layout, the class holds
 * only its constructor and Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
	public class DatabaseForm : PContainer
	{
        private Ixdevex.UI.Desktop.PTextBox txtName;
        private Ixdevex.UI.Desktop.PTextBox txtConnectString;
        private Ixdevex.UI.Desktop.PComboBox cboDatabaseType;
        private Ixdevex.UI.Desktop.PCheckBox chkCreatedOnServer;
        private Ixdevex.UI.Desktop.PTextBox numQueryTimeout;
        private Ixdevex.UI.Desktop.PTextBox numLockingQueryTimeout;
        private Ixdevex.UI.Desktop.PTextBox numQueryRetries;
        private Ixdevex.UI.Desktop.PTextBox numLockingQueryRetries;
        private SimplePackageGrid grdSupportedPackages;

	    private System.ComponentModel.IContainer components = null;

		public DatabaseForm()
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
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtConnectString = new Ixdevex.UI.Desktop.PTextBox();
            this.cboDatabaseType = new Ixdevex.UI.Desktop.PComboBox();
            this.chkCreatedOnServer = new Ixdevex.UI.Desktop.PCheckBox();
            this.numQueryTimeout = new Ixdevex.UI.Desktop.PTextBox();
            this.numLockingQueryTimeout = new Ixdevex.UI.Desktop.PTextBox();
            this.numQueryRetries = new Ixdevex.UI.Desktop.PTextBox();
            this.numLockingQueryRetries = new Ixdevex.UI.Desktop.PTextBox();
            this.grdSupportedPackages = new Ixdevex.Desktop.SimplePackageGrid();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtConnectString);
            this.contentPanel.Controls.Add(this.cboDatabaseType);
            this.contentPanel.Controls.Add(this.chkCreatedOnServer);
            this.contentPanel.Controls.Add(this.numQueryTimeout);
            this.contentPanel.Controls.Add(this.numLockingQueryTimeout);
            this.contentPanel.Controls.Add(this.numQueryRetries);
            this.contentPanel.Controls.Add(this.numLockingQueryRetries);
            this.contentPanel.Controls.Add(this.grdSupportedPackages);
            this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(549, 438);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(549, 20);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance = 5;
            this.txtName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtName.CaptionText = "Name";
            this.txtName.DataPropertyName = "Name";
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Format = null;
            this.txtName.Location = new System.Drawing.Point(103, 24);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(139, 23);
            this.txtName.TabIndex = 0;
            // 
            // txtConnectString
            // 
            this.txtConnectString.BackColor = System.Drawing.SystemColors.Window;
            this.txtConnectString.CaptionDistance = 5;
            this.txtConnectString.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConnectString.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtConnectString.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtConnectString.CaptionText = "Connect String";
            this.txtConnectString.DataPropertyName = "ConnectString";
            this.txtConnectString.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtConnectString.Format = null;
            this.txtConnectString.Location = new System.Drawing.Point(103, 64);
            this.txtConnectString.Margin = new System.Windows.Forms.Padding(10);
            this.txtConnectString.MaxLength = 1000;
            this.txtConnectString.Name = "txtConnectString";
            this.txtConnectString.Size = new System.Drawing.Size(430, 23);
            this.txtConnectString.TabIndex = 2;
            // 
            // cboDatabaseType
            // 
            this.cboDatabaseType.BackColor = System.Drawing.SystemColors.Window;
            this.cboDatabaseType.CaptionDistance = 5;
            this.cboDatabaseType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDatabaseType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboDatabaseType.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.cboDatabaseType.CaptionText = "Database Type";
            this.cboDatabaseType.DataPropertyName = "DatabaseType";
            this.cboDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabaseType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboDatabaseType.Location = new System.Drawing.Point(394, 24);
            this.cboDatabaseType.Margin = new System.Windows.Forms.Padding(10);
            this.cboDatabaseType.Name = "cboDatabaseType";
            this.cboDatabaseType.ReadOnly = true;
            this.cboDatabaseType.Size = new System.Drawing.Size(139, 23);
            this.cboDatabaseType.TabIndex = 1;
            // 
            // chkCreatedOnServer
            // 
            this.chkCreatedOnServer.AutoSize = true;
            this.chkCreatedOnServer.DataPropertyName = "CreatedOnServer";
            this.chkCreatedOnServer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCreatedOnServer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkCreatedOnServer.Location = new System.Drawing.Point(222, 184);
            this.chkCreatedOnServer.Margin = new System.Windows.Forms.Padding(10);
            this.chkCreatedOnServer.Name = "chkCreatedOnServer";
            this.chkCreatedOnServer.ReadOnly = true;
            this.chkCreatedOnServer.Size = new System.Drawing.Size(117, 18);
            this.chkCreatedOnServer.TabIndex = 7;
            this.chkCreatedOnServer.Text = "Created On Server";
            // 
            // numQueryTimeout
            // 
            this.numQueryTimeout.BackColor = System.Drawing.SystemColors.Window;
            this.numQueryTimeout.CaptionDistance = 5;
            this.numQueryTimeout.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numQueryTimeout.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numQueryTimeout.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numQueryTimeout.CaptionText = "Query Timeout";
            this.numQueryTimeout.DataPropertyName = "QueryTimeout";
            this.numQueryTimeout.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numQueryTimeout.Format = "G";
            this.numQueryTimeout.Location = new System.Drawing.Point(103, 104);
            this.numQueryTimeout.Margin = new System.Windows.Forms.Padding(10);
            this.numQueryTimeout.Name = "numQueryTimeout";
            this.numQueryTimeout.Size = new System.Drawing.Size(139, 23);
            this.numQueryTimeout.TabIndex = 3;
            // 
            // numLockingQueryTimeout
            // 
            this.numLockingQueryTimeout.BackColor = System.Drawing.SystemColors.Window;
            this.numLockingQueryTimeout.CaptionDistance = 5;
            this.numLockingQueryTimeout.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLockingQueryTimeout.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numLockingQueryTimeout.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numLockingQueryTimeout.CaptionText = "Locking Query Timeout";
            this.numLockingQueryTimeout.DataPropertyName = "LockingQueryTimeout";
            this.numLockingQueryTimeout.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numLockingQueryTimeout.Format = "G";
            this.numLockingQueryTimeout.Location = new System.Drawing.Point(394, 104);
            this.numLockingQueryTimeout.Margin = new System.Windows.Forms.Padding(10);
            this.numLockingQueryTimeout.Name = "numLockingQueryTimeout";
            this.numLockingQueryTimeout.Size = new System.Drawing.Size(139, 23);
            this.numLockingQueryTimeout.TabIndex = 4;
            // 
            // numQueryRetries
            // 
            this.numQueryRetries.BackColor = System.Drawing.SystemColors.Window;
            this.numQueryRetries.CaptionDistance = 5;
            this.numQueryRetries.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numQueryRetries.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numQueryRetries.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numQueryRetries.CaptionText = "Query Retries";
            this.numQueryRetries.DataPropertyName = "QueryRetries";
            this.numQueryRetries.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numQueryRetries.Format = "G";
            this.numQueryRetries.Location = new System.Drawing.Point(103, 144);
            this.numQueryRetries.Margin = new System.Windows.Forms.Padding(10);
            this.numQueryRetries.Name = "numQueryRetries";
            this.numQueryRetries.Size = new System.Drawing.Size(139, 23);
            this.numQueryRetries.TabIndex = 5;
            // 
            // numLockingQueryRetries
            // 
            this.numLockingQueryRetries.BackColor = System.Drawing.SystemColors.Window;
            this.numLockingQueryRetries.CaptionDistance = 5;
            this.numLockingQueryRetries.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLockingQueryRetries.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numLockingQueryRetries.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numLockingQueryRetries.CaptionText = "Locking Query Retries";
            this.numLockingQueryRetries.DataPropertyName = "LockingQueryRetries";
            this.numLockingQueryRetries.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numLockingQueryRetries.Format = "G";
            this.numLockingQueryRetries.Location = new System.Drawing.Point(394, 144);
            this.numLockingQueryRetries.Margin = new System.Windows.Forms.Padding(10);
            this.numLockingQueryRetries.Name = "numLockingQueryRetries";
            this.numLockingQueryRetries.Size = new System.Drawing.Size(139, 23);
            this.numLockingQueryRetries.TabIndex = 6;
            // 
            // grdSupportedPackages
            // 
            this.grdSupportedPackages.BorderType = Ixdevex.BorderType.Single;
            this.grdSupportedPackages.BoundToMasterGrid = false;
            this.grdSupportedPackages.ContainerLayout = null;
            this.grdSupportedPackages.DataPropertyName = "SupportedPackages";
            this.grdSupportedPackages.Location = new System.Drawing.Point(45, 215);
            this.grdSupportedPackages.Name = "grdSupportedPackages";
            this.grdSupportedPackages.Padding = new System.Windows.Forms.Padding(2);
            this.grdSupportedPackages.Size = new System.Drawing.Size(448, 200);
            this.grdSupportedPackages.TabIndex = 9;
            this.grdSupportedPackages.Title = "Supported Packages";
            this.grdSupportedPackages.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdSupportedPackages.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdSupportedPackages.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdSupportedPackages.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // DatabaseForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "DatabaseForm";
            this.Size = new System.Drawing.Size(553, 462);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
