using System;

namespace Ixdevex.UI.Desktop
{
    partial class ErrorReportForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.detailMessageLabel = new Ixdevex.UI.Desktop.PBoundLabel();
            this.showDetailButton = new Ixdevex.UI.Desktop.PAccessButton();
            this.simpleMessageLabel = new Ixdevex.UI.Desktop.PBoundLabel();
            this.imageLabel = new PBoundLabel();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.imageLabel);
            this.contentPanel.Controls.Add(this.showDetailButton);
            this.contentPanel.Controls.Add(this.detailMessageLabel);
            this.contentPanel.Controls.Add(this.simpleMessageLabel);
            this.contentPanel.Location = new System.Drawing.Point(2, 2);
            this.contentPanel.Size = new System.Drawing.Size(451, 140);
            // 
            // titleLabel
            // 
            this.titleLabel.Size = new System.Drawing.Size(451, 0);
            // 
            // detailMessageLabel
            // 
            this.detailMessageLabel.DataPropertyName = null;
            this.detailMessageLabel.Location = new System.Drawing.Point(20, 100);
            this.detailMessageLabel.Name = "detailMessageLabel";
            this.detailMessageLabel.ReadOnly = false;
            this.detailMessageLabel.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Both;
            this.detailMessageLabel.Size = new System.Drawing.Size(413, 23);
            this.detailMessageLabel.TabIndex = 1;
            this.detailMessageLabel.Visible = false;
            // 
            // showDetailButton
            // 
            this.showDetailButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.showDetailButton.DataPropertyName = null;
            this.showDetailButton.DisplayLayout = null;
            this.showDetailButton.Location = new System.Drawing.Point(359, 100);
            this.showDetailButton.Name = "showDetailButton";
            this.showDetailButton.PaneName = null;
            this.showDetailButton.Size = new System.Drawing.Size(74, 23);
            this.showDetailButton.TabIndex = 2;
            this.showDetailButton.Text = "Show Detail";
            this.showDetailButton.UseVisualStyleBackColor = true;
            this.showDetailButton.Click += new System.EventHandler(this.showDetailButton_Click);
            // 
            // simpleMessageLabel
            // 
            this.simpleMessageLabel.DataPropertyName = null;
            this.simpleMessageLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.simpleMessageLabel.Location = new System.Drawing.Point(94, 29);
            this.simpleMessageLabel.Name = "simpleMessageLabel";
            this.simpleMessageLabel.ReadOnly = false;
            this.simpleMessageLabel.ShouldResize = Ixdevex.UI.Desktop.ShouldResize.Horizontal;
            this.simpleMessageLabel.Size = new System.Drawing.Size(339, 53);
            this.simpleMessageLabel.TabIndex = 0;

            this.imageLabel.DataPropertyName = null;
            this.imageLabel.Image = global::Ixdevex.UI.Desktop.Properties.Resources.ErrorReport;
            this.imageLabel.Location = new System.Drawing.Point(17, 16);
            this.imageLabel.Name = "imageLabel";
            this.imageLabel.ReadOnly = false;
            this.imageLabel.Size = new System.Drawing.Size(71, 66);
            this.imageLabel.TabIndex = 3;
            // 
            // ErrorReportForm
            // 
            this.Name = "ErrorReportForm";
            this.Size = new System.Drawing.Size(455, 144);
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
