namespace Ixdevex.Desktop
{
    public partial class NewLayoutForm : Ixdevex.UI.Desktop.PContainer
    {
        private System.ComponentModel.IContainer components = null;
		
		
        public NewLayoutForm()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
			this.txtFriendlyName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtName = new Ixdevex.UI.Desktop.PTextBox();
			this.cboLayoutType = new Ixdevex.UI.Desktop.PComboBox();
			this.cboLayoutStyle = new Ixdevex.UI.Desktop.PComboBox();
			this.chkDefaultForType = new Ixdevex.UI.Desktop.PCheckBox();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.txtFriendlyName);
			this.contentPanel.Controls.Add(this.txtName);
			this.contentPanel.Controls.Add(this.cboLayoutType);
			this.contentPanel.Controls.Add(this.cboLayoutStyle);
			this.contentPanel.Controls.Add(this.chkDefaultForType);
			this.contentPanel.FitControls = false;
			this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 22);
			this.contentPanel.Size = new System.Drawing.Size(337, 216);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Size = new System.Drawing.Size(337, 20);
			// 
			// txtFriendlyName
			// 
			this.txtFriendlyName.BackColor = System.Drawing.SystemColors.Window;
			this.txtFriendlyName.CaptionDistance = 5;
			this.txtFriendlyName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFriendlyName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtFriendlyName.CaptionPosition = ((Ixdevex.CaptionPosition)(1));
			this.txtFriendlyName.CaptionText = "Display Name";
			this.txtFriendlyName.DataPropertyName = "FriendlyName";
			this.txtFriendlyName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFriendlyName.Format = ((string)(null));
			this.txtFriendlyName.Location = new System.Drawing.Point(91, 21);
			this.txtFriendlyName.Margin = new System.Windows.Forms.Padding(10);
			this.txtFriendlyName.MaxLength = 100;
			this.txtFriendlyName.Name = "txtFriendlyName";
			this.txtFriendlyName.Size = new System.Drawing.Size(224, 20);
			this.txtFriendlyName.TabIndex = 0;
			this.txtFriendlyName.Validated += new System.EventHandler(this.txtFriendlyName_Validated);
			// 
			// txtName
			// 
			this.txtName.BackColor = System.Drawing.SystemColors.Window;
			this.txtName.CaptionDistance = 5;
			this.txtName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtName.CaptionPosition = ((Ixdevex.CaptionPosition)(1));
			this.txtName.CaptionText = "Name";
			this.txtName.DataPropertyName = "Name";
			this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtName.Format = ((string)(null));
			this.txtName.Location = new System.Drawing.Point(91, 62);
			this.txtName.Margin = new System.Windows.Forms.Padding(10);
			this.txtName.MaxLength = 100;
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new System.Drawing.Size(224, 20);
			this.txtName.TabIndex = 1;
			// 
			// cboLayoutType
			// 
			this.cboLayoutType.BackColor = System.Drawing.SystemColors.Window;
			this.cboLayoutType.CaptionDistance = 5;
			this.cboLayoutType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboLayoutType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboLayoutType.CaptionPosition = ((Ixdevex.CaptionPosition)(1));
			this.cboLayoutType.CaptionText = "Layout Type";
			this.cboLayoutType.DataPropertyName = "LayoutType";
			this.cboLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLayoutType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboLayoutType.Location = new System.Drawing.Point(91, 103);
			this.cboLayoutType.Margin = new System.Windows.Forms.Padding(10);
			this.cboLayoutType.Name = "cboLayoutType";
			this.cboLayoutType.Size = new System.Drawing.Size(224, 22);
			this.cboLayoutType.TabIndex = 2;
			// 
			// cboLayoutStyle
			// 
			this.cboLayoutStyle.BackColor = System.Drawing.SystemColors.Window;
			this.cboLayoutStyle.CaptionDistance = 5;
			this.cboLayoutStyle.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboLayoutStyle.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboLayoutStyle.CaptionPosition = ((Ixdevex.CaptionPosition)(1));
			this.cboLayoutStyle.CaptionText = "Layout Style";
			this.cboLayoutStyle.DataPropertyName = "LayoutStyle";
			this.cboLayoutStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLayoutStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboLayoutStyle.Location = new System.Drawing.Point(91, 144);
			this.cboLayoutStyle.Margin = new System.Windows.Forms.Padding(10);
			this.cboLayoutStyle.Name = "cboLayoutStyle";
			this.cboLayoutStyle.Size = new System.Drawing.Size(224, 22);
			this.cboLayoutStyle.TabIndex = 3;
			// 
			// chkDefaultForType
			// 
			this.chkDefaultForType.AutoSize = true;
			this.chkDefaultForType.DataPropertyName = "DefaultForType";
			this.chkDefaultForType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkDefaultForType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkDefaultForType.Location = new System.Drawing.Point(91, 185);
			this.chkDefaultForType.Margin = new System.Windows.Forms.Padding(10);
			this.chkDefaultForType.Name = "chkDefaultForType";
			this.chkDefaultForType.Size = new System.Drawing.Size(105, 18);
			this.chkDefaultForType.TabIndex = 4;
			this.chkDefaultForType.Text = "Default For Type";
			this.FitControls = false;
			this.Name = "NewLayoutForm";
			this.Size = new System.Drawing.Size(341, 240);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);

        }
		private Ixdevex.UI.Desktop.PTextBox txtFriendlyName;
		private Ixdevex.UI.Desktop.PTextBox txtName;
		private Ixdevex.UI.Desktop.PComboBox cboLayoutType;
		private Ixdevex.UI.Desktop.PComboBox cboLayoutStyle;
		private Ixdevex.UI.Desktop.PCheckBox chkDefaultForType;


      }
}
