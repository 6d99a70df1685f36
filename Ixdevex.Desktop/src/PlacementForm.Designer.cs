namespace Ixdevex.Desktop
	{
	public class PlacementForm : Ixdevex.UI.Desktop.PContainer
		{
		private Ixdevex.UI.Desktop.PTextBox nomMember;
		private Ixdevex.UI.Desktop.PTextBox txtCaption;
		private Ixdevex.UI.Desktop.PCheckBox chkReadOnly;
		private Ixdevex.UI.Desktop.PAccessButton btnAllowedFormats;
		private Ixdevex.UI.Desktop.PComboBox cboFormat;
		private Ixdevex.UI.Desktop.PComboBox cboSubLayout;
		private Ixdevex.UI.Desktop.PTextBox nomGeneratedFormat;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
			{
			this.nomMember = new Ixdevex.UI.Desktop.PTextBox();
			this.txtCaption = new Ixdevex.UI.Desktop.PTextBox();
			this.chkReadOnly = new Ixdevex.UI.Desktop.PCheckBox();
			this.btnAllowedFormats = new Ixdevex.UI.Desktop.PAccessButton();
			this.cboFormat = new Ixdevex.UI.Desktop.PComboBox();
			this.cboSubLayout = new Ixdevex.UI.Desktop.PComboBox();
			this.nomGeneratedFormat = new Ixdevex.UI.Desktop.PTextBox();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.nomMember);
			this.contentPanel.Controls.Add(this.txtCaption);
			this.contentPanel.Controls.Add(this.chkReadOnly);
			this.contentPanel.Controls.Add(this.btnAllowedFormats);
			this.contentPanel.Controls.Add(this.cboFormat);
			this.contentPanel.Controls.Add(this.cboSubLayout);
			this.contentPanel.Controls.Add(this.nomGeneratedFormat);
			this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 19);
			this.contentPanel.Size = new System.Drawing.Size(580, 143);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.titleLabel.Size = new System.Drawing.Size(580, 17);
			// 
			// nomMember
			// 
			this.nomMember.BackColor = System.Drawing.SystemColors.Window;
			this.nomMember.CaptionDistance = 5;
			this.nomMember.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nomMember.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.nomMember.CaptionPosition = CaptionPosition.CloseAligned;
			this.nomMember.CaptionText = "Member";
			this.nomMember.DataPropertyName = "Member";
			this.nomMember.ForeColor = System.Drawing.SystemColors.WindowText;
			this.nomMember.Format = null;
			this.nomMember.Location = new System.Drawing.Point(117, 21);
			this.nomMember.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.nomMember.Name = "nomMember";
			this.nomMember.ReadOnly = true;
			this.nomMember.Size = new System.Drawing.Size(164, 20);
			this.nomMember.TabIndex = 0;
			// 
			// txtCaption
			// 
			this.txtCaption.BackColor = System.Drawing.SystemColors.Window;
			this.txtCaption.CaptionDistance = 5;
			this.txtCaption.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCaption.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtCaption.CaptionPosition = CaptionPosition.CloseAligned;
			this.txtCaption.CaptionText = "Caption";
			this.txtCaption.DataPropertyName = "Caption";
			this.txtCaption.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtCaption.Format = null;
			this.txtCaption.Location = new System.Drawing.Point(398, 21);
			this.txtCaption.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.txtCaption.MaxLength = 100;
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new System.Drawing.Size(164, 20);
			this.txtCaption.TabIndex = 3;
			// 
			// chkReadOnly
			// 
			this.chkReadOnly.AutoSize = true;
			this.chkReadOnly.DataPropertyName = "ReadOnly";
			this.chkReadOnly.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkReadOnly.Location = new System.Drawing.Point(332, 105);
			this.chkReadOnly.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.chkReadOnly.Name = "chkReadOnly";
			this.chkReadOnly.Size = new System.Drawing.Size(76, 18);
			this.chkReadOnly.TabIndex = 7;
			this.chkReadOnly.Text = "Read Only";
			// 
			// btnAllowedFormats
			// 
			this.btnAllowedFormats.DataPropertyName = "AllowedFormats";
			this.btnAllowedFormats.DisplayLayout = null;
			this.btnAllowedFormats.Location = new System.Drawing.Point(447, 101);
			this.btnAllowedFormats.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.btnAllowedFormats.Name = "btnAllowedFormats";
			this.btnAllowedFormats.PaneName = null;
			this.btnAllowedFormats.Size = new System.Drawing.Size(115, 24);
			this.btnAllowedFormats.TabIndex = 8;
			this.btnAllowedFormats.Text = "Allowed Formats";
			// 
			// cboFormat
			// 
			this.cboFormat.BackColor = System.Drawing.SystemColors.Window;
			this.cboFormat.CaptionDistance = 5;
			this.cboFormat.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboFormat.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboFormat.CaptionPosition = CaptionPosition.CloseAligned;
			this.cboFormat.CaptionText = "Format";
			this.cboFormat.DataPropertyName = "Format";
			this.cboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFormat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboFormat.Location = new System.Drawing.Point(117, 61);
			this.cboFormat.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.cboFormat.Name = "cboFormat";
			this.cboFormat.Size = new System.Drawing.Size(164, 22);
			this.cboFormat.TabIndex = 4;
			// 
			// cboSubLayout
			// 
			this.cboSubLayout.BackColor = System.Drawing.SystemColors.Window;
			this.cboSubLayout.CaptionDistance = 5;
			this.cboSubLayout.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboSubLayout.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboSubLayout.CaptionPosition = CaptionPosition.CloseAligned;
			this.cboSubLayout.CaptionText = "Sub Layout";
			this.cboSubLayout.DataPropertyName = "SubLayout";
			this.cboSubLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSubLayout.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboSubLayout.Location = new System.Drawing.Point(398, 61);
			this.cboSubLayout.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.cboSubLayout.Name = "cboSubLayout";
			this.cboSubLayout.Size = new System.Drawing.Size(164, 22);
			this.cboSubLayout.TabIndex = 5;
			// 
			// nomGeneratedFormat
			// 
			this.nomGeneratedFormat.BackColor = System.Drawing.SystemColors.Window;
			this.nomGeneratedFormat.CaptionDistance = 5;
			this.nomGeneratedFormat.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nomGeneratedFormat.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.nomGeneratedFormat.CaptionPosition = CaptionPosition.CloseAligned;
			this.nomGeneratedFormat.CaptionText = "Generated Format";
			this.nomGeneratedFormat.DataPropertyName = "GeneratedFormat";
			this.nomGeneratedFormat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.nomGeneratedFormat.Format = null;
			this.nomGeneratedFormat.Location = new System.Drawing.Point(117, 103);
			this.nomGeneratedFormat.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.nomGeneratedFormat.Name = "nomGeneratedFormat";
			this.nomGeneratedFormat.ReadOnly = true;
			this.nomGeneratedFormat.Size = new System.Drawing.Size(164, 20);
			this.nomGeneratedFormat.TabIndex = 6;
			// 
			// PlacementForm
			// 
			this.Name = "PlacementForm";
			this.Size = new System.Drawing.Size(584, 164);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);

			}

		#endregion

		private System.ComponentModel.IContainer components = null;
		
		public PlacementForm()
			{
            InitializeComponent();
			}
		}
	}
