namespace Ixdevex.Desktop
{
    public class FormatForm : Ixdevex.UI.Desktop.PContainer
    {
        private Ixdevex.UI.Desktop.PTextBox txtName;
        private Ixdevex.UI.Desktop.PTextBox txtDefaultFor;
        private Ixdevex.UI.Desktop.PTextBox txtAllowedIn;
        private Ixdevex.UI.Desktop.PTextBox txtSourceItemQuantity;
        private Ixdevex.UI.Desktop.PCheckBox chkRequiresMemberClassDiscrims;
        private Ixdevex.UI.Desktop.PTextBox txtSubLayoutType;
        private Ixdevex.UI.Desktop.PCheckBox chkCentreOnForm;
        private Ixdevex.UI.Desktop.PCheckBox chkReadOnly;
        private Ixdevex.UI.Desktop.PTextBox numDefaultWidth;
        private Ixdevex.UI.Desktop.PTextBox numDefaultHeight;
        private Ixdevex.UI.Desktop.PTextBox txtMemberItemQuantity;
        private Ixdevex.UI.Desktop.PTextBox txtMemberBaseDataType;
        private Ixdevex.UI.Desktop.PCheckBox chkNestedLayout;
        private Ixdevex.Desktop.ImplementationGrid grdImplementations;

        private System.ComponentModel.IContainer components = null;

        public FormatForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtDefaultFor = new Ixdevex.UI.Desktop.PTextBox();
            this.txtAllowedIn = new Ixdevex.UI.Desktop.PTextBox();
            this.txtSourceItemQuantity = new Ixdevex.UI.Desktop.PTextBox();
            this.chkRequiresMemberClassDiscrims = new Ixdevex.UI.Desktop.PCheckBox();
            this.txtSubLayoutType = new Ixdevex.UI.Desktop.PTextBox();
            this.chkCentreOnForm = new Ixdevex.UI.Desktop.PCheckBox();
            this.chkReadOnly = new Ixdevex.UI.Desktop.PCheckBox();
            this.numDefaultWidth = new Ixdevex.UI.Desktop.PTextBox();
            this.numDefaultHeight = new Ixdevex.UI.Desktop.PTextBox();
            this.txtMemberItemQuantity = new Ixdevex.UI.Desktop.PTextBox();
            this.txtMemberBaseDataType = new Ixdevex.UI.Desktop.PTextBox();
            this.chkNestedLayout = new Ixdevex.UI.Desktop.PCheckBox();
            this.grdImplementations = new Ixdevex.Desktop.ImplementationGrid();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtDefaultFor);
            this.contentPanel.Controls.Add(this.txtAllowedIn);
            this.contentPanel.Controls.Add(this.txtSourceItemQuantity);
            this.contentPanel.Controls.Add(this.chkRequiresMemberClassDiscrims);
            this.contentPanel.Controls.Add(this.txtSubLayoutType);
            this.contentPanel.Controls.Add(this.chkCentreOnForm);
            this.contentPanel.Controls.Add(this.chkReadOnly);
            this.contentPanel.Controls.Add(this.numDefaultWidth);
            this.contentPanel.Controls.Add(this.numDefaultHeight);
            this.contentPanel.Controls.Add(this.txtMemberItemQuantity);
            this.contentPanel.Controls.Add(this.txtMemberBaseDataType);
            this.contentPanel.Controls.Add(this.chkNestedLayout);
            this.contentPanel.Controls.Add(this.grdImplementations);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(597, 418);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.titleLabel.Size = new System.Drawing.Size(597, 17);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance = 5;
            this.txtName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition = CaptionPosition.Above;
            this.txtName.CaptionText = "Name";
            this.txtName.DataPropertyName = "Name";
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Format = null;
            this.txtName.Location = new System.Drawing.Point(117, 22);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(151, 20);
            this.txtName.TabIndex = 0;
            // 
            // txtDefaultFor
            // 
            this.txtDefaultFor.BackColor = System.Drawing.SystemColors.Window;
            this.txtDefaultFor.CaptionDistance = 5;
            this.txtDefaultFor.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDefaultFor.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtDefaultFor.CaptionPosition = CaptionPosition.Above;
            this.txtDefaultFor.CaptionText = "Default For";
            this.txtDefaultFor.DataPropertyName = "DefaultFor";
            this.txtDefaultFor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDefaultFor.Format = null;
            this.txtDefaultFor.Location = new System.Drawing.Point(117, 100);
            this.txtDefaultFor.Margin = new System.Windows.Forms.Padding(10);
            this.txtDefaultFor.MaxLength = 0;
            this.txtDefaultFor.Name = "txtDefaultFor";
            this.txtDefaultFor.Size = new System.Drawing.Size(151, 20);
            this.txtDefaultFor.TabIndex = 4;
            // 
            // txtAllowedIn
            // 
            this.txtAllowedIn.BackColor = System.Drawing.SystemColors.Window;
            this.txtAllowedIn.CaptionDistance = 5;
            this.txtAllowedIn.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAllowedIn.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtAllowedIn.CaptionPosition = CaptionPosition.Above;
            this.txtAllowedIn.CaptionText = "Allowed In";
            this.txtAllowedIn.DataPropertyName = "AllowedIn";
            this.txtAllowedIn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtAllowedIn.Format = null;
            this.txtAllowedIn.Location = new System.Drawing.Point(427, 100);
            this.txtAllowedIn.Margin = new System.Windows.Forms.Padding(10);
            this.txtAllowedIn.MaxLength = 0;
            this.txtAllowedIn.Name = "txtAllowedIn";
            this.txtAllowedIn.Size = new System.Drawing.Size(151, 20);
            this.txtAllowedIn.TabIndex = 5;
            // 
            // txtSourceItemQuantity
            // 
            this.txtSourceItemQuantity.BackColor = System.Drawing.SystemColors.Window;
            this.txtSourceItemQuantity.CaptionDistance = 5;
            this.txtSourceItemQuantity.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSourceItemQuantity.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSourceItemQuantity.CaptionPosition = CaptionPosition.Above;
            this.txtSourceItemQuantity.CaptionText = "Source Item Quantity";
            this.txtSourceItemQuantity.DataPropertyName = "SourceItemQuantity";
            this.txtSourceItemQuantity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSourceItemQuantity.Format = null;
            this.txtSourceItemQuantity.Location = new System.Drawing.Point(427, 178);
            this.txtSourceItemQuantity.Margin = new System.Windows.Forms.Padding(10);
            this.txtSourceItemQuantity.MaxLength = 0;
            this.txtSourceItemQuantity.Name = "txtSourceItemQuantity";
            this.txtSourceItemQuantity.Size = new System.Drawing.Size(151, 20);
            this.txtSourceItemQuantity.TabIndex = 10;
            // 
            // chkRequiresMemberClassDiscrims
            // 
            this.chkRequiresMemberClassDiscrims.AutoSize = true;
            this.chkRequiresMemberClassDiscrims.DataPropertyName = "RequiresMemberClassDiscrims";
            this.chkRequiresMemberClassDiscrims.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRequiresMemberClassDiscrims.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRequiresMemberClassDiscrims.Location = new System.Drawing.Point(427, 140);
            this.chkRequiresMemberClassDiscrims.Margin = new System.Windows.Forms.Padding(10);
            this.chkRequiresMemberClassDiscrims.Name = "chkRequiresMemberClassDiscrims";
            this.chkRequiresMemberClassDiscrims.Size = new System.Drawing.Size(154, 18);
            this.chkRequiresMemberClassDiscrims.TabIndex = 8;
            this.chkRequiresMemberClassDiscrims.Text = "Requires Member Discrims";
            // 
            // txtSubLayoutType
            // 
            this.txtSubLayoutType.BackColor = System.Drawing.SystemColors.Window;
            this.txtSubLayoutType.CaptionDistance = 5;
            this.txtSubLayoutType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSubLayoutType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSubLayoutType.CaptionPosition = CaptionPosition.Above;
            this.txtSubLayoutType.CaptionText = "Sub Layout Type";
            this.txtSubLayoutType.DataPropertyName = "SubLayoutType";
            this.txtSubLayoutType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSubLayoutType.Format = null;
            this.txtSubLayoutType.Location = new System.Drawing.Point(117, 178);
            this.txtSubLayoutType.Margin = new System.Windows.Forms.Padding(10);
            this.txtSubLayoutType.MaxLength = 0;
            this.txtSubLayoutType.Name = "txtSubLayoutType";
            this.txtSubLayoutType.Size = new System.Drawing.Size(151, 20);
            this.txtSubLayoutType.TabIndex = 9;
            // 
            // chkCentreOnForm
            // 
            this.chkCentreOnForm.AutoSize = true;
            this.chkCentreOnForm.DataPropertyName = "CentreOnForm";
            this.chkCentreOnForm.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCentreOnForm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkCentreOnForm.Location = new System.Drawing.Point(270, 140);
            this.chkCentreOnForm.Margin = new System.Windows.Forms.Padding(10);
            this.chkCentreOnForm.Name = "chkCentreOnForm";
            this.chkCentreOnForm.Size = new System.Drawing.Size(102, 18);
            this.chkCentreOnForm.TabIndex = 7;
            this.chkCentreOnForm.Text = "Centre On Form";
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSize = true;
            this.chkReadOnly.DataPropertyName = "ReadOnly";
            this.chkReadOnly.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReadOnly.Location = new System.Drawing.Point(502, 62);
            this.chkReadOnly.Margin = new System.Windows.Forms.Padding(10);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(76, 18);
            this.chkReadOnly.TabIndex = 3;
            this.chkReadOnly.Text = "Read Only";
            // 
            // numDefaultWidth
            // 
            this.numDefaultWidth.BackColor = System.Drawing.SystemColors.Window;
            this.numDefaultWidth.CaptionDistance = 5;
            this.numDefaultWidth.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDefaultWidth.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numDefaultWidth.CaptionPosition = CaptionPosition.Above;
            this.numDefaultWidth.CaptionText = "Default Width";
            this.numDefaultWidth.DataPropertyName = "DefaultWidth";
            this.numDefaultWidth.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numDefaultWidth.Format = "G";
            this.numDefaultWidth.Location = new System.Drawing.Point(117, 218);
            this.numDefaultWidth.Margin = new System.Windows.Forms.Padding(10);
            this.numDefaultWidth.Name = "numDefaultWidth";
            this.numDefaultWidth.Size = new System.Drawing.Size(151, 20);
            this.numDefaultWidth.TabIndex = 11;
            // 
            // numDefaultHeight
            // 
            this.numDefaultHeight.BackColor = System.Drawing.SystemColors.Window;
            this.numDefaultHeight.CaptionDistance = 5;
            this.numDefaultHeight.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDefaultHeight.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numDefaultHeight.CaptionPosition = CaptionPosition.Above;
            this.numDefaultHeight.CaptionText = "Default Height";
            this.numDefaultHeight.DataPropertyName = "DefaultHeight";
            this.numDefaultHeight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numDefaultHeight.Format = "G";
            this.numDefaultHeight.Location = new System.Drawing.Point(427, 218);
            this.numDefaultHeight.Margin = new System.Windows.Forms.Padding(10);
            this.numDefaultHeight.Name = "numDefaultHeight";
            this.numDefaultHeight.Size = new System.Drawing.Size(151, 20);
            this.numDefaultHeight.TabIndex = 12;
            // 
            // txtMemberItemQuantity
            // 
            this.txtMemberItemQuantity.BackColor = System.Drawing.SystemColors.Window;
            this.txtMemberItemQuantity.CaptionDistance = 5;
            this.txtMemberItemQuantity.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMemberItemQuantity.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtMemberItemQuantity.CaptionPosition = CaptionPosition.Above;
            this.txtMemberItemQuantity.CaptionText = "Member Quantity";
            this.txtMemberItemQuantity.DataPropertyName = "MemberItemQuantity";
            this.txtMemberItemQuantity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMemberItemQuantity.Format = null;
            this.txtMemberItemQuantity.Location = new System.Drawing.Point(427, 22);
            this.txtMemberItemQuantity.Margin = new System.Windows.Forms.Padding(10);
            this.txtMemberItemQuantity.MaxLength = 0;
            this.txtMemberItemQuantity.Name = "txtMemberItemQuantity";
            this.txtMemberItemQuantity.Size = new System.Drawing.Size(151, 20);
            this.txtMemberItemQuantity.TabIndex = 1;
            // 
            // txtMemberBaseDataType
            // 
            this.txtMemberBaseDataType.BackColor = System.Drawing.SystemColors.Window;
            this.txtMemberBaseDataType.CaptionDistance = 5;
            this.txtMemberBaseDataType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMemberBaseDataType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtMemberBaseDataType.CaptionPosition = CaptionPosition.Above;
            this.txtMemberBaseDataType.CaptionText = "Base Data Types";
            this.txtMemberBaseDataType.DataPropertyName = "MemberBaseDataType";
            this.txtMemberBaseDataType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMemberBaseDataType.Format = null;
            this.txtMemberBaseDataType.Location = new System.Drawing.Point(117, 60);
            this.txtMemberBaseDataType.Margin = new System.Windows.Forms.Padding(10);
            this.txtMemberBaseDataType.MaxLength = 0;
            this.txtMemberBaseDataType.Name = "txtMemberBaseDataType";
            this.txtMemberBaseDataType.Size = new System.Drawing.Size(365, 20);
            this.txtMemberBaseDataType.TabIndex = 2;
            // 
            // chkNestedLayout
            // 
            this.chkNestedLayout.AutoSize = true;
            this.chkNestedLayout.DataPropertyName = "NestedLayout";
            this.chkNestedLayout.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkNestedLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkNestedLayout.Location = new System.Drawing.Point(117, 140);
            this.chkNestedLayout.Margin = new System.Windows.Forms.Padding(10);
            this.chkNestedLayout.Name = "chkNestedLayout";
            this.chkNestedLayout.Size = new System.Drawing.Size(96, 18);
            this.chkNestedLayout.TabIndex = 6;
            this.chkNestedLayout.Text = "Nested Layout";
            // 
            // grdImplementations
            // 
            this.grdImplementations.BorderType = BorderType.Single;
            this.grdImplementations.BoundToMasterGrid = false;
            this.grdImplementations.ContainerLayout = null;
            this.grdImplementations.DataPropertyName = "Implementations";
            this.grdImplementations.Location = new System.Drawing.Point(23, 263);
            this.grdImplementations.Name = "grdImplementations";
            this.grdImplementations.Padding = new System.Windows.Forms.Padding(2);
            this.grdImplementations.Size = new System.Drawing.Size(557, 139);
            this.grdImplementations.TabIndex = 13;
            this.grdImplementations.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdImplementations.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdImplementations.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdImplementations.TitleVisibility = TitleVisibility.NotVisible;
            // 
            // FormatForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "FormatForm";
            this.Size = new System.Drawing.Size(601, 439);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
