namespace Ixdevex.Desktop {
	public partial class PropertyForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.txtName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtFriendlyName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtFieldName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtSingularName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtSourceName = new Ixdevex.UI.Desktop.PTextBox();
			this.txtSource = new Ixdevex.UI.Desktop.PTextBox();
			this.cboActualQuantity = new Ixdevex.UI.Desktop.PComboBox();
			this.nomMemberClass = new Ixdevex.UI.Desktop.PTextBox();
			this.numSlot = new Ixdevex.UI.Desktop.PTextBox();
			this.txtCalculation = new Ixdevex.UI.Desktop.PTextBox();
			this.txtFromClause = new Ixdevex.UI.Desktop.PTextBox();
			this.txtFromClauseAccessString = new Ixdevex.UI.Desktop.PTextBox();
			this.txtSummary = new Ixdevex.UI.Desktop.PTextBox();
			this.txtRemarks = new Ixdevex.UI.Desktop.PTextBox();
			this.chkWithin = new Ixdevex.UI.Desktop.PCheckBox();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.txtName);
			this.contentPanel.Controls.Add(this.txtFriendlyName);
			this.contentPanel.Controls.Add(this.txtFieldName);
			this.contentPanel.Controls.Add(this.txtSingularName);
			this.contentPanel.Controls.Add(this.txtSourceName);
			this.contentPanel.Controls.Add(this.txtSource);
			this.contentPanel.Controls.Add(this.cboActualQuantity);
			this.contentPanel.Controls.Add(this.nomMemberClass);
			this.contentPanel.Controls.Add(this.numSlot);
			this.contentPanel.Controls.Add(this.txtCalculation);
			this.contentPanel.Controls.Add(this.txtFromClause);
			this.contentPanel.Controls.Add(this.txtFromClauseAccessString);
			this.contentPanel.Controls.Add(this.txtSummary);
			this.contentPanel.Controls.Add(this.txtRemarks);
			this.contentPanel.Controls.Add(this.chkWithin);
			this.contentPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 16);
			this.contentPanel.Size = new System.Drawing.Size(582, 630);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(582, 14);
			// 
			// txtName
			// 
			this.txtName.BackColor = System.Drawing.SystemColors.Window;
			this.txtName.CaptionDistance = 5;
			this.txtName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtName.CaptionText = "Name";
			this.txtName.DataPropertyName = "Name";
			this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtName.Format = null;
			this.txtName.Location = new System.Drawing.Point(390, 22);
			this.txtName.Margin = new System.Windows.Forms.Padding(10);
			this.txtName.MaxLength = 100;
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new System.Drawing.Size(176, 23);
			this.txtName.TabIndex = 1;
			// 
			// txtFriendlyName
			// 
			this.txtFriendlyName.BackColor = System.Drawing.SystemColors.Window;
			this.txtFriendlyName.CaptionDistance = 5;
			this.txtFriendlyName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFriendlyName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtFriendlyName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtFriendlyName.CaptionText = "Friendly Name";
			this.txtFriendlyName.DataPropertyName = "FriendlyName";
			this.txtFriendlyName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFriendlyName.Format = null;
			this.txtFriendlyName.Location = new System.Drawing.Point(109, 62);
			this.txtFriendlyName.Margin = new System.Windows.Forms.Padding(10);
			this.txtFriendlyName.MaxLength = 100;
			this.txtFriendlyName.Name = "txtFriendlyName";
			this.txtFriendlyName.ReadOnly = true;
			this.txtFriendlyName.Size = new System.Drawing.Size(176, 23);
			this.txtFriendlyName.TabIndex = 2;
			// 
			// txtFieldName
			// 
			this.txtFieldName.BackColor = System.Drawing.SystemColors.Window;
			this.txtFieldName.CaptionDistance = 5;
			this.txtFieldName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFieldName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtFieldName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtFieldName.CaptionText = "Field Name";
			this.txtFieldName.DataPropertyName = "FieldName";
			this.txtFieldName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFieldName.Format = null;
			this.txtFieldName.Location = new System.Drawing.Point(390, 142);
			this.txtFieldName.Margin = new System.Windows.Forms.Padding(10);
			this.txtFieldName.MaxLength = 100;
			this.txtFieldName.Name = "txtFieldName";
			this.txtFieldName.ReadOnly = true;
			this.txtFieldName.Size = new System.Drawing.Size(176, 23);
			this.txtFieldName.TabIndex = 7;
			// 
			// txtSingularName
			// 
			this.txtSingularName.BackColor = System.Drawing.SystemColors.Window;
			this.txtSingularName.CaptionDistance = 5;
			this.txtSingularName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSingularName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSingularName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtSingularName.CaptionText = "Singular Name";
			this.txtSingularName.DataPropertyName = "SingularName";
			this.txtSingularName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSingularName.Format = null;
			this.txtSingularName.Location = new System.Drawing.Point(390, 102);
			this.txtSingularName.Margin = new System.Windows.Forms.Padding(10);
			this.txtSingularName.MaxLength = 100;
			this.txtSingularName.Name = "txtSingularName";
			this.txtSingularName.ReadOnly = true;
			this.txtSingularName.Size = new System.Drawing.Size(176, 23);
			this.txtSingularName.TabIndex = 5;
			// 
			// txtSourceName
			// 
			this.txtSourceName.BackColor = System.Drawing.SystemColors.Window;
			this.txtSourceName.CaptionDistance = 5;
			this.txtSourceName.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSourceName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSourceName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtSourceName.CaptionText = "Source Name";
			this.txtSourceName.DataPropertyName = "SourceName";
			this.txtSourceName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSourceName.Format = null;
			this.txtSourceName.Location = new System.Drawing.Point(390, 62);
			this.txtSourceName.Margin = new System.Windows.Forms.Padding(10);
			this.txtSourceName.MaxLength = 100;
			this.txtSourceName.Name = "txtSourceName";
			this.txtSourceName.ReadOnly = true;
			this.txtSourceName.Size = new System.Drawing.Size(176, 23);
			this.txtSourceName.TabIndex = 3;
			// 
			// txtSource
			// 
			this.txtSource.BackColor = System.Drawing.SystemColors.Window;
			this.txtSource.CaptionDistance = 5;
			this.txtSource.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSource.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSource.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtSource.CaptionText = "Source";
			this.txtSource.DataPropertyName = "Source";
			this.txtSource.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSource.Format = null;
			this.txtSource.Location = new System.Drawing.Point(109, 268);
			this.txtSource.Margin = new System.Windows.Forms.Padding(10);
			this.txtSource.MaxLength = 1000;
			this.txtSource.Name = "txtSource";
			this.txtSource.ReadOnly = true;
			this.txtSource.Size = new System.Drawing.Size(457, 23);
			this.txtSource.TabIndex = 10;
			// 
			// cboActualQuantity
			// 
			this.cboActualQuantity.BackColor = System.Drawing.SystemColors.Window;
			this.cboActualQuantity.CaptionDistance = 5;
			this.cboActualQuantity.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboActualQuantity.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboActualQuantity.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.cboActualQuantity.CaptionText = "Actual Quantity";
			this.cboActualQuantity.DataPropertyName = "ActualQuantity";
			this.cboActualQuantity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboActualQuantity.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboActualQuantity.Location = new System.Drawing.Point(109, 20);
			this.cboActualQuantity.Margin = new System.Windows.Forms.Padding(10);
			this.cboActualQuantity.Name = "cboActualQuantity";
			this.cboActualQuantity.ReadOnly = true;
			this.cboActualQuantity.Size = new System.Drawing.Size(176, 23);
			this.cboActualQuantity.TabIndex = 0;
			// 
			// nomMemberClass
			// 
			this.nomMemberClass.BackColor = System.Drawing.SystemColors.Window;
			this.nomMemberClass.CaptionDistance = 5;
			this.nomMemberClass.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nomMemberClass.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.nomMemberClass.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.nomMemberClass.CaptionText = "Member Class";
			this.nomMemberClass.DataPropertyName = "MemberClass";
			this.nomMemberClass.ForeColor = System.Drawing.SystemColors.WindowText;
			this.nomMemberClass.Format = null;
			this.nomMemberClass.Location = new System.Drawing.Point(109, 102);
			this.nomMemberClass.Margin = new System.Windows.Forms.Padding(10);
			this.nomMemberClass.Name = "nomMemberClass";
			this.nomMemberClass.ReadOnly = true;
			this.nomMemberClass.Size = new System.Drawing.Size(176, 23);
			this.nomMemberClass.TabIndex = 4;
			// 
			// numSlot
			// 
			this.numSlot.BackColor = System.Drawing.SystemColors.Window;
			this.numSlot.CaptionDistance = 5;
			this.numSlot.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numSlot.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numSlot.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.numSlot.CaptionText = "Slot";
			this.numSlot.DataPropertyName = "Slot";
			this.numSlot.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numSlot.Format = "G";
			this.numSlot.Location = new System.Drawing.Point(500, 310);
			this.numSlot.Margin = new System.Windows.Forms.Padding(10);
			this.numSlot.Name = "numSlot";
			this.numSlot.ReadOnly = true;
			this.numSlot.Size = new System.Drawing.Size(66, 23);
			this.numSlot.TabIndex = 12;
			// 
			// txtCalculation
			// 
			this.txtCalculation.BackColor = System.Drawing.SystemColors.Window;
			this.txtCalculation.CaptionDistance = 5;
			this.txtCalculation.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCalculation.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtCalculation.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtCalculation.CaptionText = "Calculation";
			this.txtCalculation.DataPropertyName = "Calculation";
			this.txtCalculation.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtCalculation.Format = null;
			this.txtCalculation.Location = new System.Drawing.Point(109, 310);
			this.txtCalculation.Margin = new System.Windows.Forms.Padding(10);
			this.txtCalculation.MaxLength = 1000;
			this.txtCalculation.Name = "txtCalculation";
			this.txtCalculation.ReadOnly = true;
			this.txtCalculation.Size = new System.Drawing.Size(342, 23);
			this.txtCalculation.TabIndex = 11;
			// 
			// txtFromClause
			// 
			this.txtFromClause.BackColor = System.Drawing.SystemColors.Window;
			this.txtFromClause.CaptionDistance = 5;
			this.txtFromClause.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFromClause.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtFromClause.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtFromClause.CaptionText = "From Clause";
			this.txtFromClause.DataPropertyName = "FromClause";
			this.txtFromClause.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFromClause.Format = null;
			this.txtFromClause.Location = new System.Drawing.Point(109, 184);
			this.txtFromClause.Margin = new System.Windows.Forms.Padding(10);
			this.txtFromClause.MaxLength = 1000;
			this.txtFromClause.Name = "txtFromClause";
			this.txtFromClause.ReadOnly = true;
			this.txtFromClause.Size = new System.Drawing.Size(457, 23);
			this.txtFromClause.TabIndex = 8;
			// 
			// txtFromClauseAccessString
			// 
			this.txtFromClauseAccessString.BackColor = System.Drawing.SystemColors.Window;
			this.txtFromClauseAccessString.CaptionDistance = 5;
			this.txtFromClauseAccessString.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFromClauseAccessString.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtFromClauseAccessString.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.txtFromClauseAccessString.CaptionText = "From Clause Access String";
			this.txtFromClauseAccessString.DataPropertyName = "FromClauseAccessString";
			this.txtFromClauseAccessString.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFromClauseAccessString.Format = null;
			this.txtFromClauseAccessString.Location = new System.Drawing.Point(161, 226);
			this.txtFromClauseAccessString.Margin = new System.Windows.Forms.Padding(10);
			this.txtFromClauseAccessString.MaxLength = 1000;
			this.txtFromClauseAccessString.Name = "txtFromClauseAccessString";
			this.txtFromClauseAccessString.ReadOnly = true;
			this.txtFromClauseAccessString.Size = new System.Drawing.Size(405, 23);
			this.txtFromClauseAccessString.TabIndex = 9;
			// 
			// txtSummary
			// 
			this.txtSummary.BackColor = System.Drawing.SystemColors.Window;
			this.txtSummary.CaptionDistance = 5;
			this.txtSummary.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSummary.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSummary.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.txtSummary.CaptionText = "Summary";
			this.txtSummary.DataPropertyName = "Summary";
			this.txtSummary.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSummary.Format = null;
			this.txtSummary.Location = new System.Drawing.Point(22, 363);
			this.txtSummary.Margin = new System.Windows.Forms.Padding(10);
			this.txtSummary.MaxLength = 5000;
			this.txtSummary.Multiline = true;
			this.txtSummary.Name = "txtSummary";
			this.txtSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSummary.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Vertical;
			this.txtSummary.Size = new System.Drawing.Size(544, 49);
			this.txtSummary.TabIndex = 13;
			// 
			// txtRemarks
			// 
			this.txtRemarks.BackColor = System.Drawing.SystemColors.Window;
			this.txtRemarks.CaptionDistance = 5;
			this.txtRemarks.CaptionFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtRemarks.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtRemarks.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.txtRemarks.CaptionText = "Remarks";
			this.txtRemarks.DataPropertyName = "Remarks";
			this.txtRemarks.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtRemarks.Format = null;
			this.txtRemarks.Location = new System.Drawing.Point(22, 444);
			this.txtRemarks.Margin = new System.Windows.Forms.Padding(10);
			this.txtRemarks.MaxLength = 5000;
			this.txtRemarks.Multiline = true;
			this.txtRemarks.Name = "txtRemarks";
			this.txtRemarks.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtRemarks.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Vertical;
			this.txtRemarks.Size = new System.Drawing.Size(544, 162);
			this.txtRemarks.TabIndex = 14;
			// 
			// chkWithin
			// 
			this.chkWithin.AutoSize = true;
			this.chkWithin.DataPropertyName = "Within";
			this.chkWithin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkWithin.Location = new System.Drawing.Point(109, 148);
			this.chkWithin.Margin = new System.Windows.Forms.Padding(10);
			this.chkWithin.Name = "chkWithin";
			this.chkWithin.Size = new System.Drawing.Size(61, 19);
			this.chkWithin.TabIndex = 6;
			this.chkWithin.Text = "Within";
			// 
			// PropertyForm
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "PropertyForm";
			this.Size = new System.Drawing.Size(586, 648);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private Ixdevex.UI.Desktop.PTextBox txtName;
		private Ixdevex.UI.Desktop.PTextBox txtFriendlyName;
		private Ixdevex.UI.Desktop.PTextBox txtFieldName;
		private Ixdevex.UI.Desktop.PTextBox txtSingularName;
		private Ixdevex.UI.Desktop.PTextBox txtSourceName;
		private Ixdevex.UI.Desktop.PTextBox txtSource;
		private Ixdevex.UI.Desktop.PComboBox cboActualQuantity;
		private Ixdevex.UI.Desktop.PTextBox nomMemberClass;
		private Ixdevex.UI.Desktop.PTextBox numSlot;
		private Ixdevex.UI.Desktop.PTextBox txtCalculation;
		private Ixdevex.UI.Desktop.PTextBox txtFromClause;
		private Ixdevex.UI.Desktop.PTextBox txtFromClauseAccessString;
		private Ixdevex.UI.Desktop.PTextBox txtSummary;
		private Ixdevex.UI.Desktop.PTextBox txtRemarks;
		private Ixdevex.UI.Desktop.PCheckBox chkWithin;
	}
}
