namespace Ixdevex.Desktop {
    
    
    /// <summary>
    /// Represents a Ixdevex DataClassForm.
    /// </summary>
    public partial class DataClassForm : Ixdevex.UI.Desktop.PContainer {
        
        private Ixdevex.UI.Desktop.PTextBox txtName;
        
        private Ixdevex.UI.Desktop.PTextBox txtFriendlyName;
        
        private Ixdevex.UI.Desktop.PTextBox txtPlural;
        
        private Ixdevex.UI.Desktop.PTextBox txtBaseDataType;
        
        private Ixdevex.UI.Desktop.PTextBox numLength;
        
        private Ixdevex.UI.Desktop.PTextBox numTypicalLength;
        
        private Ixdevex.UI.Desktop.PTextBox numScale;
        
        private Ixdevex.UI.Desktop.PCheckBox chkValidationRequired;
        
        private Ixdevex.UI.Desktop.PTextBox numLowIntegral;
        
        private Ixdevex.UI.Desktop.PTextBox numHighIntegral;
        
        private Ixdevex.UI.Desktop.PTextBox numLowFloating;
        
        private Ixdevex.UI.Desktop.PTextBox numHighFloating;
        
        private Ixdevex.UI.Desktop.PTextBox numLowFixed;
        
        private Ixdevex.UI.Desktop.PTextBox numHighFixed;
        
        private Ixdevex.UI.Desktop.PDateTimePicker datLowDatetime;
        
        private Ixdevex.UI.Desktop.PDateTimePicker datHighDatetime;
        
        private DataValueGrid grdDataValues;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the DataClassForm.
        /// </summary>
        private void InitializeComponent() {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtFriendlyName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtPlural = new Ixdevex.UI.Desktop.PTextBox();
            this.txtBaseDataType = new Ixdevex.UI.Desktop.PTextBox();
            this.numLength = new Ixdevex.UI.Desktop.PTextBox();
            this.numTypicalLength = new Ixdevex.UI.Desktop.PTextBox();
            this.numScale = new Ixdevex.UI.Desktop.PTextBox();
            this.chkValidationRequired = new Ixdevex.UI.Desktop.PCheckBox();
            this.numLowIntegral = new Ixdevex.UI.Desktop.PTextBox();
            this.numHighIntegral = new Ixdevex.UI.Desktop.PTextBox();
            this.numLowFloating = new Ixdevex.UI.Desktop.PTextBox();
            this.numHighFloating = new Ixdevex.UI.Desktop.PTextBox();
            this.numLowFixed = new Ixdevex.UI.Desktop.PTextBox();
            this.numHighFixed = new Ixdevex.UI.Desktop.PTextBox();
            this.datLowDatetime = new Ixdevex.UI.Desktop.PDateTimePicker();
            this.datHighDatetime = new Ixdevex.UI.Desktop.PDateTimePicker();
            this.grdDataValues = new Ixdevex.Desktop.DataValueGrid();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtFriendlyName);
            this.contentPanel.Controls.Add(this.txtPlural);
            this.contentPanel.Controls.Add(this.txtBaseDataType);
            this.contentPanel.Controls.Add(this.numLength);
            this.contentPanel.Controls.Add(this.numTypicalLength);
            this.contentPanel.Controls.Add(this.numScale);
            this.contentPanel.Controls.Add(this.numLowIntegral);
            this.contentPanel.Controls.Add(this.numHighIntegral);
            this.contentPanel.Controls.Add(this.chkValidationRequired);
            this.contentPanel.Controls.Add(this.numLowFloating);
            this.contentPanel.Controls.Add(this.numHighFloating);
            this.contentPanel.Controls.Add(this.numLowFixed);
            this.contentPanel.Controls.Add(this.numHighFixed);
            this.contentPanel.Controls.Add(this.datLowDatetime);
            this.contentPanel.Controls.Add(this.datHighDatetime);
            this.contentPanel.Controls.Add(this.grdDataValues);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(601, 523);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(601, 17);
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
            this.txtName.Location = new System.Drawing.Point(98, 24);
            this.txtName.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(181, 20);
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
            this.txtFriendlyName.Format = null;
            this.txtFriendlyName.Location = new System.Drawing.Point(406, 24);
            this.txtFriendlyName.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.txtFriendlyName.MaxLength = 100;
            this.txtFriendlyName.Name = "txtFriendlyName";
            this.txtFriendlyName.ReadOnly = true;
            this.txtFriendlyName.Size = new System.Drawing.Size(181, 20);
            this.txtFriendlyName.TabIndex = 1;
            // 
            // txtPlural
            // 
            this.txtPlural.BackColor = System.Drawing.SystemColors.Window;
            this.txtPlural.CaptionDistance = 5;
            this.txtPlural.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPlural.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPlural.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtPlural.CaptionText = "Plural";
            this.txtPlural.DataPropertyName = "Plural";
            this.txtPlural.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPlural.Format = null;
            this.txtPlural.Location = new System.Drawing.Point(98, 64);
            this.txtPlural.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.txtPlural.MaxLength = 100;
            this.txtPlural.Name = "txtPlural";
            this.txtPlural.ReadOnly = true;
            this.txtPlural.Size = new System.Drawing.Size(181, 20);
            this.txtPlural.TabIndex = 2;
            // 
            // txtBaseDataType
            // 
            this.txtBaseDataType.BackColor = System.Drawing.SystemColors.Window;
            this.txtBaseDataType.CaptionDistance = 5;
            this.txtBaseDataType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBaseDataType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtBaseDataType.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtBaseDataType.CaptionText = "Base Data Type";
            this.txtBaseDataType.DataPropertyName = "BaseDataType";
            this.txtBaseDataType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtBaseDataType.Format = null;
            this.txtBaseDataType.Location = new System.Drawing.Point(406, 66);
            this.txtBaseDataType.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.txtBaseDataType.MaxLength = 0;
            this.txtBaseDataType.Name = "txtBaseDataType";
            this.txtBaseDataType.ReadOnly = true;
            this.txtBaseDataType.Size = new System.Drawing.Size(181, 20);
            this.txtBaseDataType.TabIndex = 3;
            // 
            // numLength
            // 
            this.numLength.BackColor = System.Drawing.SystemColors.Window;
            this.numLength.CaptionDistance = 5;
            this.numLength.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLength.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numLength.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numLength.CaptionText = "Length";
            this.numLength.DataPropertyName = "Length";
            this.numLength.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numLength.Format = "G";
            this.numLength.Location = new System.Drawing.Point(98, 106);
            this.numLength.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numLength.Name = "numLength";
            this.numLength.ReadOnly = true;
            this.numLength.Size = new System.Drawing.Size(104, 20);
            this.numLength.TabIndex = 5;
            // 
            // numTypicalLength
            // 
            this.numTypicalLength.BackColor = System.Drawing.SystemColors.Window;
            this.numTypicalLength.CaptionDistance = 5;
            this.numTypicalLength.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numTypicalLength.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numTypicalLength.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numTypicalLength.CaptionText = "Typical Length";
            this.numTypicalLength.DataPropertyName = "TypicalLength";
            this.numTypicalLength.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numTypicalLength.Format = "G";
            this.numTypicalLength.Location = new System.Drawing.Point(300, 106);
            this.numTypicalLength.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numTypicalLength.Name = "numTypicalLength";
            this.numTypicalLength.ReadOnly = true;
            this.numTypicalLength.Size = new System.Drawing.Size(104, 20);
            this.numTypicalLength.TabIndex = 6;
            // 
            // numScale
            // 
            this.numScale.BackColor = System.Drawing.SystemColors.Window;
            this.numScale.CaptionDistance = 5;
            this.numScale.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numScale.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numScale.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numScale.CaptionText = "Scale";
            this.numScale.DataPropertyName = "Scale";
            this.numScale.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numScale.Format = "G";
            this.numScale.Location = new System.Drawing.Point(98, 146);
            this.numScale.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numScale.Name = "numScale";
            this.numScale.ReadOnly = true;
            this.numScale.Size = new System.Drawing.Size(104, 20);
            this.numScale.TabIndex = 7;
            // 
            // chkValidationRequired
            // 
            this.chkValidationRequired.AutoSize = true;
            this.chkValidationRequired.DataPropertyName = "ValidationRequired";
            this.chkValidationRequired.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkValidationRequired.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkValidationRequired.Location = new System.Drawing.Point(300, 144);
            this.chkValidationRequired.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.chkValidationRequired.Name = "chkValidationRequired";
            this.chkValidationRequired.ReadOnly = true;
            this.chkValidationRequired.Size = new System.Drawing.Size(119, 18);
            this.chkValidationRequired.TabIndex = 8;
            this.chkValidationRequired.Text = "Validation Required";
            // 
            // numLowIntegral
            // 
            this.numLowIntegral.BackColor = System.Drawing.SystemColors.Window;
            this.numLowIntegral.CaptionDistance = 5;
            this.numLowIntegral.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLowIntegral.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numLowIntegral.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numLowIntegral.CaptionText = "Low Integral";
            this.numLowIntegral.DataPropertyName = "LowIntegral";
            this.numLowIntegral.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numLowIntegral.Format = "G";
            this.numLowIntegral.Location = new System.Drawing.Point(98, 182);
            this.numLowIntegral.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numLowIntegral.Name = "numLowIntegral";
            this.numLowIntegral.ReadOnly = true;
            this.numLowIntegral.Size = new System.Drawing.Size(104, 20);
            this.numLowIntegral.TabIndex = 11;
            // 
            // numHighIntegral
            // 
            this.numHighIntegral.BackColor = System.Drawing.SystemColors.Window;
            this.numHighIntegral.CaptionDistance = 5;
            this.numHighIntegral.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHighIntegral.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numHighIntegral.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numHighIntegral.CaptionText = "High Integral";
            this.numHighIntegral.DataPropertyName = "HighIntegral";
            this.numHighIntegral.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numHighIntegral.Format = "G";
            this.numHighIntegral.Location = new System.Drawing.Point(98, 223);
            this.numHighIntegral.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numHighIntegral.Name = "numHighIntegral";
            this.numHighIntegral.ReadOnly = true;
            this.numHighIntegral.Size = new System.Drawing.Size(104, 20);
            this.numHighIntegral.TabIndex = 12;
            // 
            // numLowFloating
            // 
            this.numLowFloating.BackColor = System.Drawing.SystemColors.Window;
            this.numLowFloating.CaptionDistance = 5;
            this.numLowFloating.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLowFloating.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numLowFloating.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numLowFloating.CaptionText = "Low Floating";
            this.numLowFloating.DataPropertyName = "LowFloating";
            this.numLowFloating.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numLowFloating.Format = "G";
            this.numLowFloating.Location = new System.Drawing.Point(300, 182);
            this.numLowFloating.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numLowFloating.Name = "numLowFloating";
            this.numLowFloating.ReadOnly = true;
            this.numLowFloating.Size = new System.Drawing.Size(104, 20);
            this.numLowFloating.TabIndex = 13;
            // 
            // numHighFloating
            // 
            this.numHighFloating.BackColor = System.Drawing.SystemColors.Window;
            this.numHighFloating.CaptionDistance = 5;
            this.numHighFloating.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHighFloating.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numHighFloating.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numHighFloating.CaptionText = "High Floating";
            this.numHighFloating.DataPropertyName = "HighFloating";
            this.numHighFloating.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numHighFloating.Format = "G";
            this.numHighFloating.Location = new System.Drawing.Point(300, 223);
            this.numHighFloating.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numHighFloating.Name = "numHighFloating";
            this.numHighFloating.ReadOnly = true;
            this.numHighFloating.Size = new System.Drawing.Size(104, 20);
            this.numHighFloating.TabIndex = 14;
            // 
            // numLowFixed
            // 
            this.numLowFixed.BackColor = System.Drawing.SystemColors.Window;
            this.numLowFixed.CaptionDistance = 5;
            this.numLowFixed.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLowFixed.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numLowFixed.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numLowFixed.CaptionText = "Low Fixed";
            this.numLowFixed.DataPropertyName = "LowFixed";
            this.numLowFixed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numLowFixed.Format = "G";
            this.numLowFixed.Location = new System.Drawing.Point(483, 182);
            this.numLowFixed.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numLowFixed.Name = "numLowFixed";
            this.numLowFixed.ReadOnly = true;
            this.numLowFixed.Size = new System.Drawing.Size(104, 20);
            this.numLowFixed.TabIndex = 15;
            // 
            // numHighFixed
            // 
            this.numHighFixed.BackColor = System.Drawing.SystemColors.Window;
            this.numHighFixed.CaptionDistance = 5;
            this.numHighFixed.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHighFixed.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numHighFixed.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numHighFixed.CaptionText = "High Fixed";
            this.numHighFixed.DataPropertyName = "HighFixed";
            this.numHighFixed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numHighFixed.Format = "G";
            this.numHighFixed.Location = new System.Drawing.Point(483, 223);
            this.numHighFixed.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.numHighFixed.Name = "numHighFixed";
            this.numHighFixed.ReadOnly = true;
            this.numHighFixed.Size = new System.Drawing.Size(104, 20);
            this.numHighFixed.TabIndex = 16;
            // 
            // datLowDatetime
            // 
            this.datLowDatetime.CaptionDistance = 5;
            this.datLowDatetime.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datLowDatetime.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.datLowDatetime.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.datLowDatetime.CaptionText = "Low Datetime";
            this.datLowDatetime.DataPropertyName = "LowDatetime";
            this.datLowDatetime.Location = new System.Drawing.Point(98, 263);
            this.datLowDatetime.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.datLowDatetime.Name = "datLowDatetime";
            this.datLowDatetime.Size = new System.Drawing.Size(160, 20);
            this.datLowDatetime.TabIndex = 17;
            // 
            // datHighDatetime
            // 
            this.datHighDatetime.BackColor = System.Drawing.SystemColors.Window;
            this.datHighDatetime.CaptionDistance = 5;
            this.datHighDatetime.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datHighDatetime.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.datHighDatetime.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.datHighDatetime.CaptionText = "High Datetime";
            this.datHighDatetime.DataPropertyName = "HighDatetime";
            this.datHighDatetime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.datHighDatetime.Location = new System.Drawing.Point(424, 263);
            this.datHighDatetime.Margin = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(10)));
            this.datHighDatetime.Name = "datHighDatetime";
            this.datHighDatetime.Size = new System.Drawing.Size(163, 20);
            this.datHighDatetime.TabIndex = 18;
            // 
            // grdDataValues
            // 
            this.grdDataValues.BorderType = Ixdevex.BorderType.Single;
            this.grdDataValues.BoundToMasterGrid = false;
            this.grdDataValues.ContainerLayout = null;
            this.grdDataValues.DataPropertyName = "DataValues";
            this.grdDataValues.Location = new System.Drawing.Point(24, 305);
            this.grdDataValues.Name = "grdDataValues";
            this.grdDataValues.Padding = ((System.Windows.Forms.Padding)(new System.Windows.Forms.Padding(2)));
            this.grdDataValues.Size = new System.Drawing.Size(563, 200);
            this.grdDataValues.TabIndex = 19;
            this.grdDataValues.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdDataValues.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdDataValues.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdDataValues.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // DataClassForm
            // 
            this.Name = "DataClassForm";
            this.Size = new System.Drawing.Size(605, 544);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
