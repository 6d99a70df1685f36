using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public partial class OperationGroupForm
    {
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


        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new PTextBox();
            this.txtFriendlyName = new PTextBox();
            this.numSlot = new PTextBox();
            this.txtSummary = new PTextBox();
            this.txtRemarks = new PTextBox();
            this.grdOperations = new OperationGrid();
            this.grdOperationGroups = new OperationGroupGrid();
            this.txtFlagSet = new PTextBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtFriendlyName);
            this.contentPanel.Controls.Add(this.numSlot);
            this.contentPanel.Controls.Add(this.txtSummary);
            this.contentPanel.Controls.Add(this.txtRemarks);
            this.contentPanel.Controls.Add(this.grdOperations);
            this.contentPanel.Controls.Add(this.grdOperationGroups);
            this.contentPanel.Controls.Add(this.txtFlagSet);
            this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(607, 651);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(607, 20);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance = 5;
            this.txtName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtName.CaptionText = "Name";
            this.txtName.DataPropertyName = "Name";
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Format = null;
            this.txtName.Location = new System.Drawing.Point(73, 28);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(192, 23);
            this.txtName.TabIndex = 0;
            // 
            // txtFriendlyName
            // 
            this.txtFriendlyName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFriendlyName.CaptionDistance = 5;
            this.txtFriendlyName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFriendlyName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFriendlyName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtFriendlyName.CaptionText = "Friendly Name";
            this.txtFriendlyName.DataPropertyName = "FriendlyName";
            this.txtFriendlyName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFriendlyName.Format = null;
            this.txtFriendlyName.Location = new System.Drawing.Point(389, 28);
            this.txtFriendlyName.Margin = new System.Windows.Forms.Padding(10);
            this.txtFriendlyName.MaxLength = 100;
            this.txtFriendlyName.Name = "txtFriendlyName";
            this.txtFriendlyName.ReadOnly = true;
            this.txtFriendlyName.Size = new System.Drawing.Size(192, 23);
            this.txtFriendlyName.TabIndex = 1;
            // 
            // numSlot
            // 
            this.numSlot.BackColor = System.Drawing.SystemColors.Window;
            this.numSlot.CaptionDistance = 5;
            this.numSlot.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numSlot.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numSlot.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numSlot.CaptionText = "Slot";
            this.numSlot.DataPropertyName = "Slot";
            this.numSlot.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numSlot.Format = "G";
            this.numSlot.Location = new System.Drawing.Point(509, 71);
            this.numSlot.Margin = new System.Windows.Forms.Padding(10);
            this.numSlot.Name = "numSlot";
            this.numSlot.ReadOnly = true;
            this.numSlot.Size = new System.Drawing.Size(72, 23);
            this.numSlot.TabIndex = 3;
            // 
            // txtSummary
            // 
            this.txtSummary.BackColor = System.Drawing.SystemColors.Window;
            this.txtSummary.CaptionDistance = 5;
            this.txtSummary.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSummary.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSummary.CaptionPosition = Ixdevex.CaptionPosition.Above;
            this.txtSummary.CaptionText = "Summary";
            this.txtSummary.DataPropertyName = "Summary";
            this.txtSummary.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSummary.Format = null;
            this.txtSummary.Location = new System.Drawing.Point(24, 431);
            this.txtSummary.Margin = new System.Windows.Forms.Padding(10);
            this.txtSummary.MaxLength = 5000;
            this.txtSummary.Multiline = true;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSummary.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Vertical;
            this.txtSummary.Size = new System.Drawing.Size(557, 57);
            this.txtSummary.TabIndex = 6;
            // 
            // txtRemarks
            // 
            this.txtRemarks.BackColor = System.Drawing.SystemColors.Window;
            this.txtRemarks.CaptionDistance = 5;
            this.txtRemarks.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRemarks.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtRemarks.CaptionPosition = Ixdevex.CaptionPosition.Above;
            this.txtRemarks.CaptionText = "Remarks";
            this.txtRemarks.DataPropertyName = "Remarks";
            this.txtRemarks.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtRemarks.Format = null;
            this.txtRemarks.Location = new System.Drawing.Point(24, 525);
            this.txtRemarks.Margin = new System.Windows.Forms.Padding(10);
            this.txtRemarks.MaxLength = 5000;
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRemarks.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Vertical;
            this.txtRemarks.Size = new System.Drawing.Size(557, 99);
            this.txtRemarks.TabIndex = 7;
            // 
            // grdOperations
            // 
            this.grdOperations.BorderType = Ixdevex.BorderType.ThreeD;
            this.grdOperations.BoundToMasterGrid = false;
            this.grdOperations.ContainerLayout = null;
            this.grdOperations.DataPropertyName = "Operations";
            this.grdOperations.Location = new System.Drawing.Point(24, 111);
            this.grdOperations.Name = "grdOperations";
            this.grdOperations.Padding = new System.Windows.Forms.Padding(2);
            this.grdOperations.Size = new System.Drawing.Size(557, 164);
            this.grdOperations.TabIndex = 4;
            this.grdOperations.Title = "Operations";
            this.grdOperations.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdOperations.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdOperations.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdOperations.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // grdOperationGroups
            // 
            this.grdOperationGroups.BorderType = Ixdevex.BorderType.ThreeD;
            this.grdOperationGroups.BoundToMasterGrid = false;
            this.grdOperationGroups.ContainerLayout = null;
            this.grdOperationGroups.DataPropertyName = "OperationGroups";
            this.grdOperationGroups.Location = new System.Drawing.Point(24, 294);
            this.grdOperationGroups.Name = "grdOperationGroups";
            this.grdOperationGroups.Padding = new System.Windows.Forms.Padding(2);
            this.grdOperationGroups.Size = new System.Drawing.Size(557, 102);
            this.grdOperationGroups.TabIndex = 5;
            this.grdOperationGroups.Title = "Operation Groups";
            this.grdOperationGroups.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdOperationGroups.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdOperationGroups.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdOperationGroups.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // txtFlagSet
            // 
            this.txtFlagSet.BackColor = System.Drawing.SystemColors.Window;
            this.txtFlagSet.CaptionDistance = 5;
            this.txtFlagSet.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFlagSet.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFlagSet.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtFlagSet.CaptionText = "Flag Set";
            this.txtFlagSet.DataPropertyName = "FlagSet";
            this.txtFlagSet.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFlagSet.Format = null;
            this.txtFlagSet.Location = new System.Drawing.Point(73, 71);
            this.txtFlagSet.Margin = new System.Windows.Forms.Padding(10);
            this.txtFlagSet.MaxLength = 0;
            this.txtFlagSet.Name = "txtFlagSet";
            this.txtFlagSet.ReadOnly = true;
            this.txtFlagSet.Size = new System.Drawing.Size(370, 23);
            this.txtFlagSet.TabIndex = 2;
            // 
            // OperationGroupForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "OperationGroupForm";
            this.Size = new System.Drawing.Size(611, 675);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;

            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        #endregion

        private PTextBox txtName;
        private PTextBox txtFriendlyName;
        private PTextBox numSlot;
        private PTextBox txtSummary;
        private PTextBox txtRemarks;
        private OperationGrid grdOperations;
        private OperationGroupGrid grdOperationGroups;
        private PTextBox txtFlagSet;
    }
}
