using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    partial class PStatusStrip {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) components.Dispose();
                Application.Idle -= Application_Idle;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.statusLabel = new ToolStripStatusLabel();
            this.progressBar = new ToolStripProgressBar();
            this.changesCount = new ToolStripStatusLabel();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(77, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "Current Status";
            this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(150, 16);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            // 
            // changesCount
            // 
            this.changesCount.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.changesCount.Name = "changesCount";
            this.changesCount.Size = new System.Drawing.Size(62, 14);
            this.changesCount.Text = "Changes: 0";
            // 
            // PStatusStrip
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Items.AddRange(new ToolStripItem[] {
            this.progressBar,
            this.statusLabel,
            this.changesCount});
            this.ResumeLayout(false);
        }

        #endregion
    }
}
