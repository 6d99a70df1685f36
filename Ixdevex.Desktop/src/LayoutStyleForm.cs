/*
 * Builds a two-tab editor panel on top of PContainer. The General tab holds captioned text boxes,
 * drop-down lists, a colour picker and a check box. The Text Styles tab holds four TextStyleForm
 * subforms in a two-by-two grid. Each control carries a DataPropertyName naming the property it
 * edits.
 */
using System;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
	public class LayoutStyleForm : Ixdevex.UI.Desktop.PContainer
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage generalPage;
		private System.Windows.Forms.TabPage textStylesPage;
		private PFittedPanel generalFittedPanel;
		private PTextBox txtName;
		private PComboBox cboComboBoxFlatStyle;
		private PTextBox numBoxWidthMultiplier;
		private PTextBox numSplitterWidth;
		private PComboBox cboSubformBorderType;
		private PComboBox cboDefaultCaptionPosition;
		private PTextBox numControlVerticalSeparation;
		private PComboBox cboButtonFlatStyle;
		private PTextBox numBoxWidthQuantum;
		private PColourPicker cpkSplitterColour;
		private PTextBox numControlHorizontalSeparation;
		private PTextBox numDefaultCaptionDistance;
		private PComboBox cboTitleVisibility;
		private PFittedPanel pFittedPanel1;
		private TextStyleForm frmFormTextStyle;
		private TextStyleForm frmMenuTextStyle;
		private TextStyleForm frmTitleTextStyle;
		private TextStyleForm frmDataTextStyle;
		private PCheckBox chkUseGridVisualStyles;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// All setup happens in InitializeComponent; the constructor adds nothing else.
		/// </summary>
		public LayoutStyleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// contentPanel and titleLabel are not declared here, so they come from PContainer. Layout
		/// is suspended on every container before children are added and resumed at the end, so
		/// positions are applied in one pass.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.generalPage = new System.Windows.Forms.TabPage();
			this.generalFittedPanel = new PFittedPanel();
			this.chkUseGridVisualStyles = new PCheckBox();
			this.txtName = new PTextBox();
			this.cboComboBoxFlatStyle = new PComboBox();
			this.numBoxWidthMultiplier = new PTextBox();
			this.numSplitterWidth = new PTextBox();
			this.cboSubformBorderType = new PComboBox();
			this.cboDefaultCaptionPosition = new PComboBox();
			this.numControlVerticalSeparation = new PTextBox();
			this.cboButtonFlatStyle = new PComboBox();
			this.numBoxWidthQuantum = new PTextBox();
			this.cpkSplitterColour = new PColourPicker();
			this.numControlHorizontalSeparation = new PTextBox();
			this.numDefaultCaptionDistance = new PTextBox();
			this.cboTitleVisibility = new PComboBox();
			this.textStylesPage = new System.Windows.Forms.TabPage();
			this.pFittedPanel1 = new PFittedPanel();
			this.frmFormTextStyle = new TextStyleForm();
			this.frmMenuTextStyle = new TextStyleForm();
			this.frmTitleTextStyle = new TextStyleForm();
			this.frmDataTextStyle = new TextStyleForm();
			this.contentPanel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.generalPage.SuspendLayout();
			this.generalFittedPanel.SuspendLayout();
			this.textStylesPage.SuspendLayout();
			this.pFittedPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.tabControl);
			this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 19);
			this.contentPanel.Size = new System.Drawing.Size(721, 534);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(721, 17);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.generalPage);
			this.tabControl.Controls.Add(this.textStylesPage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(721, 534);
			this.tabControl.TabIndex = 0;
			// 
			// generalPage
			// 
			this.generalPage.BackColor = System.Drawing.SystemColors.Control;
			this.generalPage.Controls.Add(this.generalFittedPanel);
			this.generalPage.Location = new System.Drawing.Point(4, 23);
			this.generalPage.Name = "generalPage";
			this.generalPage.Size = new System.Drawing.Size(713, 507);
			this.generalPage.TabIndex = 1;
			this.generalPage.Text = "General";
			// 
			// generalFittedPanel
			// 
			this.generalFittedPanel.Controls.Add(this.chkUseGridVisualStyles);
			this.generalFittedPanel.Controls.Add(this.txtName);
			this.generalFittedPanel.Controls.Add(this.cboComboBoxFlatStyle);
			this.generalFittedPanel.Controls.Add(this.numBoxWidthMultiplier);
			this.generalFittedPanel.Controls.Add(this.numSplitterWidth);
			this.generalFittedPanel.Controls.Add(this.cboSubformBorderType);
			this.generalFittedPanel.Controls.Add(this.cboDefaultCaptionPosition);
			this.generalFittedPanel.Controls.Add(this.numControlVerticalSeparation);
			this.generalFittedPanel.Controls.Add(this.cboButtonFlatStyle);
			this.generalFittedPanel.Controls.Add(this.numBoxWidthQuantum);
			this.generalFittedPanel.Controls.Add(this.cpkSplitterColour);
			this.generalFittedPanel.Controls.Add(this.numControlHorizontalSeparation);
			this.generalFittedPanel.Controls.Add(this.numDefaultCaptionDistance);
			this.generalFittedPanel.Controls.Add(this.cboTitleVisibility);
			this.generalFittedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.generalFittedPanel.Location = new System.Drawing.Point(0, 0);
			this.generalFittedPanel.Name = "generalFittedPanel";
			this.generalFittedPanel.Size = new System.Drawing.Size(713, 507);
			this.generalFittedPanel.TabIndex = 0;
			// 
			// chkUseGridVisualStyles
			// 
			this.chkUseGridVisualStyles.AutoSize = true;
			this.chkUseGridVisualStyles.DataPropertyName = "UseGridVisualStyles";
			this.chkUseGridVisualStyles.Location = new System.Drawing.Point(155, 444);
			this.chkUseGridVisualStyles.Margin = new System.Windows.Forms.Padding(10);
			this.chkUseGridVisualStyles.Name = "chkUseGridVisualStyles";
			this.chkUseGridVisualStyles.Size = new System.Drawing.Size(134, 18);
			this.chkUseGridVisualStyles.TabIndex = 48;
			this.chkUseGridVisualStyles.Text = "Use Grid Visual Styles";
			this.chkUseGridVisualStyles.UseVisualStyleBackColor = true;
			// 
			// txtName
			// 
			this.txtName.BackColor = System.Drawing.SystemColors.Window;
			this.txtName.CaptionDistance = 5;
			this.txtName.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtName.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.txtName.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.txtName.CaptionText = "Name";
			this.txtName.DataPropertyName = "Name";
			this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtName.Format = null;
			this.txtName.Location = new System.Drawing.Point(155, 39);
			this.txtName.Margin = new System.Windows.Forms.Padding(10);
			this.txtName.MaxLength = 100;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(158, 20);
			this.txtName.TabIndex = 24;
			// 
			// cboComboBoxFlatStyle
			// 
			this.cboComboBoxFlatStyle.BackColor = System.Drawing.SystemColors.Window;
			this.cboComboBoxFlatStyle.CaptionDistance = 5;
			this.cboComboBoxFlatStyle.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboComboBoxFlatStyle.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboComboBoxFlatStyle.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboComboBoxFlatStyle.CaptionText = "Combo Box Flat Style";
			this.cboComboBoxFlatStyle.DataPropertyName = "ComboBoxFlatStyle";
			this.cboComboBoxFlatStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboComboBoxFlatStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboComboBoxFlatStyle.Location = new System.Drawing.Point(155, 385);
			this.cboComboBoxFlatStyle.Margin = new System.Windows.Forms.Padding(10);
			this.cboComboBoxFlatStyle.Name = "cboComboBoxFlatStyle";
			this.cboComboBoxFlatStyle.Size = new System.Drawing.Size(158, 22);
			this.cboComboBoxFlatStyle.TabIndex = 35;
			// 
			// numBoxWidthMultiplier
			// 
			this.numBoxWidthMultiplier.BackColor = System.Drawing.SystemColors.Window;
			this.numBoxWidthMultiplier.CaptionDistance = 5;
			this.numBoxWidthMultiplier.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numBoxWidthMultiplier.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numBoxWidthMultiplier.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.numBoxWidthMultiplier.CaptionText = "Box Width Multiplier";
			this.numBoxWidthMultiplier.DataPropertyName = "BoxWidthMultiplier";
			this.numBoxWidthMultiplier.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numBoxWidthMultiplier.Format = "G";
			this.numBoxWidthMultiplier.Location = new System.Drawing.Point(155, 328);
			this.numBoxWidthMultiplier.Margin = new System.Windows.Forms.Padding(10);
			this.numBoxWidthMultiplier.Name = "numBoxWidthMultiplier";
			this.numBoxWidthMultiplier.Size = new System.Drawing.Size(158, 20);
			this.numBoxWidthMultiplier.TabIndex = 33;
			// 
			// numSplitterWidth
			// 
			this.numSplitterWidth.BackColor = System.Drawing.SystemColors.Window;
			this.numSplitterWidth.CaptionDistance = 5;
			this.numSplitterWidth.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numSplitterWidth.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numSplitterWidth.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.numSplitterWidth.CaptionText = "Splitter Width";
			this.numSplitterWidth.DataPropertyName = "SplitterWidth";
			this.numSplitterWidth.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numSplitterWidth.Format = "G";
			this.numSplitterWidth.Location = new System.Drawing.Point(155, 271);
			this.numSplitterWidth.Margin = new System.Windows.Forms.Padding(10);
			this.numSplitterWidth.Name = "numSplitterWidth";
			this.numSplitterWidth.Size = new System.Drawing.Size(158, 20);
			this.numSplitterWidth.TabIndex = 31;
			// 
			// cboSubformBorderType
			// 
			this.cboSubformBorderType.BackColor = System.Drawing.SystemColors.Window;
			this.cboSubformBorderType.CaptionDistance = 5;
			this.cboSubformBorderType.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboSubformBorderType.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboSubformBorderType.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboSubformBorderType.CaptionText = "Subform Border Type";
			this.cboSubformBorderType.DataPropertyName = "SubformBorderType";
			this.cboSubformBorderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSubformBorderType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboSubformBorderType.Location = new System.Drawing.Point(155, 96);
			this.cboSubformBorderType.Margin = new System.Windows.Forms.Padding(10);
			this.cboSubformBorderType.Name = "cboSubformBorderType";
			this.cboSubformBorderType.Size = new System.Drawing.Size(158, 22);
			this.cboSubformBorderType.TabIndex = 25;
			// 
			// cboDefaultCaptionPosition
			// 
			this.cboDefaultCaptionPosition.BackColor = System.Drawing.SystemColors.Window;
			this.cboDefaultCaptionPosition.CaptionDistance = 5;
			this.cboDefaultCaptionPosition.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboDefaultCaptionPosition.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboDefaultCaptionPosition.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboDefaultCaptionPosition.CaptionText = "Default Caption Position";
			this.cboDefaultCaptionPosition.DataPropertyName = "DefaultCaptionPosition";
			this.cboDefaultCaptionPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDefaultCaptionPosition.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboDefaultCaptionPosition.Location = new System.Drawing.Point(155, 155);
			this.cboDefaultCaptionPosition.Margin = new System.Windows.Forms.Padding(10);
			this.cboDefaultCaptionPosition.Name = "cboDefaultCaptionPosition";
			this.cboDefaultCaptionPosition.Size = new System.Drawing.Size(158, 22);
			this.cboDefaultCaptionPosition.TabIndex = 27;
			// 
			// numControlVerticalSeparation
			// 
			this.numControlVerticalSeparation.BackColor = System.Drawing.SystemColors.Window;
			this.numControlVerticalSeparation.CaptionDistance = 5;
			this.numControlVerticalSeparation.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numControlVerticalSeparation.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numControlVerticalSeparation.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.numControlVerticalSeparation.CaptionText = "Control Vertical Separation";
			this.numControlVerticalSeparation.DataPropertyName = "ControlVerticalSeparation";
			this.numControlVerticalSeparation.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numControlVerticalSeparation.Format = "G";
			this.numControlVerticalSeparation.Location = new System.Drawing.Point(155, 214);
			this.numControlVerticalSeparation.Margin = new System.Windows.Forms.Padding(10);
			this.numControlVerticalSeparation.Name = "numControlVerticalSeparation";
			this.numControlVerticalSeparation.Size = new System.Drawing.Size(158, 20);
			this.numControlVerticalSeparation.TabIndex = 29;
			// 
			// cboButtonFlatStyle
			// 
			this.cboButtonFlatStyle.BackColor = System.Drawing.SystemColors.Window;
			this.cboButtonFlatStyle.CaptionDistance = 5;
			this.cboButtonFlatStyle.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboButtonFlatStyle.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboButtonFlatStyle.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboButtonFlatStyle.CaptionText = "Button Flat Style";
			this.cboButtonFlatStyle.DataPropertyName = "ButtonFlatStyle";
			this.cboButtonFlatStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboButtonFlatStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboButtonFlatStyle.Location = new System.Drawing.Point(502, 385);
			this.cboButtonFlatStyle.Margin = new System.Windows.Forms.Padding(10);
			this.cboButtonFlatStyle.Name = "cboButtonFlatStyle";
			this.cboButtonFlatStyle.Size = new System.Drawing.Size(158, 22);
			this.cboButtonFlatStyle.TabIndex = 36;
			// 
			// numBoxWidthQuantum
			// 
			this.numBoxWidthQuantum.BackColor = System.Drawing.SystemColors.Window;
			this.numBoxWidthQuantum.CaptionDistance = 5;
			this.numBoxWidthQuantum.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numBoxWidthQuantum.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numBoxWidthQuantum.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.numBoxWidthQuantum.CaptionText = "Box Width Quantum";
			this.numBoxWidthQuantum.DataPropertyName = "BoxWidthQuantum";
			this.numBoxWidthQuantum.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numBoxWidthQuantum.Format = "G";
			this.numBoxWidthQuantum.Location = new System.Drawing.Point(502, 328);
			this.numBoxWidthQuantum.Margin = new System.Windows.Forms.Padding(10);
			this.numBoxWidthQuantum.Name = "numBoxWidthQuantum";
			this.numBoxWidthQuantum.Size = new System.Drawing.Size(158, 20);
			this.numBoxWidthQuantum.TabIndex = 34;
			// 
			// cpkSplitterColour
			// 
			this.cpkSplitterColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpkSplitterColour.CaptionDistance = 5;
			this.cpkSplitterColour.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cpkSplitterColour.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cpkSplitterColour.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cpkSplitterColour.CaptionText = "Splitter Colour";
			this.cpkSplitterColour.DataPropertyName = "SplitterColour";
			this.cpkSplitterColour.Location = new System.Drawing.Point(502, 271);
			this.cpkSplitterColour.Margin = new System.Windows.Forms.Padding(10);
			this.cpkSplitterColour.Name = "cpkSplitterColour";
			this.cpkSplitterColour.Padding = new System.Windows.Forms.Padding(2);
			this.cpkSplitterColour.Size = new System.Drawing.Size(135, 21);
			this.cpkSplitterColour.TabIndex = 32;
			this.cpkSplitterColour.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numControlHorizontalSeparation
			// 
			this.numControlHorizontalSeparation.BackColor = System.Drawing.SystemColors.Window;
			this.numControlHorizontalSeparation.CaptionDistance = 5;
			this.numControlHorizontalSeparation.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numControlHorizontalSeparation.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numControlHorizontalSeparation.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.numControlHorizontalSeparation.CaptionText = "Control Horizontal Separation";
			this.numControlHorizontalSeparation.DataPropertyName = "ControlHorizontalSeparation";
			this.numControlHorizontalSeparation.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numControlHorizontalSeparation.Format = "G";
			this.numControlHorizontalSeparation.Location = new System.Drawing.Point(502, 214);
			this.numControlHorizontalSeparation.Margin = new System.Windows.Forms.Padding(10);
			this.numControlHorizontalSeparation.Name = "numControlHorizontalSeparation";
			this.numControlHorizontalSeparation.Size = new System.Drawing.Size(158, 20);
			this.numControlHorizontalSeparation.TabIndex = 30;
			// 
			// numDefaultCaptionDistance
			// 
			this.numDefaultCaptionDistance.BackColor = System.Drawing.SystemColors.Window;
			this.numDefaultCaptionDistance.CaptionDistance = 5;
			this.numDefaultCaptionDistance.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numDefaultCaptionDistance.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.numDefaultCaptionDistance.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.numDefaultCaptionDistance.CaptionText = "Default Caption Distance";
			this.numDefaultCaptionDistance.DataPropertyName = "DefaultCaptionDistance";
			this.numDefaultCaptionDistance.ForeColor = System.Drawing.SystemColors.WindowText;
			this.numDefaultCaptionDistance.Format = "G";
			this.numDefaultCaptionDistance.Location = new System.Drawing.Point(502, 155);
			this.numDefaultCaptionDistance.Margin = new System.Windows.Forms.Padding(10);
			this.numDefaultCaptionDistance.Name = "numDefaultCaptionDistance";
			this.numDefaultCaptionDistance.Size = new System.Drawing.Size(158, 20);
			this.numDefaultCaptionDistance.TabIndex = 28;
			// 
			// cboTitleVisibility
			// 
			this.cboTitleVisibility.BackColor = System.Drawing.SystemColors.Window;
			this.cboTitleVisibility.CaptionDistance = 5;
			this.cboTitleVisibility.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboTitleVisibility.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cboTitleVisibility.CaptionPosition = Ixdevex.CaptionPosition.Above;
			this.cboTitleVisibility.CaptionText = "Title Visibility";
			this.cboTitleVisibility.DataPropertyName = "TitleVisibility";
			this.cboTitleVisibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTitleVisibility.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboTitleVisibility.Location = new System.Drawing.Point(502, 96);
			this.cboTitleVisibility.Margin = new System.Windows.Forms.Padding(10);
			this.cboTitleVisibility.Name = "cboTitleVisibility";
			this.cboTitleVisibility.Size = new System.Drawing.Size(158, 22);
			this.cboTitleVisibility.TabIndex = 26;
			// 
			// textStylesPage
			// 
			this.textStylesPage.BackColor = System.Drawing.SystemColors.Control;
			this.textStylesPage.Controls.Add(this.pFittedPanel1);
			this.textStylesPage.Location = new System.Drawing.Point(4, 23);
			this.textStylesPage.Name = "textStylesPage";
			this.textStylesPage.Size = new System.Drawing.Size(713, 507);
			this.textStylesPage.TabIndex = 0;
			this.textStylesPage.Text = "Text Styles";
			// 
			// pFittedPanel1
			// 
			this.pFittedPanel1.Controls.Add(this.frmFormTextStyle);
			this.pFittedPanel1.Controls.Add(this.frmMenuTextStyle);
			this.pFittedPanel1.Controls.Add(this.frmTitleTextStyle);
			this.pFittedPanel1.Controls.Add(this.frmDataTextStyle);
			this.pFittedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pFittedPanel1.Location = new System.Drawing.Point(0, 0);
			this.pFittedPanel1.Name = "pFittedPanel1";
			this.pFittedPanel1.Size = new System.Drawing.Size(713, 507);
			this.pFittedPanel1.TabIndex = 0;
			// 
			// frmFormTextStyle
			// 
			this.frmFormTextStyle.BackColor = System.Drawing.SystemColors.Control;
			this.frmFormTextStyle.BorderType = Ixdevex.BorderType.Single;
			this.frmFormTextStyle.BoundToMasterGrid = false;
			this.frmFormTextStyle.ContainerLayout = null;
			this.frmFormTextStyle.DataPropertyName = "FormTextStyle";
			this.frmFormTextStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmFormTextStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frmFormTextStyle.Location = new System.Drawing.Point(6, 6);
			this.frmFormTextStyle.Name = "frmFormTextStyle";
			this.frmFormTextStyle.Padding = new System.Windows.Forms.Padding(2);
			this.frmFormTextStyle.Size = new System.Drawing.Size(347, 244);
			this.frmFormTextStyle.TabIndex = 4;
			this.frmFormTextStyle.Title = "Form Text Style";
			this.frmFormTextStyle.TitleBackColor = System.Drawing.SystemColors.Control;
			this.frmFormTextStyle.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmFormTextStyle.TitleForeColor = System.Drawing.SystemColors.ControlText;
			this.frmFormTextStyle.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
			// 
			// frmMenuTextStyle
			// 
			this.frmMenuTextStyle.BackColor = System.Drawing.SystemColors.Control;
			this.frmMenuTextStyle.BorderType = Ixdevex.BorderType.Single;
			this.frmMenuTextStyle.BoundToMasterGrid = false;
			this.frmMenuTextStyle.ContainerLayout = null;
			this.frmMenuTextStyle.DataPropertyName = "MenuTextStyle";
			this.frmMenuTextStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmMenuTextStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frmMenuTextStyle.Location = new System.Drawing.Point(359, 256);
			this.frmMenuTextStyle.Name = "frmMenuTextStyle";
			this.frmMenuTextStyle.Padding = new System.Windows.Forms.Padding(2);
			this.frmMenuTextStyle.Size = new System.Drawing.Size(347, 244);
			this.frmMenuTextStyle.TabIndex = 7;
			this.frmMenuTextStyle.Title = "Menu Text Style";
			this.frmMenuTextStyle.TitleBackColor = System.Drawing.SystemColors.Control;
			this.frmMenuTextStyle.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmMenuTextStyle.TitleForeColor = System.Drawing.SystemColors.ControlText;
			this.frmMenuTextStyle.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
			// 
			// frmTitleTextStyle
			// 
			this.frmTitleTextStyle.BackColor = System.Drawing.SystemColors.Control;
			this.frmTitleTextStyle.BorderType = Ixdevex.BorderType.Single;
			this.frmTitleTextStyle.BoundToMasterGrid = false;
			this.frmTitleTextStyle.ContainerLayout = null;
			this.frmTitleTextStyle.DataPropertyName = "TitleTextStyle";
			this.frmTitleTextStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmTitleTextStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frmTitleTextStyle.Location = new System.Drawing.Point(6, 256);
			this.frmTitleTextStyle.Name = "frmTitleTextStyle";
			this.frmTitleTextStyle.Padding = new System.Windows.Forms.Padding(2);
			this.frmTitleTextStyle.Size = new System.Drawing.Size(347, 244);
			this.frmTitleTextStyle.TabIndex = 6;
			this.frmTitleTextStyle.Title = "Title Text Style";
			this.frmTitleTextStyle.TitleBackColor = System.Drawing.SystemColors.Control;
			this.frmTitleTextStyle.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmTitleTextStyle.TitleForeColor = System.Drawing.SystemColors.ControlText;
			this.frmTitleTextStyle.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
			// 
			// frmDataTextStyle
			// 
			this.frmDataTextStyle.BackColor = System.Drawing.SystemColors.Control;
			this.frmDataTextStyle.BorderType = Ixdevex.BorderType.Single;
			this.frmDataTextStyle.BoundToMasterGrid = false;
			this.frmDataTextStyle.ContainerLayout = null;
			this.frmDataTextStyle.DataPropertyName = "DataTextStyle";
			this.frmDataTextStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmDataTextStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frmDataTextStyle.Location = new System.Drawing.Point(359, 6);
			this.frmDataTextStyle.Name = "frmDataTextStyle";
			this.frmDataTextStyle.Padding = new System.Windows.Forms.Padding(2);
			this.frmDataTextStyle.Size = new System.Drawing.Size(347, 244);
			this.frmDataTextStyle.TabIndex = 5;
			this.frmDataTextStyle.Title = "Data Text Style";
			this.frmDataTextStyle.TitleBackColor = System.Drawing.SystemColors.Control;
			this.frmDataTextStyle.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frmDataTextStyle.TitleForeColor = System.Drawing.SystemColors.ControlText;
			this.frmDataTextStyle.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
			// 
			// LayoutStyleForm
			// 
			this.BackColor = System.Drawing.Color.Teal;
			this.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "LayoutStyleForm";
			this.Size = new System.Drawing.Size(725, 555);
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.generalPage.ResumeLayout(false);
			this.generalFittedPanel.ResumeLayout(false);
			this.generalFittedPanel.PerformLayout();
			this.textStylesPage.ResumeLayout(false);
			this.pFittedPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
