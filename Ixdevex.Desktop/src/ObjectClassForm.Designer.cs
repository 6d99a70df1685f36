namespace Ixdevex.Desktop
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using Ixdevex;
    using Ixdevex.UI;
    using Ixdevex.UI.Desktop;

    /// <summary>
    /// Represents the information about a persistent object class
    /// </summary>
    public class ObjectClassForm : PContainer
    {
        #region Controls
        PTextBox txtName;
        PTextBox txtFriendlyName;
        PTextBox txtPlural;
        PTextBox nomBaseObjectClass;
        PTextBox nomClassOfParent;
        PTextBox numFieldCount;
        PTextBox numDiscrimCount;
        MemberGrid grdMembers;
        PAccessButton btnLayouts;
        private System.ComponentModel.IContainer components = null;

        public ObjectClassForm()
        {
            InitializeComponent();
        }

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
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtFriendlyName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtPlural = new Ixdevex.UI.Desktop.PTextBox();
            this.nomBaseObjectClass = new Ixdevex.UI.Desktop.PTextBox();
            this.nomClassOfParent = new Ixdevex.UI.Desktop.PTextBox();
            this.numFieldCount = new Ixdevex.UI.Desktop.PTextBox();
            this.numDiscrimCount = new Ixdevex.UI.Desktop.PTextBox();
            this.grdMembers = new MemberGrid();
            this.btnLayouts = new Ixdevex.UI.Desktop.PAccessButton();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtFriendlyName);
            this.contentPanel.Controls.Add(this.txtPlural);
            this.contentPanel.Controls.Add(this.nomBaseObjectClass);
            this.contentPanel.Controls.Add(this.nomClassOfParent);
            this.contentPanel.Controls.Add(this.numFieldCount);
            this.contentPanel.Controls.Add(this.numDiscrimCount);
            this.contentPanel.Controls.Add(this.grdMembers);
            this.contentPanel.Controls.Add(this.btnLayouts);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(593, 381);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(593, 17);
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
            this.txtName.Location = new System.Drawing.Point(121, 22);
            this.txtName.Margin = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(163, 20);
            this.txtName.TabIndex = 0;
            // 
            // txtFriendlyName
            // 
            this.txtFriendlyName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFriendlyName.CaptionDistance = 5;
            this.txtFriendlyName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFriendlyName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFriendlyName.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtFriendlyName.CaptionText = "Friendly Name";
            this.txtFriendlyName.DataPropertyName = "FriendlyName";
            this.txtFriendlyName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFriendlyName.Format = null;
            this.txtFriendlyName.Location = new System.Drawing.Point(413, 22);
            this.txtFriendlyName.Margin = new System.Windows.Forms.Padding(10);
            this.txtFriendlyName.MaxLength = 100;
            this.txtFriendlyName.Name = "txtFriendlyName";
            this.txtFriendlyName.ReadOnly = true;
            this.txtFriendlyName.Size = new System.Drawing.Size(163, 20);
            this.txtFriendlyName.TabIndex = 1;
            // 
            // txtPlural
            // 
            this.txtPlural.BackColor = System.Drawing.SystemColors.Window;
            this.txtPlural.CaptionDistance = 5;
            this.txtPlural.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPlural.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPlural.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.txtPlural.CaptionText = "Plural";
            this.txtPlural.DataPropertyName = "Plural";
            this.txtPlural.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPlural.Format = null;
            this.txtPlural.Location = new System.Drawing.Point(121, 62);
            this.txtPlural.Margin = new System.Windows.Forms.Padding(10);
            this.txtPlural.MaxLength = 100;
            this.txtPlural.Name = "txtPlural";
            this.txtPlural.ReadOnly = true;
            this.txtPlural.Size = new System.Drawing.Size(163, 20);
            this.txtPlural.TabIndex = 2;
            // 
            // nomBaseObjectClass
            // 
            this.nomBaseObjectClass.BackColor = System.Drawing.SystemColors.Window;
            this.nomBaseObjectClass.CaptionDistance = 5;
            this.nomBaseObjectClass.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nomBaseObjectClass.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nomBaseObjectClass.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nomBaseObjectClass.CaptionText = "Base Object Class";
            this.nomBaseObjectClass.DataPropertyName = "BaseObjectClass";
            this.nomBaseObjectClass.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nomBaseObjectClass.Format = null;
            this.nomBaseObjectClass.Location = new System.Drawing.Point(121, 102);
            this.nomBaseObjectClass.Margin = new System.Windows.Forms.Padding(10);
            this.nomBaseObjectClass.Name = "nomBaseObjectClass";
            this.nomBaseObjectClass.ReadOnly = true;
            this.nomBaseObjectClass.Size = new System.Drawing.Size(163, 20);
            this.nomBaseObjectClass.TabIndex = 5;
            // 
            // nomClassOfParent
            // 
            this.nomClassOfParent.BackColor = System.Drawing.SystemColors.Window;
            this.nomClassOfParent.CaptionDistance = 5;
            this.nomClassOfParent.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nomClassOfParent.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.nomClassOfParent.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.nomClassOfParent.CaptionText = "Class Of Parent";
            this.nomClassOfParent.DataPropertyName = "ClassOfParent";
            this.nomClassOfParent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nomClassOfParent.Format = null;
            this.nomClassOfParent.Location = new System.Drawing.Point(413, 102);
            this.nomClassOfParent.Margin = new System.Windows.Forms.Padding(10);
            this.nomClassOfParent.Name = "nomClassOfParent";
            this.nomClassOfParent.ReadOnly = true;
            this.nomClassOfParent.Size = new System.Drawing.Size(163, 20);
            this.nomClassOfParent.TabIndex = 6;
            // 
            // numFieldCount
            // 
            this.numFieldCount.BackColor = System.Drawing.SystemColors.Window;
            this.numFieldCount.CaptionDistance = 5;
            this.numFieldCount.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numFieldCount.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numFieldCount.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numFieldCount.CaptionText = "Field Count";
            this.numFieldCount.DataPropertyName = "FieldCount";
            this.numFieldCount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numFieldCount.Format = "G";
            this.numFieldCount.Location = new System.Drawing.Point(373, 62);
            this.numFieldCount.Margin = new System.Windows.Forms.Padding(10);
            this.numFieldCount.Name = "numFieldCount";
            this.numFieldCount.ReadOnly = true;
            this.numFieldCount.Size = new System.Drawing.Size(50, 20);
            this.numFieldCount.TabIndex = 3;
            // 
            // numDiscrimCount
            // 
            this.numDiscrimCount.BackColor = System.Drawing.SystemColors.Window;
            this.numDiscrimCount.CaptionDistance = 5;
            this.numDiscrimCount.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDiscrimCount.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.numDiscrimCount.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
            this.numDiscrimCount.CaptionText = "Discrim Count";
            this.numDiscrimCount.DataPropertyName = "DiscrimCount";
            this.numDiscrimCount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numDiscrimCount.Format = "G";
            this.numDiscrimCount.Location = new System.Drawing.Point(526, 62);
            this.numDiscrimCount.Margin = new System.Windows.Forms.Padding(10);
            this.numDiscrimCount.Name = "numDiscrimCount";
            this.numDiscrimCount.ReadOnly = true;
            this.numDiscrimCount.Size = new System.Drawing.Size(50, 20);
            this.numDiscrimCount.TabIndex = 4;
            // 
            // grdMembers
            // 
            this.grdMembers.BorderType = Ixdevex.BorderType.ThreeD;
            this.grdMembers.BoundToMasterGrid = false;
            this.grdMembers.ContainerLayout = null;
            this.grdMembers.DataPropertyName = "Members";
            this.grdMembers.Location = new System.Drawing.Point(24, 185);
            this.grdMembers.Name = "grdMembers";
            this.grdMembers.Padding = new System.Windows.Forms.Padding(2);
            this.grdMembers.Size = new System.Drawing.Size(552, 177);
            this.grdMembers.TabIndex = 9;
            this.grdMembers.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdMembers.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdMembers.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdMembers.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            // 
            // btnLayouts
            // 
            this.btnLayouts.DataPropertyName = "Layouts";
            this.btnLayouts.DisplayLayout = null;
            this.btnLayouts.Location = new System.Drawing.Point(242, 142);
            this.btnLayouts.Margin = new System.Windows.Forms.Padding(10);
            this.btnLayouts.Name = "btnLayouts";
            this.btnLayouts.PaneName = null;
            this.btnLayouts.Size = new System.Drawing.Size(111, 24);
            this.btnLayouts.TabIndex = 7;
            this.btnLayouts.Text = "Layouts";
            // 
            // ObjectClassForm
            // 
            this.Name = "ObjectClassForm";
            this.Size = new System.Drawing.Size(597, 402);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
