/*
 * A bordered panel with a title bar that shows one module's Name, Module Type and Project Folder
 * Path in captioned, read-only fields. Each field binds, through DataPropertyName, to the property
 * of that name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    /// <summary>
    /// Lays out a 494 by 122 control: an 18-pixel title above a 104-pixel content panel holding two
    /// rows of fields.
    /// </summary>
    public class ModuleSubform : PContainer
    {
        private Ixdevex.UI.Desktop.PTextBox txtName;
        private Ixdevex.UI.Desktop.PComboBox cboModuleType;
        private Ixdevex.UI.Desktop.PTextBox txtProjectFolderPath;
        /// <summary>
        /// This stays null because InitializeComponent adds no components here, so the Dispose
        /// guard skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ModuleSubform()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fields sit 40 pixels apart vertically, at y 19 and 59. The path box spans 358 pixels,
        /// from x 115 to 473, under both upper fields, and tab order runs Name, Module Type, path.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.cboModuleType = new Ixdevex.UI.Desktop.PComboBox();
            this.txtProjectFolderPath = new Ixdevex.UI.Desktop.PTextBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.cboModuleType);
            this.contentPanel.Controls.Add(this.txtProjectFolderPath);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(0, 18);
            this.contentPanel.Size = new System.Drawing.Size(494, 104);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(494, 18);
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
            this.txtName.Location = new System.Drawing.Point(115, 19);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(136, 20);
            this.txtName.TabIndex = 0;
            // 
            // cboModuleType
            // 
            this.cboModuleType.BackColor = System.Drawing.SystemColors.Window;
            this.cboModuleType.CaptionDistance = 5;
            this.cboModuleType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboModuleType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboModuleType.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.cboModuleType.CaptionText = "Module Type";
            this.cboModuleType.DataPropertyName = "ModuleType";
            this.cboModuleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModuleType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboModuleType.Location = new System.Drawing.Point(337, 19);
            this.cboModuleType.Margin = new System.Windows.Forms.Padding(10);
            this.cboModuleType.Name = "cboModuleType";
            this.cboModuleType.ReadOnly = true;
            this.cboModuleType.Size = new System.Drawing.Size(136, 22);
            this.cboModuleType.TabIndex = 1;
            // 
            // txtProjectFolderPath
            // 
            this.txtProjectFolderPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtProjectFolderPath.CaptionDistance = 5;
            this.txtProjectFolderPath.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProjectFolderPath.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtProjectFolderPath.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtProjectFolderPath.CaptionText = "Project Folder Path";
            this.txtProjectFolderPath.DataPropertyName = "ProjectFolderPath";
            this.txtProjectFolderPath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtProjectFolderPath.Format = null;
            this.txtProjectFolderPath.Location = new System.Drawing.Point(115, 59);
            this.txtProjectFolderPath.Margin = new System.Windows.Forms.Padding(10);
            this.txtProjectFolderPath.MaxLength = 5000;
            this.txtProjectFolderPath.Name = "txtProjectFolderPath";
            this.txtProjectFolderPath.ReadOnly = true;
            this.txtProjectFolderPath.Size = new System.Drawing.Size(358, 20);
            this.txtProjectFolderPath.TabIndex = 2;
            // 
            // ModuleSubform
            // 
            this.Name = "ModuleSubform";
            this.Size = new System.Drawing.Size(494, 122);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = Ixdevex.BorderType.Single;
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
