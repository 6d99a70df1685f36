/*
 * Builds a small editor panel on PContainer with a Name text box capped at 100 characters and a
 * drop-down-only holding database list, each bound by DataPropertyName.
 */
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public class NewEnvironmentForm : PContainer
    {
        public NewEnvironmentForm()
        {
            InitializeComponent();
        }

        #region Generated code

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer  
        //Do not modify it using the code editor.
        private PTextBox txtName;
        private PComboBox cboHoldingDatabase;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds one, so the check skips disposing it;
            // base disposal always runs.
            if ((disposing && components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.cboHoldingDatabase = new Ixdevex.UI.Desktop.PComboBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.cboHoldingDatabase);
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 22);
            this.contentPanel.Size = new System.Drawing.Size(315, 109);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(315, 20);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance = 5;
            this.txtName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtName.CaptionText = "Name";
            this.txtName.DataPropertyName = "Name";
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Format = null;
            this.txtName.Location = new System.Drawing.Point(110, 22);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(179, 20);
            this.txtName.TabIndex = 0;
            // 
            // cboHoldingDatabase
            // 
            this.cboHoldingDatabase.BackColor = System.Drawing.SystemColors.Window;
            this.cboHoldingDatabase.CaptionDistance = 5;
            this.cboHoldingDatabase.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboHoldingDatabase.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboHoldingDatabase.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.cboHoldingDatabase.CaptionText = "Holding Database";
            this.cboHoldingDatabase.DataPropertyName = "HoldingDatabase";
            this.cboHoldingDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHoldingDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboHoldingDatabase.Location = new System.Drawing.Point(110, 62);
            this.cboHoldingDatabase.Margin = new System.Windows.Forms.Padding(10);
            this.cboHoldingDatabase.Name = "cboHoldingDatabase";
            this.cboHoldingDatabase.Size = new System.Drawing.Size(179, 22);
            this.cboHoldingDatabase.TabIndex = 1;
            // 
            // NewEnvironmentForm
            // 
            this.Name = "NewEnvironmentForm";
            this.Size = new System.Drawing.Size(319, 133);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
