/*
 * Builds a panel of package, count and option fields plus an object class grid for test data
 * parameters; InitializeComponent creates the components container that Dispose later frees.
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
    /// <summary>
    /// Lays out eight bound controls inside the inherited content panel under the title "Test Data
    /// Parameters". The package box is read-only, so only the counts, the two check boxes and the
    /// grid take edits.
    /// </summary>
    public class CreateTestDataParameterSetForm : PContainer
    {
        private PTextBox nomPackage;
        private PTextBox numMinimumForSeveral;
        private PTextBox numRangeForSeveral;
        private PTextBox numMinimumForMany;
        private PTextBox numRangeForMany;
        private PCheckBox chkOverwriteScalarObjects;
        private PCheckBox chkIncludeMemberName;
        private ObjectClassNameGrid grdObjectClasses;
        /// <summary>
        /// Created first in InitializeComponent, so it is never null after construction.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CreateTestDataParameterSetForm()
        {
            // Runs before any other member can touch the controls, since every field starts null.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check matters only if Dispose runs before InitializeComponent has assigned
            // the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, after the container is released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four count boxes use format G and sit in pairs, minimum on the left and range on the
        /// right, for several and for many.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nomPackage = new Ixdevex.UI.Desktop.PTextBox();
            this.numMinimumForSeveral = new Ixdevex.UI.Desktop.PTextBox();
            this.numRangeForSeveral = new Ixdevex.UI.Desktop.PTextBox();
            this.numMinimumForMany = new Ixdevex.UI.Desktop.PTextBox();
            this.numRangeForMany = new Ixdevex.UI.Desktop.PTextBox();
            this.chkOverwriteScalarObjects = new Ixdevex.UI.Desktop.PCheckBox();
            this.chkIncludeMemberName = new Ixdevex.UI.Desktop.PCheckBox();
            this.grdObjectClasses = new Ixdevex.Desktop.ObjectClassNameGrid();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.nomPackage);
            this.contentPanel.Controls.Add(this.numMinimumForSeveral);
            this.contentPanel.Controls.Add(this.numRangeForSeveral);
            this.contentPanel.Controls.Add(this.numMinimumForMany);
            this.contentPanel.Controls.Add(this.numRangeForMany);
            this.contentPanel.Controls.Add(this.chkOverwriteScalarObjects);
            this.contentPanel.Controls.Add(this.chkIncludeMemberName);
            this.contentPanel.Controls.Add(this.grdObjectClasses);
            this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Size = new System.Drawing.Size(425, 510);
            // 
            // nomPackage
            // 
            this.nomPackage.BackColor = System.Drawing.SystemColors.Window;
            this.nomPackage.CaptionDistance = 5;
            this.nomPackage.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nomPackage.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nomPackage.CaptionPosition = ((Ixdevex.CaptionPosition)(Ixdevex.CaptionPosition.CloseAligned));
            this.nomPackage.CaptionText = "Package";
            this.nomPackage.DataPropertyName = "Package";
            this.nomPackage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nomPackage.Location = new System.Drawing.Point(135, 21);
            this.nomPackage.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.nomPackage.Name = "nomPackage";
            this.nomPackage.ReadOnly = true;
            this.nomPackage.Size = new System.Drawing.Size(192, 23);
            this.nomPackage.TabIndex = 0;
            // 
            // numMinimumForSeveral
            // 
            this.numMinimumForSeveral.BackColor = System.Drawing.SystemColors.Window;
            this.numMinimumForSeveral.CaptionDistance = 5;
            this.numMinimumForSeveral.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numMinimumForSeveral.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numMinimumForSeveral.CaptionPosition = ((Ixdevex.CaptionPosition)(Ixdevex.CaptionPosition.CloseAligned));
            this.numMinimumForSeveral.CaptionText = "Minimum For Several";
            this.numMinimumForSeveral.DataPropertyName = "MinimumForSeveral";
            this.numMinimumForSeveral.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numMinimumForSeveral.Format = "G";
            this.numMinimumForSeveral.Location = new System.Drawing.Point(135, 61);
            this.numMinimumForSeveral.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.numMinimumForSeveral.Name = "numMinimumForSeveral";
            this.numMinimumForSeveral.Size = new System.Drawing.Size(69, 23);
            this.numMinimumForSeveral.TabIndex = 1;
            // 
            // numRangeForSeveral
            // 
            this.numRangeForSeveral.BackColor = System.Drawing.SystemColors.Window;
            this.numRangeForSeveral.CaptionDistance = 5;
            this.numRangeForSeveral.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numRangeForSeveral.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numRangeForSeveral.CaptionPosition = ((Ixdevex.CaptionPosition)(Ixdevex.CaptionPosition.CloseAligned));
            this.numRangeForSeveral.CaptionText = "Range For Several";
            this.numRangeForSeveral.DataPropertyName = "RangeForSeveral";
            this.numRangeForSeveral.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numRangeForSeveral.Format = "G";
            this.numRangeForSeveral.Location = new System.Drawing.Point(336, 61);
            this.numRangeForSeveral.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.numRangeForSeveral.Name = "numRangeForSeveral";
            this.numRangeForSeveral.Size = new System.Drawing.Size(69, 23);
            this.numRangeForSeveral.TabIndex = 2;
            // 
            // numMinimumForMany
            // 
            this.numMinimumForMany.BackColor = System.Drawing.SystemColors.Window;
            this.numMinimumForMany.CaptionDistance = 5;
            this.numMinimumForMany.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numMinimumForMany.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numMinimumForMany.CaptionPosition = ((Ixdevex.CaptionPosition)(Ixdevex.CaptionPosition.CloseAligned));
            this.numMinimumForMany.CaptionText = "Minimum For Many";
            this.numMinimumForMany.DataPropertyName = "MinimumForMany";
            this.numMinimumForMany.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numMinimumForMany.Format = "G";
            this.numMinimumForMany.Location = new System.Drawing.Point(135, 101);
            this.numMinimumForMany.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.numMinimumForMany.Name = "numMinimumForMany";
            this.numMinimumForMany.Size = new System.Drawing.Size(69, 23);
            this.numMinimumForMany.TabIndex = 3;
            // 
            // numRangeForMany
            // 
            this.numRangeForMany.BackColor = System.Drawing.SystemColors.Window;
            this.numRangeForMany.CaptionDistance = 5;
            this.numRangeForMany.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numRangeForMany.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numRangeForMany.CaptionPosition = ((Ixdevex.CaptionPosition)(Ixdevex.CaptionPosition.CloseAligned));
            this.numRangeForMany.CaptionText = "Range For Many";
            this.numRangeForMany.DataPropertyName = "RangeForMany";
            this.numRangeForMany.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numRangeForMany.Format = "G";
            this.numRangeForMany.Location = new System.Drawing.Point(336, 101);
            this.numRangeForMany.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.numRangeForMany.Name = "numRangeForMany";
            this.numRangeForMany.Size = new System.Drawing.Size(69, 23);
            this.numRangeForMany.TabIndex = 4;
            // 
            // chkOverwriteScalarObjects
            // 
            this.chkOverwriteScalarObjects.AutoSize = true;
            this.chkOverwriteScalarObjects.DataPropertyName = "OverwriteScalarObjects";
            this.chkOverwriteScalarObjects.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOverwriteScalarObjects.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkOverwriteScalarObjects.Location = new System.Drawing.Point(135, 141);
            this.chkOverwriteScalarObjects.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.chkOverwriteScalarObjects.Name = "chkOverwriteScalarObjects";
            this.chkOverwriteScalarObjects.Size = new System.Drawing.Size(149, 18);
            this.chkOverwriteScalarObjects.TabIndex = 5;
            this.chkOverwriteScalarObjects.Text = "Overwrite Scalar Objects";
            // 
            // chkIncludeMemberName
            // 
            this.chkIncludeMemberName.AutoSize = true;
            this.chkIncludeMemberName.DataPropertyName = "IncludeMemberName";
            this.chkIncludeMemberName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkIncludeMemberName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIncludeMemberName.Location = new System.Drawing.Point(135, 179);
            this.chkIncludeMemberName.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.chkIncludeMemberName.Name = "chkIncludeMemberName";
            this.chkIncludeMemberName.Size = new System.Drawing.Size(148, 19);
            this.chkIncludeMemberName.TabIndex = 6;
            this.chkIncludeMemberName.Text = "Include Member Name";
            // 
            // grdObjectClasses
            // 
            this.grdObjectClasses.BorderType = ((Ixdevex.BorderType)(Ixdevex.BorderType.ThreeD));
            this.grdObjectClasses.DataPropertyName = "ObjectClasses";
            this.grdObjectClasses.Location = new System.Drawing.Point(80, 218);
            this.grdObjectClasses.Name = "grdObjectClasses";
            this.grdObjectClasses.Size = new System.Drawing.Size(260, 272);
            this.grdObjectClasses.TabIndex = 7;
            this.grdObjectClasses.Title = "Object Classes";
            this.grdObjectClasses.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdObjectClasses.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdObjectClasses.TitleForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // CreateTestDataParameterSetForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "CreateTestDataParameterSetForm";
            this.Title = "Test Data Parameters";
            this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.Size = new System.Drawing.Size(425, 530);
            this.TitleVisibility = ((Ixdevex.TitleVisibility)(Ixdevex.TitleVisibility.AlwaysVisible));
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
    }
}
