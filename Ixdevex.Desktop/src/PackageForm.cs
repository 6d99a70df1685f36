/*
 * Builds a package editor panel on PContainer whose controls each name a data property through
 * DataPropertyName. Name, target language, holding database and framework version are read-only
 * text boxes, while friendly name, layout style, secure flag and the model, controller and
 * start-up boxes are not marked read-only; six access buttons fill the lower rows.
 */
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class PackageForm : PContainer
    {
        public PackageForm()
        {
            InitializeComponent();
        }

        #region Generated code

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer  
        //Do not modify it using the code editor.
        private PTextBox txtName;
        private PTextBox txtFriendlyName;
        private PTextBox nomTargetLanguage;
        private PTextBox nomHoldingDatabase;
        private PAccessButton btnPersistentClasses;
        private PAccessButton btnClassCategories;
        private PAccessButton btnTargetDatabases;
        private PNominativeAndAccessTextBox nacModel;
        private PNominativeAndAccessTextBox nacController;
        private PAccessButton btnUserInterfaces;
        private PAccessButton btnWorkspaces;
        private PAccessButton btnUsedPackages;
        private PNominativeAndAccessTextBox nacStartUp;
        private PComboBox cboDefaultLayoutStyle;
        private PCheckBox chkSecurePackage;
        /// <summary>
        /// Read-only and limited to four characters, unlike the 100 allowed for the name fields.
        /// </summary>
        private PTextBox txtFrameworkVersion;

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and only when it exists; base disposal
            // always runs afterwards.
            if ((disposing && components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtFriendlyName = new Ixdevex.UI.Desktop.PTextBox();
            this.nomTargetLanguage = new Ixdevex.UI.Desktop.PTextBox();
            this.nomHoldingDatabase = new Ixdevex.UI.Desktop.PTextBox();
            this.btnPersistentClasses = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnClassCategories = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnTargetDatabases = new Ixdevex.UI.Desktop.PAccessButton();
            this.nacModel = new Ixdevex.UI.Desktop.PNominativeAndAccessTextBox();
            this.nacController = new Ixdevex.UI.Desktop.PNominativeAndAccessTextBox();
            this.btnUserInterfaces = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnWorkspaces = new Ixdevex.UI.Desktop.PAccessButton();
            this.btnUsedPackages = new Ixdevex.UI.Desktop.PAccessButton();
            this.nacStartUp = new Ixdevex.UI.Desktop.PNominativeAndAccessTextBox();
            this.cboDefaultLayoutStyle = new Ixdevex.UI.Desktop.PComboBox();
            this.chkSecurePackage = new Ixdevex.UI.Desktop.PCheckBox();
            this.txtFrameworkVersion = new Ixdevex.UI.Desktop.PTextBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtFriendlyName);
            this.contentPanel.Controls.Add(this.nomTargetLanguage);
            this.contentPanel.Controls.Add(this.nomHoldingDatabase);
            this.contentPanel.Controls.Add(this.btnPersistentClasses);
            this.contentPanel.Controls.Add(this.btnClassCategories);
            this.contentPanel.Controls.Add(this.btnTargetDatabases);
            this.contentPanel.Controls.Add(this.nacModel);
            this.contentPanel.Controls.Add(this.nacController);
            this.contentPanel.Controls.Add(this.btnUserInterfaces);
            this.contentPanel.Controls.Add(this.btnWorkspaces);
            this.contentPanel.Controls.Add(this.btnUsedPackages);
            this.contentPanel.Controls.Add(this.nacStartUp);
            this.contentPanel.Controls.Add(this.cboDefaultLayoutStyle);
            this.contentPanel.Controls.Add(this.chkSecurePackage);
            this.contentPanel.Controls.Add(this.txtFrameworkVersion);
            this.contentPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(575, 380);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(575, 20);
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
            this.txtName.Location = new System.Drawing.Point(115, 22);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(162, 20);
            this.txtName.TabIndex = 0;
            // 
            // txtFriendlyName
            // 
            this.txtFriendlyName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFriendlyName.CaptionDistance = 5;
            this.txtFriendlyName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFriendlyName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFriendlyName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtFriendlyName.CaptionText = "Friendly Name";
            this.txtFriendlyName.DataPropertyName = "FriendlyName";
            this.txtFriendlyName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFriendlyName.Location = new System.Drawing.Point(399, 22);
            this.txtFriendlyName.Margin = new System.Windows.Forms.Padding(10);
            this.txtFriendlyName.MaxLength = 100;
            this.txtFriendlyName.Name = "txtFriendlyName";
            this.txtFriendlyName.Size = new System.Drawing.Size(160, 20);
            this.txtFriendlyName.TabIndex = 1;
            // 
            // nomTargetLanguage
            // 
            this.nomTargetLanguage.BackColor = System.Drawing.SystemColors.Window;
            this.nomTargetLanguage.CaptionDistance = 5;
            this.nomTargetLanguage.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nomTargetLanguage.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nomTargetLanguage.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nomTargetLanguage.CaptionText = "Target Language";
            this.nomTargetLanguage.DataPropertyName = "TargetLanguage";
            this.nomTargetLanguage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nomTargetLanguage.Location = new System.Drawing.Point(115, 65);
            this.nomTargetLanguage.Margin = new System.Windows.Forms.Padding(10);
            this.nomTargetLanguage.Name = "nomTargetLanguage";
            this.nomTargetLanguage.ReadOnly = true;
            this.nomTargetLanguage.Size = new System.Drawing.Size(162, 20);
            this.nomTargetLanguage.TabIndex = 2;
            // 
            // nomHoldingDatabase
            // 
            this.nomHoldingDatabase.BackColor = System.Drawing.SystemColors.Window;
            this.nomHoldingDatabase.CaptionDistance = 5;
            this.nomHoldingDatabase.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nomHoldingDatabase.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nomHoldingDatabase.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nomHoldingDatabase.CaptionText = "Holding Database";
            this.nomHoldingDatabase.DataPropertyName = "HoldingDatabase";
            this.nomHoldingDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nomHoldingDatabase.Location = new System.Drawing.Point(399, 65);
            this.nomHoldingDatabase.Margin = new System.Windows.Forms.Padding(10);
            this.nomHoldingDatabase.Name = "nomHoldingDatabase";
            this.nomHoldingDatabase.ReadOnly = true;
            this.nomHoldingDatabase.Size = new System.Drawing.Size(160, 20);
            this.nomHoldingDatabase.TabIndex = 3;
            // 
            // btnPersistentClasses
            // 
            this.btnPersistentClasses.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPersistentClasses.DataPropertyName = "PersistentClasses";
            this.btnPersistentClasses.Location = new System.Drawing.Point(399, 154);
            this.btnPersistentClasses.Margin = new System.Windows.Forms.Padding(10);
            this.btnPersistentClasses.Name = "btnPersistentClasses";
            this.btnPersistentClasses.Size = new System.Drawing.Size(102, 23);
            this.btnPersistentClasses.TabIndex = 11;
            this.btnPersistentClasses.Text = "Persistent Classes";
            // 
            // btnClassCategories
            // 
            this.btnClassCategories.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClassCategories.DataPropertyName = "ClassCategories";
            this.btnClassCategories.Location = new System.Drawing.Point(399, 244);
            this.btnClassCategories.Margin = new System.Windows.Forms.Padding(10);
            this.btnClassCategories.Name = "btnClassCategories";
            this.btnClassCategories.Size = new System.Drawing.Size(95, 23);
            this.btnClassCategories.TabIndex = 13;
            this.btnClassCategories.Text = "Class Categories";
            // 
            // btnTargetDatabases
            // 
            this.btnTargetDatabases.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnTargetDatabases.DataPropertyName = "TargetDatabases";
            this.btnTargetDatabases.Location = new System.Drawing.Point(399, 199);
            this.btnTargetDatabases.Margin = new System.Windows.Forms.Padding(10);
            this.btnTargetDatabases.Name = "btnTargetDatabases";
            this.btnTargetDatabases.Size = new System.Drawing.Size(102, 23);
            this.btnTargetDatabases.TabIndex = 12;
            this.btnTargetDatabases.Text = "Target Databases";
            // 
            // nacModel
            // 
            this.nacModel.BackColor = System.Drawing.SystemColors.Window;
            this.nacModel.CaptionDistance = 5;
            this.nacModel.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nacModel.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nacModel.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nacModel.CaptionText = "Model";
            this.nacModel.DataPropertyName = "Model";
            this.nacModel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nacModel.Location = new System.Drawing.Point(115, 200);
            this.nacModel.Margin = new System.Windows.Forms.Padding(10);
            this.nacModel.Name = "nacModel";
            this.nacModel.Size = new System.Drawing.Size(141, 20);
            this.nacModel.TabIndex = 7;
            // 
            // nacController
            // 
            this.nacController.BackColor = System.Drawing.SystemColors.Window;
            this.nacController.CaptionDistance = 5;
            this.nacController.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nacController.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nacController.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nacController.CaptionText = "Controller";
            this.nacController.DataPropertyName = "Controller";
            this.nacController.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nacController.Location = new System.Drawing.Point(115, 245);
            this.nacController.Margin = new System.Windows.Forms.Padding(10);
            this.nacController.Name = "nacController";
            this.nacController.Size = new System.Drawing.Size(141, 20);
            this.nacController.TabIndex = 8;
            // 
            // btnUserInterfaces
            // 
            this.btnUserInterfaces.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUserInterfaces.DataPropertyName = "UserInterfaces";
            this.btnUserInterfaces.Location = new System.Drawing.Point(115, 333);
            this.btnUserInterfaces.Margin = new System.Windows.Forms.Padding(10);
            this.btnUserInterfaces.Name = "btnUserInterfaces";
            this.btnUserInterfaces.Size = new System.Drawing.Size(89, 23);
            this.btnUserInterfaces.TabIndex = 10;
            this.btnUserInterfaces.Text = "User Interfaces";
            // 
            // btnWorkspaces
            // 
            this.btnWorkspaces.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnWorkspaces.DataPropertyName = "Workspaces";
            this.btnWorkspaces.Location = new System.Drawing.Point(399, 334);
            this.btnWorkspaces.Margin = new System.Windows.Forms.Padding(10);
            this.btnWorkspaces.Name = "btnWorkspaces";
            this.btnWorkspaces.Size = new System.Drawing.Size(77, 23);
            this.btnWorkspaces.TabIndex = 15;
            this.btnWorkspaces.Text = "Workspaces";
            // 
            // btnUsedPackages
            // 
            this.btnUsedPackages.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUsedPackages.DataPropertyName = "UsedPackages";
            this.btnUsedPackages.Location = new System.Drawing.Point(399, 289);
            this.btnUsedPackages.Margin = new System.Windows.Forms.Padding(10);
            this.btnUsedPackages.Name = "btnUsedPackages";
            this.btnUsedPackages.Size = new System.Drawing.Size(93, 23);
            this.btnUsedPackages.TabIndex = 14;
            this.btnUsedPackages.Text = "Used Packages";
            // 
            // nacStartUp
            // 
            this.nacStartUp.BackColor = System.Drawing.SystemColors.Window;
            this.nacStartUp.CaptionDistance = 5;
            this.nacStartUp.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nacStartUp.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nacStartUp.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nacStartUp.CaptionText = "Start Up";
            this.nacStartUp.DataPropertyName = "StartUp";
            this.nacStartUp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nacStartUp.Location = new System.Drawing.Point(115, 290);
            this.nacStartUp.Margin = new System.Windows.Forms.Padding(10);
            this.nacStartUp.Name = "nacStartUp";
            this.nacStartUp.Size = new System.Drawing.Size(141, 20);
            this.nacStartUp.TabIndex = 9;
            // 
            // cboDefaultLayoutStyle
            // 
            this.cboDefaultLayoutStyle.BackColor = System.Drawing.SystemColors.Window;
            this.cboDefaultLayoutStyle.CaptionDistance = 5;
            this.cboDefaultLayoutStyle.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDefaultLayoutStyle.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboDefaultLayoutStyle.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.cboDefaultLayoutStyle.CaptionText = "Default Layout Style";
            this.cboDefaultLayoutStyle.DataPropertyName = "DefaultLayoutStyle";
            this.cboDefaultLayoutStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefaultLayoutStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboDefaultLayoutStyle.Location = new System.Drawing.Point(115, 110);
            this.cboDefaultLayoutStyle.Margin = new System.Windows.Forms.Padding(10);
            this.cboDefaultLayoutStyle.Name = "cboDefaultLayoutStyle";
            this.cboDefaultLayoutStyle.Size = new System.Drawing.Size(162, 21);
            this.cboDefaultLayoutStyle.TabIndex = 4;
            // 
            // chkSecurePackage
            // 
            this.chkSecurePackage.AutoSize = true;
            this.chkSecurePackage.DataPropertyName = "SecurePackage";
            this.chkSecurePackage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSecurePackage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSecurePackage.Location = new System.Drawing.Point(115, 157);
            this.chkSecurePackage.Margin = new System.Windows.Forms.Padding(10);
            this.chkSecurePackage.Name = "chkSecurePackage";
            this.chkSecurePackage.Size = new System.Drawing.Size(108, 19);
            this.chkSecurePackage.TabIndex = 6;
            this.chkSecurePackage.Text = "Secure Package";
            // 
            // txtFrameworkVersion
            // 
            this.txtFrameworkVersion.BackColor = System.Drawing.SystemColors.Window;
            this.txtFrameworkVersion.CaptionDistance = 5;
            this.txtFrameworkVersion.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFrameworkVersion.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFrameworkVersion.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtFrameworkVersion.CaptionText = "Framework Version";
            this.txtFrameworkVersion.DataPropertyName = "FrameworkVersion";
            this.txtFrameworkVersion.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFrameworkVersion.Location = new System.Drawing.Point(399, 105);
            this.txtFrameworkVersion.Margin = new System.Windows.Forms.Padding(10);
            this.txtFrameworkVersion.MaxLength = 4;
            this.txtFrameworkVersion.Name = "txtFrameworkVersion";
            this.txtFrameworkVersion.ReadOnly = true;
            this.txtFrameworkVersion.Size = new System.Drawing.Size(160, 20);
            this.txtFrameworkVersion.TabIndex = 5;
            // 
            // PackageForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "PackageForm";
            this.Size = new System.Drawing.Size(579, 404);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
