/*
 * Lays out a form for one object: a Name text box, a Holding Database drop-down list, and five
 * access buttons. Each control is tied by DataPropertyName to a property: Servers, Databases,
 * Environments, Principals or LayoutStyles.
 */
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class DomainForm : PContainer
    {
        public DomainForm()
        {
            InitializeComponent();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Designer Code

        /// <summary>
        /// Tab order runs from the name box to the holding database list, then across the buttons
        /// row by row, left to right: Servers 2, Databases 3, Environments 4, Principals 5, Layout
        /// Styles 6.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.btnDatabases = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnLayoutStyles = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnPrincipals = new Ixdevex.UI.Desktop.PAccessButton();
            this.cboHoldingDatabase = new Ixdevex.UI.Desktop.PComboBox();
            this.btnEnvironments = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnServers = new Ixdevex.UI.Desktop.PAccessButton();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.btnDatabases);
            this.contentPanel.Controls.Add(this.btnLayoutStyles);
            this.contentPanel.Controls.Add(this.btnPrincipals);
            this.contentPanel.Controls.Add(this.cboHoldingDatabase);
            this.contentPanel.Controls.Add(this.btnEnvironments);
            this.contentPanel.Controls.Add(this.btnServers);
            this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 23);
            this.contentPanel.Size = new System.Drawing.Size(346, 246);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(346, 21);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance = 5;
            this.txtName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition = CaptionPosition.CloseAligned;
            this.txtName.CaptionText = "Name";
            this.txtName.DataPropertyName = "Name";
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Format = null;
            this.txtName.Location = new System.Drawing.Point(126, 20);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(196, 23);
            this.txtName.TabIndex = 0;
            // 
            // btnDatabases
            // 
            this.btnDatabases.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDatabases.DataPropertyName = "Databases";
            this.btnDatabases.DisplayLayout = null;
            this.btnDatabases.Location = new System.Drawing.Point(209, 104);
            this.btnDatabases.Margin = new System.Windows.Forms.Padding(10);
            this.btnDatabases.MinimumSize = new System.Drawing.Size(100, 0);
            this.btnDatabases.Name = "btnDatabases";
            this.btnDatabases.PaneName = null;
            this.btnDatabases.Size = new System.Drawing.Size(100, 25);
            this.btnDatabases.TabIndex = 3;
            this.btnDatabases.Text = "Databases";
            // 
            // btnLayoutStyles
            // 
            this.btnLayoutStyles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnLayoutStyles.DataPropertyName = "LayoutStyles";
            this.btnLayoutStyles.DisplayLayout = null;
            this.btnLayoutStyles.Location = new System.Drawing.Point(36, 196);
            this.btnLayoutStyles.Margin = new System.Windows.Forms.Padding(10);
            this.btnLayoutStyles.MinimumSize = new System.Drawing.Size(100, 0);
            this.btnLayoutStyles.Name = "btnLayoutStyles";
            this.btnLayoutStyles.PaneName = null;
            this.btnLayoutStyles.Size = new System.Drawing.Size(100, 25);
            this.btnLayoutStyles.TabIndex = 6;
            this.btnLayoutStyles.Text = "Layout Styles";
            // 
            // btnPrincipals
            // 
            this.btnPrincipals.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPrincipals.DataPropertyName = "Principals";
            this.btnPrincipals.DisplayLayout = null;
            this.btnPrincipals.Location = new System.Drawing.Point(209, 150);
            this.btnPrincipals.Margin = new System.Windows.Forms.Padding(10);
            this.btnPrincipals.MinimumSize = new System.Drawing.Size(100, 0);
            this.btnPrincipals.Name = "btnPrincipals";
            this.btnPrincipals.PaneName = null;
            this.btnPrincipals.Size = new System.Drawing.Size(100, 25);
            this.btnPrincipals.TabIndex = 5;
            this.btnPrincipals.Text = "Principals";
            // 
            // cboHoldingDatabase
            // 
            this.cboHoldingDatabase.BackColor = System.Drawing.SystemColors.Window;
            this.cboHoldingDatabase.CaptionDistance = 5;
            this.cboHoldingDatabase.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboHoldingDatabase.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboHoldingDatabase.CaptionPosition = CaptionPosition.CloseAligned;
            this.cboHoldingDatabase.CaptionText = "Holding Database";
            this.cboHoldingDatabase.DataPropertyName = "HoldingDatabase";
            this.cboHoldingDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHoldingDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboHoldingDatabase.Location = new System.Drawing.Point(126, 61);
            this.cboHoldingDatabase.Margin = new System.Windows.Forms.Padding(10);
            this.cboHoldingDatabase.Name = "cboHoldingDatabase";
            this.cboHoldingDatabase.Size = new System.Drawing.Size(196, 23);
            this.cboHoldingDatabase.TabIndex = 1;
            // 
            // btnEnvironments
            // 
            this.btnEnvironments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnEnvironments.DataPropertyName = "Environments";
            this.btnEnvironments.DisplayLayout = null;
            this.btnEnvironments.Location = new System.Drawing.Point(36, 150);
            this.btnEnvironments.Margin = new System.Windows.Forms.Padding(10);
            this.btnEnvironments.MinimumSize = new System.Drawing.Size(100, 0);
            this.btnEnvironments.Name = "btnEnvironments";
            this.btnEnvironments.PaneName = null;
            this.btnEnvironments.Size = new System.Drawing.Size(100, 25);
            this.btnEnvironments.TabIndex = 4;
            this.btnEnvironments.Text = "Environments";
            // 
            // btnServers
            // 
            this.btnServers.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnServers.DataPropertyName = "Servers";
            this.btnServers.DisplayLayout = null;
            this.btnServers.Location = new System.Drawing.Point(36, 104);
            this.btnServers.Margin = new System.Windows.Forms.Padding(10);
            this.btnServers.MinimumSize = new System.Drawing.Size(100, 0);
            this.btnServers.Name = "btnServers";
            this.btnServers.PaneName = null;
            this.btnServers.Size = new System.Drawing.Size(100, 25);
            this.btnServers.TabIndex = 2;
            this.btnServers.Text = "Servers";
            // 
            // DomainForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "DomainForm";
            this.Size = new System.Drawing.Size(350, 271);
            this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
            this.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private Ixdevex.UI.Desktop.PTextBox txtName;
        private Ixdevex.UI.Desktop.PAccessButton btnDatabases;
        private Ixdevex.UI.Desktop.PAccessButton btnLayoutStyles;
        private Ixdevex.UI.Desktop.PAccessButton btnPrincipals;
        private Ixdevex.UI.Desktop.PComboBox cboHoldingDatabase;
        private Ixdevex.UI.Desktop.PAccessButton btnEnvironments;
        private Ixdevex.UI.Desktop.PAccessButton btnServers;
        private System.ComponentModel.IContainer components = null;
        #endregion Designer Code
    }
}
