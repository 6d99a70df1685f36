/*
 * Builds a panel with an access string box, a recursion type list and grids of operations and
 * layouts, each naming in DataPropertyName the property it edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixdevex;

using Ixdevex.UI;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    /// <summary>
    /// Wires an access string box, a recursion list and two grids into the inherited content panel.
    /// The constructor runs the designer setup once, and Dispose releases the component container
    /// before passing the call to the base container.
    /// </summary>
    public class AllowanceForm : PContainer
    {
        private PTextBox txtAccessString;
        private OperationGrid grdOperations;
        /// <summary>
        /// Never assigned in this class, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LayoutGrid grdLayouts;
        private PComboBox cboRecursionType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added and sized between SuspendLayout and ResumeLayout, so layout runs once
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAccessString = new Ixdevex.UI.Desktop.PTextBox();
            this.grdOperations = new Ixdevex.Desktop.OperationGrid();
            this.grdLayouts = new Ixdevex.Desktop.LayoutGrid();
            this.cboRecursionType = new Ixdevex.UI.Desktop.PComboBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.grdLayouts);
            this.contentPanel.Controls.Add(this.grdOperations);
            this.contentPanel.Controls.Add(this.txtAccessString);
            this.contentPanel.Controls.Add(this.cboRecursionType);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(636, 545);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(636, 17);
            // 
            // txtAccessString
            // 
            this.txtAccessString.BackColor = System.Drawing.SystemColors.Window;
            this.txtAccessString.CaptionDistance = 5;
            this.txtAccessString.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAccessString.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.txtAccessString.CaptionPosition = ((CaptionPosition)(CaptionPosition.CloseAligned));
            this.txtAccessString.CaptionText = "Access String";
            this.txtAccessString.DataPropertyName = "AccessString";
            this.txtAccessString.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtAccessString.Location = new System.Drawing.Point(106, 24);
            this.txtAccessString.Margin = new System.Windows.Forms.Padding(10);
            this.txtAccessString.MaxLength = 1000;
            this.txtAccessString.Name = "txtAccessString";
            this.txtAccessString.Size = new System.Drawing.Size(448, 20);
            this.txtAccessString.TabIndex = 0;
            // 
            // grdOperations
            // 
            this.grdOperations.BorderType = ((BorderType)(BorderType.ThreeD));
            this.grdOperations.BoundToMasterGrid = false;
            this.grdOperations.ContainerLayout = null;
            this.grdOperations.DataPropertyName = "Operations";
            this.grdOperations.Location = new System.Drawing.Point(106, 108);
            this.grdOperations.Name = "grdOperations";
            this.grdOperations.Padding = new System.Windows.Forms.Padding(2);
            this.grdOperations.Size = new System.Drawing.Size(448, 200);
            this.grdOperations.TabIndex = 2;
            this.grdOperations.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdOperations.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdOperations.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdOperations.TitleVisibility = ((TitleVisibility)(TitleVisibility.WhenNotTabbed));
            // 
            // grdLayouts
            // 
            this.grdLayouts.BorderType = ((BorderType)(BorderType.ThreeD));
            this.grdLayouts.BoundToMasterGrid = false;
            this.grdLayouts.ContainerLayout = null;
            this.grdLayouts.DataPropertyName = "Layouts";
            this.grdLayouts.Location = new System.Drawing.Point(19, 328);
            this.grdLayouts.Name = "grdLayouts";
            this.grdLayouts.Padding = new System.Windows.Forms.Padding(2);
            this.grdLayouts.Size = new System.Drawing.Size(600, 197);
            this.grdLayouts.TabIndex = 3;
            this.grdLayouts.TitleBackColor = System.Drawing.SystemColors.Control;
            this.grdLayouts.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdLayouts.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.grdLayouts.TitleVisibility = ((TitleVisibility)(TitleVisibility.WhenNotTabbed));
            // 
            // cboRecursionType
            // 
            this.cboRecursionType.BackColor = System.Drawing.SystemColors.Window;
            this.cboRecursionType.CaptionDistance = 5;
            this.cboRecursionType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboRecursionType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.cboRecursionType.CaptionPosition = ((CaptionPosition)(CaptionPosition.CloseAligned));
            this.cboRecursionType.CaptionText = "Recursion Type";
            this.cboRecursionType.DataPropertyName = "RecursionType";
            this.cboRecursionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecursionType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboRecursionType.Location = new System.Drawing.Point(106, 64);
            this.cboRecursionType.Margin = new System.Windows.Forms.Padding(10);
            this.cboRecursionType.Name = "cboRecursionType";
            this.cboRecursionType.Size = new System.Drawing.Size(192, 22);
            this.cboRecursionType.TabIndex = 3;
            // 
            // AllowanceForm
            // 
            this.Name = "AllowanceForm";
            this.Size = new System.Drawing.Size(640, 566);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        public AllowanceForm()
        {
            // Every control field is null until this call creates and places the controls.
            InitializeComponent();
        }
    }
}
