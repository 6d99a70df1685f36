 using System.Windows.Forms;
namespace Ixdevex.UI.Desktop {
	partial class DialogContainer {
		private Button btnOne;
		private Button btnTwo;
		private Button btnThree;
		private Panel buttonPanel;
		private Panel mainPanel;
		private void InitializeComponent() {
			this.btnOne = new System.Windows.Forms.Button();
			this.btnTwo = new System.Windows.Forms.Button();
			this.btnThree = new System.Windows.Forms.Button();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// btnOne
			//
			this.btnOne.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnOne.AutoSize = true;
			this.btnOne.Location = new System.Drawing.Point(191, 9);
			this.btnOne.Name = "btnOne";
			this.btnOne.Size = new System.Drawing.Size(75, 23);
			this.btnOne.TabIndex = 1002;
			this.btnOne.Text = "B1";
			this.btnOne.UseVisualStyleBackColor = true;
			this.btnOne.Click += new System.EventHandler(this.btnOne_Click);
			//
			// btnTwo
			//
			this.btnTwo.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnTwo.AutoSize = true;
			this.btnTwo.Location = new System.Drawing.Point(272, 9);
			this.btnTwo.Name = "btnTwo";
			this.btnTwo.Size = new System.Drawing.Size(75, 23);
			this.btnTwo.TabIndex = 1001;
			this.btnTwo.Text = "B2";
			this.btnTwo.UseVisualStyleBackColor = true;
			this.btnTwo.Click += new System.EventHandler(this.btnTwo_Click);
			//
			// btnThree
			//
			this.btnThree.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnThree.AutoSize = true;
			this.btnThree.Location = new System.Drawing.Point(353, 9);
			this.btnThree.Name = "btnThree";
			this.btnThree.Size = new System.Drawing.Size(75, 23);
			this.btnThree.TabIndex = 1000;
			this.btnThree.Text = " B3";
			this.btnThree.UseVisualStyleBackColor = true;
			this.btnThree.Click += new System.EventHandler(this.btnThree_Click);
			//
			// buttonPanel
			//
			this.buttonPanel.Controls.Add(this.btnOne);
			this.buttonPanel.Controls.Add(this.btnThree);
			this.buttonPanel.Controls.Add(this.btnTwo);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 445);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(440, 44);
			this.buttonPanel.TabIndex = 1003;
			//
			// mainPanel
			//
			this.mainPanel.Dock = DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(440, 445);
			this.mainPanel.TabIndex = 1004;
			//
			// DialogContainer
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 489);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.buttonPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogContainer";
			this.ShowIcon = false;
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
