namespace Ixdevex.UI.Desktop
{
	partial class ColourPickerDialogue
	{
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
			this.colourTabs = new System.Windows.Forms.TabControl();
			this.namedColourTab = new System.Windows.Forms.TabPage();
			this.systemColourTab = new System.Windows.Forms.TabPage();
			this.samplePanel = new System.Windows.Forms.Panel();
			this.customButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.colourTabs.SuspendLayout();
			this.SuspendLayout();
			// 
			// colourTabs
			// 
			this.colourTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.colourTabs.Controls.Add(this.namedColourTab);
			this.colourTabs.Controls.Add(this.systemColourTab);
			this.colourTabs.Location = new System.Drawing.Point(0, 0);
			this.colourTabs.Name = "colourTabs";
			this.colourTabs.SelectedIndex = 0;
			this.colourTabs.Size = new System.Drawing.Size(272, 490);
			this.colourTabs.TabIndex = 4;
			// 
			// namedColourTab
			// 
			this.namedColourTab.AutoScroll = true;
			this.namedColourTab.Location = new System.Drawing.Point(4, 22);
			this.namedColourTab.Name = "namedColourTab";
			this.namedColourTab.Padding = new System.Windows.Forms.Padding(3);
			this.namedColourTab.Size = new System.Drawing.Size(264, 464);
			this.namedColourTab.TabIndex = 0;
			this.namedColourTab.Text = "Named Colours";
			this.namedColourTab.UseVisualStyleBackColor = true;
			// 
			// systemColourTab
			// 
			this.systemColourTab.AutoScroll = true;
			this.systemColourTab.Location = new System.Drawing.Point(4, 22);
			this.systemColourTab.Name = "systemColourTab";
			this.systemColourTab.Padding = new System.Windows.Forms.Padding(3);
			this.systemColourTab.Size = new System.Drawing.Size(264, 464);
			this.systemColourTab.TabIndex = 1;
			this.systemColourTab.Text = "System Colours";
			this.systemColourTab.UseVisualStyleBackColor = true;
			// 
			// samplePanel
			// 
			this.samplePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.samplePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.samplePanel.Location = new System.Drawing.Point(12, 496);
			this.samplePanel.Name = "samplePanel";
			this.samplePanel.Size = new System.Drawing.Size(67, 52);
			this.samplePanel.TabIndex = 3;
			// 
			// customButton
			// 
			this.customButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.customButton.Location = new System.Drawing.Point(95, 509);
			this.customButton.Name = "customButton";
			this.customButton.Size = new System.Drawing.Size(75, 23);
			this.customButton.TabIndex = 1;
			this.customButton.Text = "C&ustom";
			this.customButton.UseVisualStyleBackColor = true;
			this.customButton.Click += new System.EventHandler(this.customButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(183, 496);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&Ok";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(183, 525);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// ColourPickerDialogue
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(270, 556);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.customButton);
			this.Controls.Add(this.samplePanel);
			this.Controls.Add(this.colourTabs);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColourPickerDialogue";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Colour";
			this.colourTabs.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TabPage namedColourTab;
		private System.Windows.Forms.TabPage systemColourTab;
		private System.Windows.Forms.TabControl colourTabs;
		private System.Windows.Forms.Panel samplePanel;
	    private System.Windows.Forms.Button customButton;
	    private System.Windows.Forms.Button okButton;
	    private System.Windows.Forms.Button cancelButton;
	    private System.ComponentModel.IContainer components = null;
	}
}
