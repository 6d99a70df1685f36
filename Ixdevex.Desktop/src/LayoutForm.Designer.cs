using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
    public partial class LayoutForm : PContainer {
        private Ixdevex.UI.Desktop.PTextBox txtFriendlyName;
        private Ixdevex.UI.Desktop.PTextBox txtName;
        private Ixdevex.UI.Desktop.PTextBox txtLayoutType;
        private Ixdevex.UI.Desktop.PComboBox cboLayoutStyle;
        private Ixdevex.UI.Desktop.PCheckBox chkDefaultForType;
        private Ixdevex.UI.Desktop.PTextBox numDefaultWidth;
        private Ixdevex.UI.Desktop.PTextBox numDefaultHeight;
        private Ixdevex.Desktop.PlacementGrid grdPlacements;
        private Ixdevex.UI.Desktop.PCheckBox chkUseForNew;

        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.txtFriendlyName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtName = new Ixdevex.UI.Desktop.PTextBox();
            this.txtLayoutType = new Ixdevex.UI.Desktop.PTextBox();
            this.cboLayoutStyle = new Ixdevex.UI.Desktop.PComboBox();
            this.chkDefaultForType = new Ixdevex.UI.Desktop.PCheckBox();
            this.numDefaultWidth = new Ixdevex.UI.Desktop.PTextBox();
            this.numDefaultHeight = new Ixdevex.UI.Desktop.PTextBox();
            this.grdPlacements = new Ixdevex.Desktop.PlacementGrid();
            this.chkUseForNew = new Ixdevex.UI.Desktop.PCheckBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // contentPanel
            //
            this.contentPanel.BackColor               = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.txtFriendlyName);
            this.contentPanel.Controls.Add(this.txtName);
            this.contentPanel.Controls.Add(this.txtLayoutType);
            this.contentPanel.Controls.Add(this.cboLayoutStyle);
            this.contentPanel.Controls.Add(this.chkDefaultForType);
            this.contentPanel.Controls.Add(this.numDefaultWidth);
            this.contentPanel.Controls.Add(this.numDefaultHeight);
            this.contentPanel.Controls.Add(this.grdPlacements);
            this.contentPanel.Controls.Add(this.chkUseForNew);
            this.contentPanel.Font                    = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor               = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location                = new System.Drawing.Point(2, 19);
            this.contentPanel.Size                    = new System.Drawing.Size(557, 403);
            //
            // titleLabel
            //
            this.titleLabel.BackColor                 = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font                      = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor                 = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size                      = new System.Drawing.Size(557, 17);
            //
            // txtFriendlyName
            //
            this.txtFriendlyName.BackColor            = System.Drawing.SystemColors.Window;
            this.txtFriendlyName.CaptionDistance      = 5;
            this.txtFriendlyName.CaptionFont          = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFriendlyName.CaptionForeColor     = System.Drawing.SystemColors.ControlText;
            this.txtFriendlyName.CaptionPosition      = Ixdevex.CaptionPosition.CloseAligned;
            this.txtFriendlyName.CaptionText          = "Friendly Name";
            this.txtFriendlyName.DataPropertyName     = "FriendlyName";
            this.txtFriendlyName.ForeColor            = System.Drawing.SystemColors.WindowText;
            this.txtFriendlyName.Format               = null;
            this.txtFriendlyName.Location             = new System.Drawing.Point(113, 16);
            this.txtFriendlyName.Margin               = new System.Windows.Forms.Padding(10);
            this.txtFriendlyName.MaxLength            = 100;
            this.txtFriendlyName.Name                 = "txtFriendlyName";
            this.txtFriendlyName.Size                 = new System.Drawing.Size(150, 20);
            this.txtFriendlyName.TabIndex             = 0;
            //
            // txtName
            //
            this.txtName.BackColor                    = System.Drawing.SystemColors.Window;
            this.txtName.CaptionDistance              = 5;
            this.txtName.CaptionFont                  = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.CaptionForeColor             = System.Drawing.SystemColors.ControlText;
            this.txtName.CaptionPosition              = Ixdevex.CaptionPosition.CloseAligned;
            this.txtName.CaptionText                  = "Name";
            this.txtName.DataPropertyName             = "Name";
            this.txtName.ForeColor                    = System.Drawing.SystemColors.WindowText;
            this.txtName.Format                       = null;
            this.txtName.Location                     = new System.Drawing.Point(373, 16);
            this.txtName.Margin                       = new System.Windows.Forms.Padding(10);
            this.txtName.MaxLength                    = 100;
            this.txtName.Name                         = "txtName";
            this.txtName.Size                         = new System.Drawing.Size(150, 20);
            this.txtName.TabIndex                     = 1;
            //
            // txtLayoutType
            //
            this.txtLayoutType.BackColor              = System.Drawing.SystemColors.Window;
            this.txtLayoutType.CaptionDistance        = 5;
            this.txtLayoutType.CaptionFont            = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLayoutType.CaptionForeColor       = System.Drawing.SystemColors.ControlText;
            this.txtLayoutType.CaptionPosition        = Ixdevex.CaptionPosition.CloseAligned;
            this.txtLayoutType.CaptionText            = "Layout Type";
            this.txtLayoutType.DataPropertyName       = "LayoutType";
            this.txtLayoutType.ForeColor              = System.Drawing.SystemColors.WindowText;
            this.txtLayoutType.Format                 = null;
            this.txtLayoutType.Location               = new System.Drawing.Point(113, 56);
            this.txtLayoutType.Margin                 = new System.Windows.Forms.Padding(10);
            this.txtLayoutType.MaxLength              = 0;
            this.txtLayoutType.Name                   = "txtLayoutType";
            this.txtLayoutType.ReadOnly               = true;
            this.txtLayoutType.Size                   = new System.Drawing.Size(150, 20);
            this.txtLayoutType.TabIndex               = 2;
            //
            // cboLayoutStyle
            //
            this.cboLayoutStyle.BackColor             = System.Drawing.SystemColors.Window;
            this.cboLayoutStyle.CaptionDistance       = 5;
            this.cboLayoutStyle.CaptionFont           = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboLayoutStyle.CaptionForeColor      = System.Drawing.SystemColors.ControlText;
            this.cboLayoutStyle.CaptionPosition       = Ixdevex.CaptionPosition.CloseAligned;
            this.cboLayoutStyle.CaptionText           = "Layout Style";
            this.cboLayoutStyle.DataPropertyName      = "LayoutStyle";
            this.cboLayoutStyle.DropDownStyle         = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLayoutStyle.ForeColor             = System.Drawing.SystemColors.WindowText;
            this.cboLayoutStyle.Location              = new System.Drawing.Point(373, 56);
            this.cboLayoutStyle.Margin                = new System.Windows.Forms.Padding(10);
            this.cboLayoutStyle.Name                  = "cboLayoutStyle";
            this.cboLayoutStyle.Size                  = new System.Drawing.Size(150, 21);
            this.cboLayoutStyle.TabIndex              = 3;
            //
            // chkDefaultForType
            //
            this.chkDefaultForType.AutoSize           = true;
            this.chkDefaultForType.DataPropertyName   = "DefaultForType";
            this.chkDefaultForType.Font               = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDefaultForType.ForeColor          = System.Drawing.SystemColors.ControlText;
            this.chkDefaultForType.Location           = new System.Drawing.Point(373, 139);
            this.chkDefaultForType.Margin             = new System.Windows.Forms.Padding(10);
            this.chkDefaultForType.Name               = "chkDefaultForType";
            this.chkDefaultForType.Size               = new System.Drawing.Size(105, 17);
            this.chkDefaultForType.TabIndex           = 7;
            this.chkDefaultForType.Text               = "Default For Type";
            //
            // numDefaultWidth
            //
            this.numDefaultWidth.BackColor            = System.Drawing.SystemColors.Window;
            this.numDefaultWidth.CaptionDistance      = 5;
            this.numDefaultWidth.CaptionFont          = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDefaultWidth.CaptionForeColor     = System.Drawing.SystemColors.ControlText;
            this.numDefaultWidth.CaptionPosition      = Ixdevex.CaptionPosition.CloseAligned;
            this.numDefaultWidth.CaptionText          = "Default Width";
            this.numDefaultWidth.DataPropertyName     = "DefaultWidth";
            this.numDefaultWidth.ForeColor            = System.Drawing.SystemColors.WindowText;
            this.numDefaultWidth.Format               = null;
            this.numDefaultWidth.Location             = new System.Drawing.Point(113, 97);
            this.numDefaultWidth.Margin               = new System.Windows.Forms.Padding(10);
            this.numDefaultWidth.Name                 = "numDefaultWidth";
            this.numDefaultWidth.Size                 = new System.Drawing.Size(78, 20);
            this.numDefaultWidth.TabIndex             = 4;
            //
            // numDefaultHeight
            //
            this.numDefaultHeight.BackColor           = System.Drawing.SystemColors.Window;
            this.numDefaultHeight.CaptionDistance     = 5;
            this.numDefaultHeight.CaptionFont         = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDefaultHeight.CaptionForeColor    = System.Drawing.SystemColors.ControlText;
            this.numDefaultHeight.CaptionPosition     = Ixdevex.CaptionPosition.CloseAligned;
            this.numDefaultHeight.CaptionText         = "Default Height";
            this.numDefaultHeight.DataPropertyName    = "DefaultHeight";
            this.numDefaultHeight.ForeColor           = System.Drawing.SystemColors.WindowText;
            this.numDefaultHeight.Format              = null;
            this.numDefaultHeight.Location            = new System.Drawing.Point(113, 137);
            this.numDefaultHeight.Margin              = new System.Windows.Forms.Padding(10);
            this.numDefaultHeight.Name                = "numDefaultHeight";
            this.numDefaultHeight.Size                = new System.Drawing.Size(80, 20);
            this.numDefaultHeight.TabIndex            = 6;
            //
            // grdPlacements
            //
            this.grdPlacements.BorderType             = Ixdevex.BorderType.ThreeD;
            this.grdPlacements.BoundToMasterGrid      = false;
            this.grdPlacements.ContainerLayout        = null;
            this.grdPlacements.DataPropertyName       = "Placements";
            this.grdPlacements.Location               = new System.Drawing.Point(22, 181);
            this.grdPlacements.Name                   = "grdPlacements";
            this.grdPlacements.Padding                = new System.Windows.Forms.Padding(2);
            this.grdPlacements.Size                   = new System.Drawing.Size(519, 205);
            this.grdPlacements.TabIndex               = 8;
            this.grdPlacements.TitleBackColor         = System.Drawing.SystemColors.Control;
            this.grdPlacements.TitleFont              = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdPlacements.TitleForeColor         = System.Drawing.SystemColors.ControlText;
            this.grdPlacements.TitleVisibility        = Ixdevex.TitleVisibility.AlwaysVisible;
            //
            // chkUseForNew
            //
            this.chkUseForNew.AutoSize                = true;
            this.chkUseForNew.DataPropertyName        = "UseForNew";
            this.chkUseForNew.Font                    = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUseForNew.ForeColor               = System.Drawing.SystemColors.ControlText;
            this.chkUseForNew.Location                = new System.Drawing.Point(373, 99);
            this.chkUseForNew.Margin                  = new System.Windows.Forms.Padding(10);
            this.chkUseForNew.Name                    = "chkUseForNew";
            this.chkUseForNew.Size                    = new System.Drawing.Size(90, 18);
            this.chkUseForNew.TabIndex                = 5;
            this.chkUseForNew.Text                    = "Use For New";
            //
            // LayoutForm
            //
            this.Name =                               "LayoutForm";
            this.Size =                               new System.Drawing.Size(561, 424);
            this.TitleBackColor =                     System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont =                          new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
