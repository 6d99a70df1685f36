namespace Ixdevex.Desktop {
	partial class CreatePackageParameterSetForm {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtPackageName = new Ixdevex.UI.Desktop.PTextBox();
			this.cboFramework = new Ixdevex.UI.Desktop.PComboBox();
			this.cboHoldingDatabase = new Ixdevex.UI.Desktop.PComboBox();
			this.chkCreateDesktopUi = new Ixdevex.UI.Desktop.PCheckBox();
			this.chkCreateWebUi = new Ixdevex.UI.Desktop.PCheckBox();
			this.chkImportDefinitionFile = new Ixdevex.UI.Desktop.PCheckBox();
			this.fpkDefinitionFile = new Ixdevex.UI.Desktop.PFilePicker();
			this.fpkSolutionFolder = new Ixdevex.UI.Desktop.PFolderPicker();
			this.cboDefaultLayoutStyle = new Ixdevex.UI.Desktop.PComboBox();
			this.txtPackageDisplayName = new Ixdevex.UI.Desktop.PTextBox();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.txtPackageName);
			this.contentPanel.Controls.Add(this.cboHoldingDatabase);
			this.contentPanel.Controls.Add(this.cboFramework);
			this.contentPanel.Controls.Add(this.fpkDefinitionFile);
			this.contentPanel.Controls.Add(this.fpkSolutionFolder);
			this.contentPanel.Controls.Add(this.txtPackageDisplayName);
			this.contentPanel.Controls.Add(this.cboDefaultLayoutStyle);
			this.contentPanel.Controls.Add(this.chkImportDefinitionFile);
			this.contentPanel.Controls.Add(this.chkCreateDesktopUi);
			this.contentPanel.Controls.Add(this.chkCreateWebUi);
			this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 2);
			this.contentPanel.Size = new System.Drawing.Size(574, 266);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Size = new System.Drawing.Size(578, 0);
			// 
			// txtPackageName
			// 
			this.txtPackageName.BackColor = System.Drawing.SystemColors.Window;
			this.txtPackageName.CaptionDistance = 5;
			this.txtPackageName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPackageName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtPackageName.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.txtPackageName.CaptionText = "Package Name";
			this.txtPackageName.DataPropertyName = "PackageName";
			this.txtPackageName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPackageName.Format = null;
			this.txtPackageName.Location = new System.Drawing.Point(399, 22);
			this.txtPackageName.Margin = new System.Windows.Forms.Padding(10);
			this.txtPackageName.MaxLength = 100;
			this.txtPackageName.Name = "txtPackageName";
			this.txtPackageName.ReadOnly = true;
			this.txtPackageName.Size = new System.Drawing.Size(159, 20);
			this.txtPackageName.TabIndex = 1;
			// 
			// cboFramework
			// 
			this.cboFramework.BackColor = System.Drawing.SystemColors.Window;
			this.cboFramework.CaptionDistance = 5;
			this.cboFramework.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboFramework.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboFramework.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboFramework.CaptionText = "Framework";
			this.cboFramework.DataPropertyName = "";
			this.cboFramework.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFramework.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboFramework.Location = new System.Drawing.Point(399, 62);
			this.cboFramework.Margin = new System.Windows.Forms.Padding(10);
			this.cboFramework.Name = "cboFramework";
			this.cboFramework.Size = new System.Drawing.Size(159, 22);
			this.cboFramework.TabIndex = 3;
			// 
			// cboHoldingDatabase
			// 
			this.cboHoldingDatabase.BackColor = System.Drawing.SystemColors.Window;
			this.cboHoldingDatabase.CaptionDistance = 5;
			this.cboHoldingDatabase.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboHoldingDatabase.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboHoldingDatabase.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboHoldingDatabase.CaptionText = "Holding Database";
			this.cboHoldingDatabase.DataPropertyName = "HoldingDatabase";
			this.cboHoldingDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboHoldingDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboHoldingDatabase.Location = new System.Drawing.Point(141, 62);
			this.cboHoldingDatabase.Margin = new System.Windows.Forms.Padding(10);
			this.cboHoldingDatabase.Name = "cboHoldingDatabase";
			this.cboHoldingDatabase.Size = new System.Drawing.Size(159, 22);
			this.cboHoldingDatabase.TabIndex = 2;
			// 
			// chkCreateDesktopUi
			// 
			this.chkCreateDesktopUi.AutoSize = true;
			this.chkCreateDesktopUi.DataPropertyName = "CreateDesktopUi";
			this.chkCreateDesktopUi.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkCreateDesktopUi.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkCreateDesktopUi.Location = new System.Drawing.Point(399, 106);
			this.chkCreateDesktopUi.Margin = new System.Windows.Forms.Padding(10);
			this.chkCreateDesktopUi.Name = "chkCreateDesktopUi";
			this.chkCreateDesktopUi.Size = new System.Drawing.Size(112, 18);
			this.chkCreateDesktopUi.TabIndex = 5;
			this.chkCreateDesktopUi.Text = "Create Desktop Ui";
			// 
			// chkCreateWebUi
			// 
			this.chkCreateWebUi.AutoSize = true;
			this.chkCreateWebUi.DataPropertyName = "CreateWebUi";
			this.chkCreateWebUi.Enabled = false;
			this.chkCreateWebUi.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkCreateWebUi.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkCreateWebUi.Location = new System.Drawing.Point(399, 146);
			this.chkCreateWebUi.Margin = new System.Windows.Forms.Padding(10);
			this.chkCreateWebUi.Name = "chkCreateWebUi";
			this.chkCreateWebUi.Size = new System.Drawing.Size(95, 18);
			this.chkCreateWebUi.TabIndex = 6;
			this.chkCreateWebUi.Text = "Create Web Ui";
			// 
			// chkImportDefinitionFile
			// 
			this.chkImportDefinitionFile.AutoSize = true;
			this.chkImportDefinitionFile.DataPropertyName = "ImportDefinitionFile";
			this.chkImportDefinitionFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkImportDefinitionFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkImportDefinitionFile.Location = new System.Drawing.Point(141, 146);
			this.chkImportDefinitionFile.Margin = new System.Windows.Forms.Padding(10);
			this.chkImportDefinitionFile.Name = "chkImportDefinitionFile";
			this.chkImportDefinitionFile.Size = new System.Drawing.Size(121, 18);
			this.chkImportDefinitionFile.TabIndex = 7;
			this.chkImportDefinitionFile.Text = "Import Definition File";
			this.chkImportDefinitionFile.CheckedChanged += new System.EventHandler(this.chkImportDefinitionFile_CheckedChanged);
			// 
			// fpkDefinitionFile
			// 
			this.fpkDefinitionFile.BackColor = System.Drawing.SystemColors.Window;
			this.fpkDefinitionFile.CaptionDistance = 5;
			this.fpkDefinitionFile.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fpkDefinitionFile.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.fpkDefinitionFile.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.fpkDefinitionFile.CaptionText = "Definition File";
			this.fpkDefinitionFile.DataPropertyName = "DefinitionFile";
			this.fpkDefinitionFile.DialogFilter = "Ixdevex Definition Files (*.per)|*.per|All Files|*.*";
			this.fpkDefinitionFile.DialogFilterIndex = 1;
			this.fpkDefinitionFile.DialogInitialDirectory = null;
			this.fpkDefinitionFile.DialogTitle = "Select the .per definition file that you want to import and use in this package.";
			this.fpkDefinitionFile.Enabled = false;
			this.fpkDefinitionFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fpkDefinitionFile.Format = null;
			this.fpkDefinitionFile.Location = new System.Drawing.Point(141, 184);
			this.fpkDefinitionFile.Margin = new System.Windows.Forms.Padding(10);
			this.fpkDefinitionFile.MaxLength = 5000;
			this.fpkDefinitionFile.Name = "fpkDefinitionFile";
			this.fpkDefinitionFile.Size = new System.Drawing.Size(395, 20);
			this.fpkDefinitionFile.TabIndex = 8;
			// 
			// fpkSolutionFolder
			// 
			this.fpkSolutionFolder.BackColor = System.Drawing.SystemColors.Window;
			this.fpkSolutionFolder.CaptionDistance = 5;
			this.fpkSolutionFolder.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fpkSolutionFolder.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.fpkSolutionFolder.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.fpkSolutionFolder.CaptionText = "Create Solution In";
			this.fpkSolutionFolder.DataPropertyName = "SolutionFolder";
			this.fpkSolutionFolder.DialogText = "Select the folder that you want the solution files to be placed in.";
			this.fpkSolutionFolder.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fpkSolutionFolder.Format = null;
			this.fpkSolutionFolder.Location = new System.Drawing.Point(141, 224);
			this.fpkSolutionFolder.Margin = new System.Windows.Forms.Padding(10);
			this.fpkSolutionFolder.MaxLength = 5000;
			this.fpkSolutionFolder.Name = "fpkSolutionFolder";
			this.fpkSolutionFolder.RootFolder = System.Environment.SpecialFolder.MyComputer;
			this.fpkSolutionFolder.Size = new System.Drawing.Size(395, 20);
			this.fpkSolutionFolder.StartFolder = "";
			this.fpkSolutionFolder.TabIndex = 9;
			// 
			// cboDefaultLayoutStyle
			// 
			this.cboDefaultLayoutStyle.BackColor = System.Drawing.SystemColors.Window;
			this.cboDefaultLayoutStyle.CaptionDistance = 5;
			this.cboDefaultLayoutStyle.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboDefaultLayoutStyle.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboDefaultLayoutStyle.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboDefaultLayoutStyle.CaptionText = "Default Layout Style";
			this.cboDefaultLayoutStyle.DataPropertyName = "DefaultLayoutStyle";
			this.cboDefaultLayoutStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDefaultLayoutStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboDefaultLayoutStyle.Location = new System.Drawing.Point(141, 104);
			this.cboDefaultLayoutStyle.Margin = new System.Windows.Forms.Padding(10);
			this.cboDefaultLayoutStyle.Name = "cboDefaultLayoutStyle";
			this.cboDefaultLayoutStyle.Size = new System.Drawing.Size(159, 22);
			this.cboDefaultLayoutStyle.TabIndex = 4;
			// 
			// txtPackageDisplayName
			// 
			this.txtPackageDisplayName.BackColor = System.Drawing.SystemColors.Window;
			this.txtPackageDisplayName.CaptionDistance = 5;
			this.txtPackageDisplayName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPackageDisplayName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtPackageDisplayName.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.txtPackageDisplayName.CaptionText = "Package Display Name";
			this.txtPackageDisplayName.DataPropertyName = "PackageDisplayName";
			this.txtPackageDisplayName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPackageDisplayName.Format = null;
			this.txtPackageDisplayName.Location = new System.Drawing.Point(141, 22);
			this.txtPackageDisplayName.Margin = new System.Windows.Forms.Padding(10);
			this.txtPackageDisplayName.MaxLength = 100;
			this.txtPackageDisplayName.Name = "txtPackageDisplayName";
			this.txtPackageDisplayName.Size = new System.Drawing.Size(159, 20);
			this.txtPackageDisplayName.TabIndex = 0;
			this.txtPackageDisplayName.Validated += new System.EventHandler(this.txtPackageDisplayName_Validated);
			// 
			// CreatePackageParameterSetForm
			// 
			this.Name = "CreatePackageParameterSetForm";
			this.Size = new System.Drawing.Size(578, 270);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
			this.Load += new System.EventHandler(this.CreatePackageParameterSetForm_Load);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private Ixdevex.UI.Desktop.PTextBox txtPackageName;
		private Ixdevex.UI.Desktop.PComboBox cboFramework;
		private Ixdevex.UI.Desktop.PComboBox cboHoldingDatabase;
		private Ixdevex.UI.Desktop.PCheckBox chkCreateDesktopUi;
		private Ixdevex.UI.Desktop.PCheckBox chkCreateWebUi;
		private Ixdevex.UI.Desktop.PCheckBox chkImportDefinitionFile;
		private Ixdevex.UI.Desktop.PFilePicker fpkDefinitionFile;
		private Ixdevex.UI.Desktop.PFolderPicker fpkSolutionFolder;
		private Ixdevex.UI.Desktop.PComboBox cboDefaultLayoutStyle;
		private Ixdevex.UI.Desktop.PTextBox txtPackageDisplayName;

	}
}
