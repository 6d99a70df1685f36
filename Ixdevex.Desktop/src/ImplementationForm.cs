/*
 * Builds a panel of a module type list, type name and name prefix boxes and a control property
 * grid, each naming in DataPropertyName the property it edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixdevex;

using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class ImplementationForm : PContainer
    {
        /// <summary>
        /// The combo box is a drop-down list with ReadOnly set, so it shows the bound ModuleType
        /// without free text entry.
        /// </summary>
        private PComboBox cboModuleType;
        private PTextBox txtTypeName;
        private PTextBox txtNamePrefix;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The grid binds to ControlProperties with BoundToMasterGrid false. It sits at y = 105
        /// with a height of 200, so it ends at 305, inside the 323-pixel content panel.
        /// </summary>
        private ControlPropertyGrid grdControlProperties;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs module type, name prefix, type name, then the grid; the prefix box
        /// accepts at most 6 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboModuleType = new Ixdevex.UI.Desktop.PComboBox();
            this.txtTypeName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtNamePrefix = new Ixdevex.UI.Desktop.PTextBox();
            this.grdControlProperties = new Ixdevex.Desktop.ControlPropertyGrid();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.cboModuleType);
            this.contentPanel.Controls.Add(this.txtNamePrefix);
            this.contentPanel.Controls.Add(this.txtTypeName);
            this.contentPanel.Controls.Add(this.grdControlProperties);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(636, 323);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(636, 17);
            // 
            // cboModuleType
            // 
            this.cboModuleType.BackColor = System.Drawing.SystemColors.Window;
            this.cboModuleType.CaptionDistance = 5;
            this.cboModuleType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboModuleType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboModuleType.CaptionPosition = ((CaptionPosition)(CaptionPosition.CloseAligned));
            this.cboModuleType.CaptionText = "Module Type";
            this.cboModuleType.DataPropertyName = "ModuleType";
            this.cboModuleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModuleType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboModuleType.Location = new System.Drawing.Point(83, 22);
            this.cboModuleType.Margin = new System.Windows.Forms.Padding(10);
            this.cboModuleType.Name = "cboModuleType";
            this.cboModuleType.ReadOnly = true;
            this.cboModuleType.Size = new System.Drawing.Size(224, 22);
            this.cboModuleType.TabIndex = 0;
            // 
            // txtTypeName
            // 
            this.txtTypeName.BackColor = System.Drawing.SystemColors.Window;
            this.txtTypeName.CaptionDistance = 5;
            this.txtTypeName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTypeName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTypeName.CaptionPosition = ((CaptionPosition)(CaptionPosition.CloseAligned));
            this.txtTypeName.CaptionText = "Type Name";
            this.txtTypeName.DataPropertyName = "TypeName";
            this.txtTypeName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtTypeName.Format = null;
            this.txtTypeName.Location = new System.Drawing.Point(83, 62);
            this.txtTypeName.Margin = new System.Windows.Forms.Padding(10);
            this.txtTypeName.MaxLength = 100;
            this.txtTypeName.Name = "txtTypeName";
            this.txtTypeName.Size = new System.Drawing.Size(539, 20);
            this.txtTypeName.TabIndex = 2;
            // 
            // txtNamePrefix
            // 
            this.txtNamePrefix.BackColor = System.Drawing.SystemColors.Window;
            this.txtNamePrefix.CaptionDistance = 5;
            this.txtNamePrefix.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNamePrefix.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtNamePrefix.CaptionPosition = ((CaptionPosition)(CaptionPosition.CloseAligned));
            this.txtNamePrefix.CaptionText = "Name Prefix";
            this.txtNamePrefix.DataPropertyName = "NamePrefix";
            this.txtNamePrefix.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtNamePrefix.Format = null;
            this.txtNamePrefix.Location = new System.Drawing.Point(398, 22);
            this.txtNamePrefix.Margin = new System.Windows.Forms.Padding(10);
            this.txtNamePrefix.MaxLength = 6;
            this.txtNamePrefix.Name = "txtNamePrefix";
            this.txtNamePrefix.Size = new System.Drawing.Size(224, 20);
            this.txtNamePrefix.TabIndex = 1;
            // 
            // grdControlProperties
            // 
            this.grdControlProperties.BorderType = ((BorderType)(BorderType.ThreeD));
            this.grdControlProperties.BoundToMasterGrid = false;
            this.grdControlProperties.ContainerLayout = null;
            this.grdControlProperties.DataPropertyName = "ControlProperties";
            this.grdControlProperties.Location = new System.Drawing.Point(22, 105);
            this.grdControlProperties.Name = "grdControlProperties";
            this.grdControlProperties.Padding = new System.Windows.Forms.Padding(2);
            this.grdControlProperties.Size = new System.Drawing.Size(600, 200);
            this.grdControlProperties.TabIndex = 3;
            this.grdControlProperties.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdControlProperties.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdControlProperties.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdControlProperties.TitleVisibility = ((TitleVisibility)(TitleVisibility.WhenNotTabbed));
            // 
            // ImplementationForm
            // 
            this.Name = "ImplementationForm";
            this.Size = new System.Drawing.Size(640, 344);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        public ImplementationForm()
        {
            // The control fields are null until InitializeComponent runs, so it must come first.
            InitializeComponent();
        }

    }

}
