/*
 * Builds a titled container whose content panel holds one text box captioned Host Name, naming
 * HostName as its data property and capping input at 100 characters.
 */
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class NewServerForm : PContainer
    {
        public NewServerForm()
        {
            InitializeComponent();
        }

        #region Generated code

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer  
        //Do not modify it using the code editor.
        private PTextBox txtHostName;

        protected override void Dispose(bool disposing)
        {
            if ((disposing && components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the panel and the container while properties are set, then
        /// resumed so the changes lay out together.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtHostName = new Ixdevex.UI.Desktop.PTextBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtHostName);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(315, 69);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(315, 20);
            // 
            // txtHostName
            // 
            this.txtHostName.BackColor = System.Drawing.SystemColors.Window;
            this.txtHostName.CaptionDistance = 5;
            this.txtHostName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHostName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtHostName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtHostName.CaptionText = "Host Name";
            this.txtHostName.DataPropertyName = "HostName";
            this.txtHostName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtHostName.Format = null;
            this.txtHostName.Location = new System.Drawing.Point(110, 22);
            this.txtHostName.Margin = new System.Windows.Forms.Padding(10);
            this.txtHostName.MaxLength = 100;
            this.txtHostName.Name = "txtHostName";
            this.txtHostName.Size = new System.Drawing.Size(179, 20);
            this.txtHostName.TabIndex = 0;
            // 
            // NewServerForm
            // 
            this.Name = "NewServerForm";
            this.Size = new System.Drawing.Size(319, 93);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
