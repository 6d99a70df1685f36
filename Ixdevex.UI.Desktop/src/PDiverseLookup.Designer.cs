namespace Ixdevex.UI.Desktop
{
    partial class PDiverseLookup
    {
        private System.ComponentModel.IContainer components = null;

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
            this.classSelectionPanel = new System.Windows.Forms.Panel();
            this.classSelectionlabel = new System.Windows.Forms.Label();
            this.classSelectionBox = new System.Windows.Forms.ComboBox();
            this.contentPanel.SuspendLayout();
            this.classSelectionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.classSelectionPanel);
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(525, 533);
            // 
            // titleLabel
            // 
            this.titleLabel.Size = new System.Drawing.Size(525, 17);
            // 
            // classSelectionPanel
            // 
            this.classSelectionPanel.BackColor = System.Drawing.SystemColors.Control;
            this.classSelectionPanel.Controls.Add(this.classSelectionlabel);
            this.classSelectionPanel.Controls.Add(this.classSelectionBox);
            this.classSelectionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.classSelectionPanel.Location = new System.Drawing.Point(0, 0);
            this.classSelectionPanel.Name = "classSelectionPanel";
            this.classSelectionPanel.Size = new System.Drawing.Size(525, 40);
            this.classSelectionPanel.TabIndex = 0;
            // 
            // classSelectionlabel
            // 
            this.classSelectionlabel.AutoSize = true;
            this.classSelectionlabel.Location = new System.Drawing.Point(101, 18);
            this.classSelectionlabel.Name = "classSelectionlabel";
            this.classSelectionlabel.Size = new System.Drawing.Size(114, 13);
            this.classSelectionlabel.TabIndex = 1;
            this.classSelectionlabel.Text = "Select class to look up";
            this.classSelectionlabel.SizeChanged += new System.EventHandler(this.classSelectionlabel_SizeChanged);
            // 
            // classSelectionBox
            // 
            this.classSelectionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classSelectionBox.FormattingEnabled = true;
            this.classSelectionBox.Location = new System.Drawing.Point(221, 15);
            this.classSelectionBox.MaxDropDownItems = 20;
            this.classSelectionBox.Name = "classSelectionBox";
            this.classSelectionBox.Size = new System.Drawing.Size(221, 21);
            this.classSelectionBox.TabIndex = 0;
            this.classSelectionBox.SelectionChangeCommitted += new System.EventHandler(this.classSelectionBox_SelectionChangeCommitted);
            this.classSelectionBox.SizeChanged += new System.EventHandler(this.classSelectionBox_SizeChanged);
            // 
            // PDiverseLookup
            // 
            this.Name = "PDiverseLookup";
            this.ResizeDocked = false;
            this.Size = new System.Drawing.Size(529, 554);
            this.contentPanel.ResumeLayout(false);
            this.classSelectionPanel.ResumeLayout(false);
            this.classSelectionPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel classSelectionPanel;
        private System.Windows.Forms.Label classSelectionlabel;
        private System.Windows.Forms.ComboBox classSelectionBox;
    }
}
