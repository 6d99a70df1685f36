namespace Ixdevex.Desktop
{
    partial class PrincipalForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtIdentification = new Ixdevex.UI.Desktop.PTextBox();
            this.btnSessions = new Ixdevex.UI.Desktop.PAccessButton();
            this.grdPackageGrants = new Ixdevex.Desktop.PackageGrantGrid();
            this.grdWorkspaces = new Ixdevex.Desktop.WorkspaceGrid();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtIdentification);
            this.contentPanel.Controls.Add(this.btnSessions);
            this.contentPanel.Controls.Add(this.grdPackageGrants);
            this.contentPanel.Controls.Add(this.grdWorkspaces);
            this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(555, 499);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(555, 20);
            // 
            // txtIdentification
            // 
            this.txtIdentification.BackColor = System.Drawing.SystemColors.Window;
            this.txtIdentification.CaptionDistance = 5;
            this.txtIdentification.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIdentification.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtIdentification.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtIdentification.CaptionText = "Identification";
            this.txtIdentification.DataPropertyName = "Identification";
            this.txtIdentification.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtIdentification.Format = null;
            this.txtIdentification.Location = new System.Drawing.Point(97, 24);
            this.txtIdentification.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.txtIdentification.MaxLength = 100;
            this.txtIdentification.Name = "txtIdentification";
            this.txtIdentification.Size = new System.Drawing.Size(224, 23);
            this.txtIdentification.TabIndex = 0;
            // 
            // btnSessions
            // 
            this.btnSessions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSessions.DataPropertyName = "Sessions";
            this.btnSessions.DisplayLayout = null;
            this.btnSessions.Location = new System.Drawing.Point(470, 22);
            this.btnSessions.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.btnSessions.Name = "btnSessions";
            this.btnSessions.PaneName = null;
            this.btnSessions.Size = new System.Drawing.Size(61, 25);
            this.btnSessions.TabIndex = 1;
            this.btnSessions.Text = "Sessions";
            // 
            // grdPackageGrants
            // 
            this.grdPackageGrants.BorderType = Ixdevex.BorderType.SingleContent;
            this.grdPackageGrants.BoundToMasterGrid = false;
            this.grdPackageGrants.ContainerLayout = null;
            this.grdPackageGrants.DataPropertyName = "PackageGrants";
            this.grdPackageGrants.Location = new System.Drawing.Point(20, 62);
            this.grdPackageGrants.Name = "grdPackageGrants";
            this.grdPackageGrants.Padding = new System.Windows.Forms.Padding(2);
            this.grdPackageGrants.Size = new System.Drawing.Size(511, 200);
            this.grdPackageGrants.TabIndex = 3;
            this.grdPackageGrants.Title = "Package Grants";
            this.grdPackageGrants.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdPackageGrants.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdPackageGrants.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPackageGrants.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // grdWorkspaces
            // 
            this.grdWorkspaces.BorderType = Ixdevex.BorderType.SingleContent;
            this.grdWorkspaces.BoundToMasterGrid = false;
            this.grdWorkspaces.ContainerLayout = null;
            this.grdWorkspaces.DataPropertyName = "Workspaces";
            this.grdWorkspaces.Location = new System.Drawing.Point(20, 279);
            this.grdWorkspaces.Name = "grdWorkspaces";
            this.grdWorkspaces.Padding = new System.Windows.Forms.Padding(2);
            this.grdWorkspaces.Size = new System.Drawing.Size(511, 200);
            this.grdWorkspaces.TabIndex = 4;
            this.grdWorkspaces.Title = "Workspaces";
            this.grdWorkspaces.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdWorkspaces.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdWorkspaces.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdWorkspaces.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // PrincipalForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "PrincipalForm";
            this.Size = new System.Drawing.Size(559, 523);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Ixdevex.UI.Desktop.PTextBox txtIdentification;
        private Ixdevex.UI.Desktop.PAccessButton btnSessions;
        private PackageGrantGrid grdPackageGrants;
        private WorkspaceGrid grdWorkspaces;
    }
}
