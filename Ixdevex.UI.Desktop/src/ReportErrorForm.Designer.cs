namespace Ixdevex.UI.Desktop {
    partial class ReportErrorForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.createReportButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.detailButton = new System.Windows.Forms.Button();
			this.simpleMessageLabel = new System.Windows.Forms.Label();
			this.detailMessageLabel = new System.Windows.Forms.Label();
			this.imageLabel = new Ixdevex.UI.Desktop.PBoundLabel();
			this.SuspendLayout();
			// 
			// createReportButton
			// 
			this.createReportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.createReportButton.AutoSize = true;
			this.createReportButton.Location = new System.Drawing.Point(342, 85);
			this.createReportButton.Margin = new System.Windows.Forms.Padding(10);
			this.createReportButton.MinimumSize = new System.Drawing.Size(90, 0);
			this.createReportButton.Name = "createReportButton";
			this.createReportButton.Size = new System.Drawing.Size(90, 23);
			this.createReportButton.TabIndex = 4;
			this.createReportButton.Text = "Create &Report";
			this.createReportButton.UseVisualStyleBackColor = true;
			this.createReportButton.Click += new System.EventHandler(createReportButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.AutoSize = true;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(452, 86);
			this.okButton.Margin = new System.Windows.Forms.Padding(10);
			this.okButton.MinimumSize = new System.Drawing.Size(90, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(90, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "&Ok";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// detailButton
			// 
			this.detailButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.detailButton.AutoSize = true;
			this.detailButton.Location = new System.Drawing.Point(232, 86);
			this.detailButton.Margin = new System.Windows.Forms.Padding(10);
			this.detailButton.MinimumSize = new System.Drawing.Size(90, 0);
			this.detailButton.Name = "detailButton";
			this.detailButton.Size = new System.Drawing.Size(90, 23);
			this.detailButton.TabIndex = 3;
			this.detailButton.Text = "Show &Detail";
			this.detailButton.UseVisualStyleBackColor = true;
			this.detailButton.Click += new System.EventHandler(detailButton_Click);
			// 
			// simpleMessageLabel
			// 
			this.simpleMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleMessageLabel.Location = new System.Drawing.Point(91, 14);
			this.simpleMessageLabel.Margin = new System.Windows.Forms.Padding(5);
			this.simpleMessageLabel.Name = "simpleMessageLabel";
			this.simpleMessageLabel.Size = new System.Drawing.Size(451, 51);
			this.simpleMessageLabel.TabIndex = 1;
			this.simpleMessageLabel.Text = "label1";
			this.simpleMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// detailMessageLabel
			// 
			this.detailMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.detailMessageLabel.Location = new System.Drawing.Point(15, 85);
			this.detailMessageLabel.Margin = new System.Windows.Forms.Padding(5);
			this.detailMessageLabel.Name = "detailMessageLabel";
			this.detailMessageLabel.Size = new System.Drawing.Size(527, 23);
			this.detailMessageLabel.TabIndex = 2;
			this.detailMessageLabel.Text = "label2";
			this.detailMessageLabel.Visible = false;
			// 
			// imageLabel
			// 
			this.imageLabel.DataPropertyName = null;
			this.imageLabel.Image = global::Ixdevex.UI.Desktop.Properties.Resources.ErrorReport;
			this.imageLabel.Location = new System.Drawing.Point(12, 9);
			this.imageLabel.Name = "imageLabel";
			this.imageLabel.ReadOnly = false;
			this.imageLabel.Size = new System.Drawing.Size(71, 66);
			this.imageLabel.TabIndex = 0;
			// 
			// ReportErrorForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(561, 128);
			this.Controls.Add(this.simpleMessageLabel);
			this.Controls.Add(this.imageLabel);
			this.Controls.Add(this.detailButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.createReportButton);
			this.Controls.Add(this.detailMessageLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportErrorForm";
			this.ShowIcon = false;
			this.Text = "Error";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private PBoundLabel imageLabel;
		private System.Windows.Forms.Button createReportButton;
		private System.Windows.Forms.Label detailMessageLabel;
		private System.Windows.Forms.Label simpleMessageLabel;
		private System.Windows.Forms.Button detailButton;
		private System.Windows.Forms.Button okButton;
    }
}
