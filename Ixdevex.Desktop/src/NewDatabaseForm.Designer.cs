namespace Ixdevex.Desktop
{
    public partial class NewDatabaseForm : Ixdevex.UI.Desktop.PContainer
    {
        private System.ComponentModel.IContainer components = null;
		
		
        public NewDatabaseForm()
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
			this.txtName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtConnectString = new Ixdevex.UI.Desktop.PTextBox();
			this.cboDatabaseType = new Ixdevex.UI.Desktop.PComboBox();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.txtName);
			this.contentPanel.Controls.Add(this.txtConnectString);
			this.contentPanel.Controls.Add(this.cboDatabaseType);
			this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 19);
			this.contentPanel.Size = new System.Drawing.Size(604, 107);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Size = new System.Drawing.Size(604, 17);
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
			this.txtName.Location = new System.Drawing.Point(106, 25);
			this.txtName.Margin = new System.Windows.Forms.Padding(10);
			this.txtName.MaxLength = 100;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(165, 20);
			this.txtName.TabIndex = 1;
			// 
			// txtConnectString
			// 
			this.txtConnectString.BackColor = System.Drawing.SystemColors.Window;
			this.txtConnectString.CaptionDistance = 5;
			this.txtConnectString.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtConnectString.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtConnectString.CaptionPosition = ((Ixdevex.CaptionPosition)(1));
			this.txtConnectString.CaptionText = "Connect String";
			this.txtConnectString.DataPropertyName = "ConnectString";
			this.txtConnectString.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtConnectString.Format = ((string)(null));
			this.txtConnectString.Location = new System.Drawing.Point(106, 66);
			this.txtConnectString.Margin = new System.Windows.Forms.Padding(10);
			this.txtConnectString.MaxLength = 1000;
			this.txtConnectString.Name = "txtConnectString";
			this.txtConnectString.Size = new System.Drawing.Size(481, 20);
			this.txtConnectString.TabIndex = 2;
			// 
			// cboDatabaseType
			// 
			this.cboDatabaseType.BackColor = System.Drawing.SystemColors.Window;
			this.cboDatabaseType.CaptionDistance = 5;
			this.cboDatabaseType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboDatabaseType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboDatabaseType.CaptionPosition = ((Ixdevex.CaptionPosition)(1));
			this.cboDatabaseType.CaptionText = "Database Type";
			this.cboDatabaseType.DataPropertyName = "DatabaseType";
			this.cboDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabaseType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboDatabaseType.Location = new System.Drawing.Point(422, 25);
			this.cboDatabaseType.Margin = new System.Windows.Forms.Padding(10);
			this.cboDatabaseType.Name = "cboDatabaseType";
			this.cboDatabaseType.Size = new System.Drawing.Size(165, 22);
			this.cboDatabaseType.TabIndex = 3;
			// 
			// NewDatabaseForm
			// 
			this.Name = "NewDatabaseForm";
			this.Size = new System.Drawing.Size(608, 128);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);

        }
		private Ixdevex.UI.Desktop.PTextBox txtName;
		private Ixdevex.UI.Desktop.PTextBox txtConnectString;
		private Ixdevex.UI.Desktop.PComboBox cboDatabaseType;


      }
}
